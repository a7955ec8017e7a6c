/*
 * Destroys its own GameObject as soon as the MainMenu scene is active, checked every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuDelete : MonoBehaviour
{
    private void Update()
    {
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            
            Destroy(gameObject);
            
            
        }
    }
}
