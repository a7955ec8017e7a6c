/*
 * Toggles the map on the Map button and plays the player's map sound. The state is applied every
 * frame: the map object and map UI show only while open, and the weapons object hides while open.
 */
using UnityEngine;

public class Map : MonoBehaviour
{
    public bool mapInOut;

    public GameObject MapGameObj;

    public GameObject MapUI;

    public GameObject weapons;
    private void Update()
    {
        if (Input.GetButtonDown("Map")) { mapInOut = !mapInOut; GameObject.Find("Player").GetComponent<SoundManager>().SoundBringMapOutIn(); }
        OpenCloseMap(mapInOut);

        if (mapInOut) { weapons.SetActive(false); }
        else { weapons.SetActive(true); }
        
    }

    public void OpenCloseMap(bool mapOpen)
    {
        MapGameObj.SetActive(mapOpen);
        MapUI.SetActive(mapOpen);

    }
    
   
}
