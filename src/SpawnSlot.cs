/*
 * Component holding one public GameObject reference, OrganSpawnedOnMe, for other scripts.
 */
using UnityEngine;

public class SpawnSlot : MonoBehaviour
{
    public GameObject OrganSpawnedOnMe;
}
