/*
 * Opens and closes the inventory on the Inventory button. Opening shows Belly, disables the
 * player's movement, input, head bob and interact raycast, overwrites the main camera's local
 * pose, starts the open animation and frees the cursor. Closing re-enables those components, stops
 * the animation, and locks and hides the cursor. Start gathers every SpawnSlot in the scene into
 * spawnSlots.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryController : MonoBehaviour
{
    public List<SpawnSlot> spawnSlots = new List<SpawnSlot>();

    public List<GameObject> CollectedOrgans = new List<GameObject>();
    public List<Organ> InitialOrgans = new List<Organ>();

    public List<GameObject> ActiveOrgans = new List<GameObject>();

    public bool InventoryToggle;
    public Animator InventoryOpenAnimator;

    public GameObject Belly;

    public GameObject ParentForInventory;


    void Start()
    {
        // Cleared first, so any slots assigned in the inspector are replaced by the ones found in
        // the scene.
        spawnSlots.Clear();

        for (int i = 0; i < FindObjectsOfType<SpawnSlot>().Length; i++)
        {
            spawnSlots.Add(FindObjectsOfType<SpawnSlot>()[i]);
        }

        initialOrganPopulation();

        // Belly starts hidden and is shown only while the inventory is open.
        Belly.SetActive(false);
    }

    void Update()
    {
        if (Input.GetButtonDown("Inventory")) { OpenCloseInventory(); }
    }

    void OpenCloseInventory()
    {
        // One flag serves both directions, so a second press reverses the first.
        InventoryToggle = !InventoryToggle;
        if (InventoryToggle)
        {
            Belly.SetActive(true);
            GameObject.Find("Player").GetComponent<PlayerController>().enabled = false;
            GameObject.Find("Player").GetComponent<InputManager>().enabled = false;
            GameObject.Find("Player").GetComponent<HeadBoby>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<InteractCast>().enabled = false;
            // The camera's local position is zeroed and its rotation overwritten before the open
            // animation starts.
            GameObject.Find("Main Camera").transform.rotation = new Quaternion();
            GameObject.Find("Main Camera").transform.localPosition = new Vector3(0,0,0);
            InventoryOpenAnimator.SetBool("Inventory", true);


            // The cursor is unlocked and shown while the inventory is open; the close branch locks
            // and hides it again.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

        }
        else
        {
            Belly.SetActive(false);
            GameObject.Find("Player").GetComponent<PlayerController>().enabled = true;
            GameObject.Find("Player").GetComponent<InputManager>().enabled = true;
            GameObject.Find("Player").GetComponent<HeadBoby>().enabled = true;
            GameObject.Find("Main Camera").GetComponent<InteractCast>().enabled = true;
            InventoryOpenAnimator.SetBool("Inventory", false);


            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

        }
    }

    public void initialOrganPopulation()
    {
    }
}
