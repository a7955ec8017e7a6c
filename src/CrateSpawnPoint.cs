/*
 * Marks a crate spawn location and its crate type, and hides its debug cube at start.
 */
using UnityEngine;

public class CrateSpawnPoint : MonoBehaviour
{
    public GameObject DebugCube;

    public CrateType crateType;

    private void Start()
    {
        DebugCube.SetActive(false);
    }
    
}
