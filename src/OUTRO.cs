/*
 * Lets the player skip the outro: holding Cancel or Jump loads the "MainMenu" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OUTRO : MonoBehaviour
{
    bool skippedOutro;

    public void Update()
    {
       if(Input.GetButton("Cancel")|| Input.GetButton("Jump"))
       {
          SceneManager.LoadScene("MainMenu");
       }
    }
}
