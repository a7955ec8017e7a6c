/*
 * Marks a spawn location with the Organs type it should spawn.
 */
using UnityEngine;

public class OrganSpawner : MonoBehaviour
{
    public Organs myOrgan;
}
