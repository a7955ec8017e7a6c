/*
 * Links a world pickup to its Organ asset, which is read when the pickup is collected.
 */
using UnityEngine;

public class OrganPickup : MonoBehaviour
{
    public Organ myOrgan;


}
