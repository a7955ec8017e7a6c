/*
 * In "World", shows the reload tutorial popup while the active weapon is the shotgun hand with an
 * empty cartridge and tutoRechargeDone is false. ShootingManager sets that flag on the first
 * reload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutoRecharge : MonoBehaviour
{
   public bool tutoRechargeDone;

   public GameObject tutoRecharge;

    void Start()
    {
        tutoRecharge.SetActive(false);
    }

    void Update()
    {

        // When this condition fails the popup keeps its current state, so only the flag hides it.
        if(SceneManager.GetActiveScene().name == "World"
        && GameObject.Find("Player").GetComponent<WeaponManager>().activeWeapon != null
        && GameObject.Find("Player").GetComponent<WeaponManager>().activeWeapon.GetComponent<Weapon>().myWeapon.HandType == Weapons.shotgunhand
        && GameObject.Find("Player").GetComponent<WeaponManager>().activeWeapon.GetComponent<Weapon>().myAmmoInCartridge == 0)
        {
            if(tutoRechargeDone == false)
            {
                tutoRecharge.SetActive(true);
            }

            else
            {
                tutoRecharge.SetActive(false);
            }
        }

    }
}
