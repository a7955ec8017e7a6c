/*
 * Each frame, checks whether the "SuperMarkets" scene is active and, the first time it is, has the
 * factory generate ingredients at every IngredientSpawner found.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IngredientManager : MonoBehaviour
{

    public bool IngredientSpawnedAlready = false;
    public IngredientSpawner[] SpawnPoints;
    public IngredientFactory ingredientFactory;

    private void Update()
    {
        if(SceneManager.GetActiveScene().name == "SuperMarkets" && IngredientSpawnedAlready == false)
        {
            // Nothing here resets the flag, so a later return to the scene does not spawn again.
            IngredientSpawnedAlready = true;
            Debug.Log("Spawning Ingredients");

            SpawnIngredients();
        }
    }


    private void SpawnIngredients()
    {
        // Replaces any array set in the Inspector with the spawners found in the loaded scene.
        SpawnPoints = FindObjectsOfType<IngredientSpawner>();

        for (int spawnPointCounter = 0; spawnPointCounter < SpawnPoints.Length; spawnPointCounter++)
        {
            ingredientFactory.GenerateIngredients(SpawnPoints[spawnPointCounter].myProp, SpawnPoints[spawnPointCounter].transform);
        }
    }
}
