/*
 * Shows the scroll-wheel tutorial popup once LaunchMoletteTuto is set, and hides it after any
 * wheel movement. Start hides it first, then Update checks both flags every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoletteTutoWeapon : MonoBehaviour
{
    public bool LaunchMoletteTuto;
    public bool LaunchMoletteTutoFinished;
    public GameObject MapTutoPopup;

    void Start()
    {
        MapTutoPopup.SetActive(false);
    }

    public void Update()
    {
        if(LaunchMoletteTuto == true && LaunchMoletteTutoFinished == false)
        {
            MapTutoPopup.SetActive(true);

            // Any nonzero wheel value, in either direction, ends the tutorial.
            if(Input.GetAxis("Mouse ScrollWheel") > 0f || Input.GetAxis("Mouse ScrollWheel") < 0f)
            {
                LaunchMoletteTutoFinished = true;
            }
        }

        // This is checked after the block above, so the popup hides in the same frame the wheel
        // moves.
        if(LaunchMoletteTutoFinished == true)
        {
            MapTutoPopup.SetActive(false);
        }
    }

}
