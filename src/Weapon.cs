/*
 * Holds one weapon's ammo state: a reserve count and a cartridge count, which Setup seeds from its
 * WeaponHand. Each FixedUpdate it hands its WeaponHand to the camera's ShootingManager, clamps
 * negative counts to zero and derives needReload from the cartridge. For the sniper hand it also
 * hides the harpoon model while the cartridge is empty.
 */
using UnityEngine;

public enum Weapons {Claws, magicHand, shotgunhand, sniperhand,none}

public class Weapon : MonoBehaviour
{
    
    public WeaponHand myWeapon;

    public GameObject Camera;

    public Animator weaponAnim;

    public int myAmmoCount;
    public int myAmmoInCartridge;
    public bool needReload;

    public GameObject harpoonAmmo;

    /// <summary>
    /// WeaponManager calls this when the hand is activated; it overwrites both counts, giving a
    /// full cartridge plus AmmoStartWith in reserve.
    /// </summary>
    public void Setup()
    {
        myAmmoCount = myWeapon.AmmoStartWith;
        myAmmoInCartridge = myWeapon.MaxAmmoPerCartridge;

    }

    /// <summary>
    /// FixedUpdate runs only on active objects, so the weapon WeaponManager leaves enabled is the
    /// one feeding ShootingManager.
    /// </summary>
    private void FixedUpdate()
    {
        //donnez la weapon au manager des shootings
        GameObject.Find("Main Camera").GetComponent<ShootingManager>().myWeaponLocal = myWeapon;
        
        
        if(myAmmoCount <= 0)
        {
            myAmmoCount = 0;
        }

        if (myAmmoInCartridge <= 0)
        {
            myAmmoInCartridge = 0;

            //si ma sniper a pas de balle j'enlève la harpon
            if (myWeapon.HandType == Weapons.sniperhand)
            {
                harpoonAmmo.SetActive(false);
            }

            // ShootingManager reads this flag to refuse a shot and play NeedReload.
            needReload = true;
        }

        else
        {
            if (myWeapon.HandType == Weapons.sniperhand)
            {
                harpoonAmmo.SetActive(true);
            }

            needReload = false;
        }
        
    }

    


}
