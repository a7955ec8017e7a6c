/*
 * Once the World scene is active, asks organFactory to generate one world organ per OrganSpawner
 * found, passing each spawner's organ type and transform. OrganSpawnedAlready keeps this to one
 * run, and nothing here resets it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OrganSpawnerManager : MonoBehaviour
{
    public bool OrganSpawnedAlready;

    public OrganSpawner[] SpawnPoints;

    public OrganWorldFactory organFactory;

    private void Update()
    {
        if (SceneManager.GetActiveScene().name == "World")
        {

            if (OrganSpawnedAlready == false)
            {
                OrganSpawnedAlready = true;
                Debug.Log("Spawning Organs");
                SpawnOrgans();
            }
        }
    }

    private void SpawnOrgans()
    {
        // Searches at call time, so the spawners must be active in the loaded scenes when World
        // first becomes active.
        SpawnPoints = FindObjectsOfType<OrganSpawner>();
        for (int i = 0; i < SpawnPoints.Length; i++)
        {
            organFactory.GenerateWorldOrgan(SpawnPoints[i].myOrgan, SpawnPoints[i].transform);
        }
    }
}
