using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns every hand weapon object. activeWeapons holds the ones unlocked, in the order they were
/// unlocked, and activeWeaponID indexes into it.
/// </summary>
public class WeaponManager : MonoBehaviour
{
    public List<GameObject> weaponsGameObjects = new List<GameObject>();
    public List<GameObject> activeWeapons = new List<GameObject>();

    private bool wait;

    public GameObject activeWeapon;
    public int activeWeaponID;

    //UI
    public Text AmmoCountText;
    public Text CartridgeAmmoText;
    public GameObject AmmoBackground;
    public bool DOIHAVEWEAPONWITHAMMO;

    public AudioSource _audioSourceEffect;
    public AudioClip _audioClipSwitch;

    private void Awake()
    {
        // All weapons start hidden until one is unlocked.
        activeWeaponID = 0;
        for (int j = 0; j < weaponsGameObjects.Count; j++)
        {
            weaponsGameObjects[j].SetActive(false);
        }

        AmmoBackground.SetActive(false);
    }


    void Update()
    {
       
        // The wait flag plus a 0.05s coroutine keep one wheel flick from skipping several weapons.
        if (Input.GetAxis("Mouse ScrollWheel") > 0f && !wait)
        {
            wait = true;
            StartCoroutine(waitforMouseFeedback());

            activeWeaponID++;
            // Scrolling up past the last weapon wraps to the first; an empty list stays at 0.
            if(activeWeaponID > activeWeapons.Count - 1)
            {
                activeWeaponID = 0;
            }

            UpdateActiveWeapon();
            GameObject.Find("Player").GetComponent<Map>().mapInOut = false;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0f && !wait)
        {
            wait = true;
            StartCoroutine(waitforMouseFeedback());

            activeWeaponID--;
            // Scrolling down below 0 wraps to the last weapon; an empty list stays at 0.
            if(activeWeaponID < 0)
            {
                if(activeWeapons.Count == 0)
                {
                    activeWeaponID = 0;
                }
                else
                {
                    activeWeaponID = activeWeapons.Count - 1;
                }
            }

            UpdateActiveWeapon();
            GameObject.Find("Player").GetComponent<Map>().mapInOut = false;
        }

    
        //UpdateAmmoCount
        UpdateAmmoCount();
    }

    public void UpdateAmmoCount()
    {
        if(activeWeapon != null)
        {
            // Claws have no ammo, so the ammo panel is hidden for them.
            if (activeWeapon.GetComponent<Weapon>().myWeapon.HandType != Weapons.Claws)
            {
                AmmoBackground.SetActive(true);

                AmmoCountText.text = activeWeapon.GetComponent<Weapon>().myAmmoCount.ToString();
                CartridgeAmmoText.text = activeWeapon.GetComponent<Weapon>().myAmmoInCartridge.ToString();
            }
            else
            {
                AmmoBackground.SetActive(false);
                AmmoCountText.text = "" ;
                CartridgeAmmoText.text = "" ;
            }
        }
        else
        {
            // With no weapon yet, the background keeps the hidden state set in Awake.
            AmmoCountText.text = "" ;
            CartridgeAmmoText.text = "" ;
        }
        
    }

    /// <summary>
    /// Hides every weapon, then shows only activeWeapons[activeWeaponID]. With an empty list,
    /// activeWeapon keeps its previous value.
    /// </summary>
    public void UpdateActiveWeapon()
    {
        //Disable all weapons
        for (int i = 0; i < weaponsGameObjects.Count; i++)
        {
            weaponsGameObjects[i].SetActive(false);
        }

        //Enable only the active weapons
        if (activeWeapons.Count > 0)
        {
            activeWeapon = activeWeapons[activeWeaponID];
            GameObject.Find("Player").GetComponent<SoundManager>().SoundSwitchGun();
            activeWeapon.SetActive(true);
           
        }
    }

    /// <summary>
    /// Unlocks every weapon whose type matches the organ. Calling it again for a held type adds a
    /// second list entry and refills its ammo through Setup.
    /// </summary>
    public void ActivateHand(Organ organWithWeapon)
    {
        //Check les armes a retrouver avec l'organe que l'on recois comme arguement
        for (int i = 0; i< weaponsGameObjects.Count; i++)
        {   
            //Check dans l'ensemble de mes armes si j'ai une arme qui match avec l'organe que j'ai recu
            if(weaponsGameObjects[i].GetComponent<Weapon>().myWeapon.HandType == organWithWeapon.myWeaponType)
            {
                //si oui je prend l'arme trouver , je l'ajoute dans la liste des armes active et lance le setup pour donner les caractéristiques
                activeWeapons.Add(weaponsGameObjects[i]);

                weaponsGameObjects[i].GetComponent<Weapon>().Setup();
            }
            
        }

        //Update the active hand
        UpdateActiveWeapon();
    }

    /// <summary>
    /// Same as the Organ overload, matched on the asset's HandType.
    /// </summary>
    public void ActivateHand(WeaponHand weaponhand)
    {
        //Check les armes a retrouver avec l'organe que l'on recois comme arguement
        for (int i = 0; i < weaponsGameObjects.Count; i++)
        {
            //Check dans l'ensemble de mes armes si j'ai une arme qui match avec l'organe que j'ai recu
            if (weaponsGameObjects[i].GetComponent<Weapon>().myWeapon.HandType == weaponhand.HandType)
            {
                //si oui je prend l'arme trouver , je l'ajoute dans la liste des armes active et lance le setup pour donner les caractéristiques
                activeWeapons.Add(weaponsGameObjects[i]);

                weaponsGameObjects[i].GetComponent<Weapon>().Setup();
            }

        }
        //Update the active hand
        UpdateActiveWeapon();
    }

    IEnumerator waitforMouseFeedback()
    {
        yield return new WaitForSeconds(0.05f);
        wait = false;
    }

}
