/*
 * Quits the application on Cancel and loads the Init scene on Jump, polling both buttons every
 * frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadGame : MonoBehaviour
{
    private void Update()
    {

        if (Input.GetButton("Cancel"))
        {
            Application.Quit();
        }

        if (Input.GetButton("Jump"))
        {
            SceneManager.LoadScene("Init");


        }
    }
}
