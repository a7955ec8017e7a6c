/*
 * Declares the possible crate contents and the prop kinds.
 */
using UnityEngine;

public enum CrateType {Ammo, Health, nothing}
public enum Props {Soup,Meatballs,Milk}
