/*
 * Shows the map and hand objects at start and then polls once a second. After UnlockDoorRemoveHand
 * hides Clawsa and sets grabbedHands, each poll enables the BoxCollider on DoorAtMumInside while
 * MumsPlace is the active scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BeginningScenario : MonoBehaviour
{
    public GameObject Mapa;
    public GameObject Clawsa;


    public GameObject DoorTrigger;

    public bool grabbedHands;

    public WeaponHand startWeapon;

    private void Start()
    {
        Mapa.SetActive(true);
        Clawsa.SetActive(true);

        StartCoroutine(SlowUpdate());
        
    }

    public void LockDoor(bool lockstate)
    {
        // Looked up by name on each call, so it finds the door in whichever scene is loaded.
        DoorTrigger = GameObject.Find("DoorAtMumInside");
        DoorTrigger.GetComponent<BoxCollider>().enabled = lockstate;

    }

    IEnumerator SlowUpdate()
    {


        if (grabbedHands)
        {
            if (SceneManager.GetActiveScene().name == "MumsPlace")
            {
  
                LockDoor(true);
            }

        }

        yield return new WaitForSeconds(1); 

        // Starting a new copy of itself after the one-second wait makes this a repeating poll.
        StartCoroutine(SlowUpdate());

    }

    public void UnlockDoorRemoveHand()
    {
        Clawsa.SetActive(false);

        grabbedHands = true;

    }
}
