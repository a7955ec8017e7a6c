using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Spawns all enemies the first time World is the active scene, and in any other scene sets every
/// listed enemy to disabled.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public EnemyFactory enemyFactory;

    // array of objects
    public EnemySpawner[] SpawnPoints;

    // all patrols paths
    public PatrolPath[] allPatrolPaths;

    // List of all enemies
    public List<Enemy> AllSpawnedEnemies = new List<Enemy>();

    // was already spawned
    public bool EnemySpawnedAlready;

    // Update is called once per frame
    void Update()
    {
        // for spawning
        if (SceneManager.GetActiveScene().name == "World")
        {
            // only once
            if (EnemySpawnedAlready == false)
            {
                // Spawning happens once for this manager's lifetime, even if World becomes active
                // again.
                EnemySpawnedAlready = true;
                Debug.Log("SpawningEnemies");

                // spawn them
                SpawnEnemies();
            }
        }

        //disable
        if (SceneManager.GetActiveScene().name != "World" && AllSpawnedEnemies.Count > 0)
        {
            // Rewritten every frame; Enemy.Update reads disabled to hide itself and stop its
            // agent.
            for (int i = 0; i < AllSpawnedEnemies.Count; i++)
            {
                AllSpawnedEnemies[i].disabled = true;
            }
        }

        // enable
        if (SceneManager.GetActiveScene().name == "World" && AllSpawnedEnemies.Count > 0)
        {
            for (int i = 0; i < AllSpawnedEnemies.Count; i++)
            {
                AllSpawnedEnemies[i].disabled = false;
            }
        }
    }

    // spawn enemies
    private void SpawnEnemies()
    {
        // put all spawners in my list
        SpawnPoints = FindObjectsOfType<EnemySpawner>();

        // depending nthe spawn point type, instantiate in enemy factory
        for (int i = 0; i < SpawnPoints.Length; i++)
        {
            // Spawners are looked up when spawning, replacing any inspector value in SpawnPoints.
            enemyFactory.GenerateEnemy(SpawnPoints[i].enemyType, SpawnPoints[i].transform);
        }
    }
}
