/*
 * Spawns one crate per CrateSpawnPoint the first time the World scene is active. After that, every
 * frame it marks all spawned crates disabled outside World and enabled inside it. SpawnOnceCrate
 * keeps the spawn to a single run, and Crate reads disabled to hide or show its parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CrateManager : MonoBehaviour
{
    public CrateFactory _crateFactory;

    public bool SpawnOnceCrate;

    public CrateSpawnPoint[] SpawnPoints;

    /// <summary>
    /// Filled only by SpawnCrate; the per-frame loops below walk this list.
    /// </summary>
    public List<Crate> AllSpawnedCrates = new List<Crate>();

    private void Update()
    {
        if (SceneManager.GetActiveScene().name == "World")
        {

            if (SpawnOnceCrate == false)
            {
                SpawnOnceCrate = true;
                Debug.Log("SpawnOnceCrate");
                SpawnCrate();
            }
        }
   
       
            // These two checks run every frame, not only on a scene change, so the flags are
            // rewritten continuously.
            if (SceneManager.GetActiveScene().name != "World")
            {
                if (AllSpawnedCrates.Count > 0)
                {
                    // Every crate SpawnCrate made is in AllSpawnedCrates and is toggled.
                    for (int i = 0; i < AllSpawnedCrates.Count; i++)
                    {
                    AllSpawnedCrates[i].disabled = true;
                    }
                }

            }

            if (SceneManager.GetActiveScene().name == "World")
            {
                if (AllSpawnedCrates.Count > 0)
                {
                         for (int i = 0; i < AllSpawnedCrates.Count; i++)
                         {
                            AllSpawnedCrates[i].disabled = false;
                         }
                }

            }
    }

    private void SpawnCrate()
    {
        // Searches the active CrateSpawnPoint objects at call time, so the points must exist when
        // World first becomes active.
        SpawnPoints = FindObjectsOfType<CrateSpawnPoint>();
        for (int i = 0; i < SpawnPoints.Length; i ++)
        {
            AllSpawnedCrates.Add(_crateFactory.CreateCrate(SpawnPoints[i].transform, SpawnPoints[i].crateType));
        }
    }
}
