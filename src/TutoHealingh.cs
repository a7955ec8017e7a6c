/*
 * In the "World" scene, shows the healing tutorial popup until healingTutoDone is set. Start hides
 * it, and outside "World" Update leaves its state unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class tutoHealingh : MonoBehaviour
{
   public bool healingTutoDone;

   public GameObject tutoHaeling;

    void Start()
    {
        tutoHaeling.SetActive(false);
    }

    void Update()
    {

        if(SceneManager.GetActiveScene().name == "World")
        {
            if(healingTutoDone == false)
            {
                tutoHaeling.SetActive(true);
            }

            else
            {
                tutoHaeling.SetActive(false);
            }
        }

    }
}
