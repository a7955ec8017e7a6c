/*
 * Plays the intro or outro animation and sends the player to MumsPlace, either when the timed
 * intro ends or when Cancel is pressed. Update picks its branch from the active scene's name every
 * frame. The waitForAnim coroutine and the Cancel branch share finishedIntro, so the timed path
 * skips its scene load if Cancel already ended the intro.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimStart : MonoBehaviour
{

    /// <summary>
    /// alreadyHadIntro lets the intro start only once per component; finishedIntro is set by
    /// whichever ends the intro first, the timer or Cancel.
    /// </summary>
    private bool alreadyHadIntro;
    private bool finishedIntro;

    public float timeITTakes;

    public GameObject PlayerObj;

    /// <summary>
    /// The player stays hidden until the intro ends, and the outro branch hides it again.
    /// </summary>
    private void Start()
    {
        PlayerObj.SetActive(false);
    }

    private void Update()
    {
       

        if (SceneManager.GetActiveScene().name == "Intro")
        {
            if (alreadyHadIntro == false && finishedIntro == false)
            {
                alreadyHadIntro = true;
                GameObject.Find("AnimationStart").GetComponent<Animator>().SetBool("PlayStart", true);
                // Runs once because alreadyHadIntro is set just above; with timeITTakes at 5, the
                // scene change comes 5 seconds later unless Cancel comes first.
                StartCoroutine(waitForAnim());
            }

            if (finishedIntro)
            {
                GameObject.Find("AnimationStart").GetComponent<Animator>().SetBool("STOP", true);
            }
        }

        if (Input.GetButton("Cancel"))
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                finishedIntro = true;
                PlayerObj.SetActive(true);
                GameObject.Find("DontDestroyOnLoadGameData").GetComponent<SceneTeleport>().LoadScene("MumsPlace");
                
            }
        }

        // Checked every frame, so the player stays hidden for the whole outro.
        if (SceneManager.GetActiveScene().name == "Outro")
        {
            PlayerObj.SetActive(false);
        }

        if (Input.GetButton("Cancel"))
        {
            if (SceneManager.GetActiveScene().name == "Outro")
            {

                GameObject.Find("AnimationEND").GetComponent<Animator>().SetBool("STOP", true);
                GameObject.Find("DontDestroyOnLoadGameData").GetComponent<SceneTeleport>().LoadScene("MumsPlace");
                PlayerObj.SetActive(true);
            }
        }
    }


    IEnumerator waitForAnim()
    {
        yield return new WaitForSeconds(timeITTakes);
        // Skipped when Cancel already ended the intro, so the timed path does not load MumsPlace a
        // second time.
        if (finishedIntro == false)
        {
            PlayerObj.SetActive(true);
            finishedIntro = true;
            GameObject.Find("DontDestroyOnLoadGameData").GetComponent<SceneTeleport>().LoadScene("MumsPlace");
           
        }
    }
}
