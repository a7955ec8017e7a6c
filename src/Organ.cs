/*
 * Data asset describing one organ: its type, its weapon type (none by default), its world and
 * inventory prefabs and its icon, created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Organ", menuName = "ScriptableObjects/Organ", order = 1)]

public class Organ : ScriptableObject
{
    public string name;

    public Organs myOrganType;

    public Weapons myWeaponType = Weapons.none;

    public GameObject WorldPrefab;

    public GameObject InventoryPrefab;

    public Sprite Icon;

    
}
