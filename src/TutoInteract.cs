/*
 * Hides the interact popup at Start, then each frame shows it only while LaunchInteractTuto is on
 * and tutoInteractDone is off.
 */
using UnityEngine;

public class TutoInteract : MonoBehaviour
{
    public bool LaunchInteractTuto;
    public bool tutoInteractDone;
    public GameObject tutoInteract;

    private void Start()
    {
        tutoInteract.SetActive(false);
    }

    private void Update()
    {
        if(tutoInteractDone == false && LaunchInteractTuto == true)
        {
            tutoInteract.SetActive(true);
        }

        else
        {
            tutoInteract.SetActive(false);
        }
    }
}
