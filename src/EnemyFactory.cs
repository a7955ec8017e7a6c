using UnityEngine;

/// <summary>
/// Builds the enemy for a spawner, places it, records its home and patrol path, and registers it
/// with EnemyManager.
/// </summary>
public class EnemyFactory : MonoBehaviour
{
    // script for generating all enemis
    [SerializeField]
    private Enemy GoosePrefab;

    [SerializeField]
    private Enemy CerberePrefab;

    [SerializeField]
    private Enemy GoulPrefab;

    [SerializeField]
    private Enemy MinotorPrefab;

    // enemy"mapping"
    [SerializeField]
    private EnemyManager enemyManager;

    // death prefab
    public GameObject deathVFX;

    // make enemy instance
    // change level to dynamic
    public void GenerateEnemy(EnemyType enemyType, Transform spawnPoint)
    {
        // instant enemy
        Enemy enemy;

        // if we have goose spawn enemy goose
        if (enemyType == EnemyType.goose)
        {
            enemy = Instantiate(GoosePrefab);
        }
        // same
        else if (enemyType == EnemyType.Cerbere)
        {
            enemy = Instantiate(CerberePrefab);
        }

        else if (enemyType == EnemyType.worm)
        {
            enemy = Instantiate(GoulPrefab);
        }
        else
        {
            // Every other EnemyType gets MinotorPrefab.
            enemy = Instantiate(MinotorPrefab);
        }

        // enemy transform position
        enemy.transform.position = spawnPoint.position;
        // Position must be set before Setup, which stores it as InitialPosition.
        enemy.transform.rotation = spawnPoint.rotation;

        // help to set spawn point position
        enemy.Setup();

        // for getting patrol path
        enemy.myEnemyBehaviorType = spawnPoint.GetComponent<EnemySpawner>().enemyBehaviorType;

        // for each patrol path, if it is the same as the one on the spawner, thne attach it to enemy
        if (spawnPoint.GetComponent<EnemySpawner>().enemyBehaviorType == EnemyBehaviorType.Patrol)
        {
            // Matched by myID: if several paths share an ID the last one wins; if none match,
            // myPatrolPath keeps its prefab value.
            for (int i = 0; i < GameObject.Find("EnemyManager").GetComponent<EnemyManager>().allPatrolPaths.Length; i++)
            {
                if (GameObject.Find("EnemyManager").GetComponent<EnemyManager>().allPatrolPaths[i].myID == spawnPoint.GetComponent<EnemySpawner>().attachedPatrolPathID)
                {
                    enemy.myPatrolPath = GameObject.Find("EnemyManager").GetComponent<EnemyManager>().allPatrolPaths[i];
                }
            }

        }


        // enemymanager add the enemies to list
        enemyManager.AllSpawnedEnemies.Add(enemy);
    }
}
