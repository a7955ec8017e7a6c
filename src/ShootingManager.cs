/*
 * Handles firing and reloading for the weapon that the Player's WeaponManager reports as active,
 * in every scene except "World". A shot sets shootingCooldown and, for non-claw hands, spends a
 * cartridge round and spawns the Bullet prefab. It also casts one ray, or eight for the shotgun,
 * through Shoot, which spawns effects, damages an Enemy or Crate, or places a tracer at range.
 * Coroutines clear the cooldown flags after the WeaponHand's times, and the reload coroutine moves
 * ammo from reserve into the cartridge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShootingManager : MonoBehaviour
{
    /// <summary>
    /// This is written every physics step by the active Weapon's FixedUpdate, and no input is
    /// handled while it is null.
    /// </summary>
    public WeaponHand myWeaponLocal;
    /// <summary>
    /// True from a shot until waitToCooldownShoot ends, which blocks both fire branches below.
    /// </summary>
    public bool shootingCooldown;
    /// <summary>
    /// True from a reload press until waitToReload finishes refilling the cartridge.
    /// </summary>
    public bool reloadCooldown;
    /// <summary>
    /// Recomputed every FixedUpdate from the scene name, so a value set elsewhere is overwritten.
    /// </summary>
    public bool SafeZone;
    public GameObject ShootingPoint;
    public GameObject MyActiveWeapon;

    public void FixedUpdate()
    {
        RaycastHit hit = new RaycastHit();
        if(SceneManager.GetActiveScene().name == "World"){SafeZone = false;} else {SafeZone = true;}

        // Re-read every step by looking up the object named "Player".
        MyActiveWeapon = GameObject.Find("Player").GetComponent<WeaponManager>().activeWeapon;

        if (myWeaponLocal != null && !SafeZone)
        {
            //Attack
            if (Input.GetButton("Fire") && !shootingCooldown && MyActiveWeapon.GetComponent<Weapon>().needReload == true)
            {
                // Firing an empty weapon only plays NeedReload and sets no cooldown, so the
                // animation restarts every step while Fire is held.
                Debug.Log("can't shoot, no ammo in gun, please reload");
                MyActiveWeapon.GetComponent<Weapon>().weaponAnim.Play("NeedReload");
            }

            // A shot needs rounds in the cartridge and needReload false; Weapon.FixedUpdate
            // derives needReload from that same count.
            if (Input.GetButton("Fire") && !shootingCooldown && MyActiveWeapon.GetComponent<Weapon>().myAmmoInCartridge > 0 && MyActiveWeapon.GetComponent<Weapon>().needReload == false)
            {
                Debug.Log("Attacking");
                shootingCooldown = true;
                GameObject.Find("Player").GetComponent<SoundManager>().SoundAttackGunClaw();
                

                // Claws spend no ammo, spawn no Bullet and skip the camera kick, but still raycast
                // below.
                if(MyActiveWeapon.GetComponent<Weapon>().myWeapon.HandType != Weapons.Claws)
                {
                    // The Animator is disabled so the field of view change to 80 sticks;
                    // waitToCooldownShoot re-enables it and sets 85 after 0.05 s.
                    GameObject.Find("Main Camera").transform.GetComponent<Animator>().enabled = false;
                    GameObject.Find("Main Camera").transform.GetComponent<Camera>().fieldOfView = 80;

                    MyActiveWeapon.GetComponent<Weapon>().myAmmoInCartridge--;
                    Instantiate(myWeaponLocal.Bullet, transform.position, transform.rotation);
                }


                StartCoroutine(waitToCooldownShoot());

                // Firing closes the map.
                GameObject.Find("Player").GetComponent<Map>().mapInOut = false;

                MyActiveWeapon.GetComponent<Weapon>().weaponAnim.Play("Shoot");

                //Raycast pour tout les cas

                if (MyActiveWeapon.GetComponent<Weapon>().myWeapon.HandType == Weapons.shotgunhand)
                {
                    // Each shotgun pellet adds random x and y offsets of up to 0.12 in world space
                    // to the forward vector before casting.
                    for (int i = 0; i < 8; i++)
                    {
                        Vector3 direction = transform.forward + new Vector3(Random.Range(-0.12f, 0.12f), Random.Range(-0.12f, 0.12f), 0);
                        Shoot(hit, direction);
                    }
                }
                else
                {
                    Vector3 direction = transform.TransformDirection(Vector3.forward);

                    Shoot(hit, direction);
                }

                
            }

            // A reload needs reserve ammo and a cartridge below MaxAmmoPerCartridge;
            // reloadCooldown blocks repeats until waitToReload ends.
            if (Input.GetButton("Reload") && !reloadCooldown && MyActiveWeapon.GetComponent<Weapon>().myAmmoCount > 0 && MyActiveWeapon.GetComponent<Weapon>().myAmmoInCartridge < MyActiveWeapon.GetComponent<Weapon>().myWeapon.MaxAmmoPerCartridge)
            {
                GameObject.Find("Player").GetComponent<Map>().mapInOut = false;
                reloadCooldown = true;

                // This marks the reload tutorial as done, so TutoRecharge stops showing its popup.
                GameObject.Find("Player").GetComponent<TutoRecharge>().tutoRechargeDone = true;

                //START RELOAD GUN
                MyActiveWeapon.GetComponent<Weapon>().weaponAnim.Play("Reload");
                GameObject.Find("Player").GetComponent<SoundManager>().SoundReload();
                //WAIT END RELOAD GUN AND UPDATE CARTRIDGE
                StartCoroutine(waitToReload());

                
            }



        }

       
            
        
    }

    /// <summary>
    /// hit is a local copy filled by the raycast and left at its default when nothing is struck.
    /// </summary>
    void Shoot(RaycastHit hit, Vector3 direction)
    {
        // A miss leaves the point infinitely far, past any Range.
        Vector3 point = Vector3.positiveInfinity;

        // The raycast has no distance limit; filtering by Range happens below through distance
        // comparisons.
        if (Physics.Raycast(transform.position, direction, out hit, Mathf.Infinity))
        {
            //On donne les coordonnées du hit 
            point = hit.point;
            Debug.Log(hit.transform.name);
            
        }

        // After a miss the distance is infinite, so every "< Range" test fails and hit is never
        // read.
        if (Vector3.Distance(transform.position, point) < myWeaponLocal.Range)
        {
            Instantiate(myWeaponLocal.VFXOnHit, point, Quaternion.LookRotation(hit.normal));
            Instantiate(myWeaponLocal.FloorDecal, point, Quaternion.LookRotation(-hit.normal));

            // Hitting an enemy with a non-claw hand starts the brief slow-motion effect.
            if (hit.transform.tag == "enemy" && MyActiveWeapon.GetComponent<Weapon>().myWeapon.HandType != Weapons.Claws)
            {
                StartCoroutine(waitSlowDownEffect());
            }
        }

        // On a miss or a hit beyond Range, non-claw hands spawn the hit VFX as a tracer facing the
        // shooter. A hit at exactly Range passes neither test.
        if (Vector3.Distance(transform.position, point) > myWeaponLocal.Range && MyActiveWeapon.GetComponent<Weapon>().myWeapon.HandType != Weapons.Claws)
        {
            // Viewport x and y between 0.47 and 0.53 jitter the point around the screen centre; z
            // places it Range world units in front of Camera.main.
            Vector3 rightAt = new Vector3(Random.Range(0.47f, 0.53f), Random.Range(0.47f, 0.53f), myWeaponLocal.Range); //crée un point au loins
            Vector3 posRight = Camera.main.ViewportToWorldPoint(rightAt);

            GameObject tracerobjct = Instantiate(myWeaponLocal.VFXOnHit);
            tracerobjct.transform.position = posRight;
            tracerobjct.transform.LookAt(transform.position);
        }

        // The distance test comes first, so && stops hit.transform from being read on a miss.
        if (Vector3.Distance(transform.position, point) < myWeaponLocal.Range && hit.transform.GetComponent<Enemy>() != null)
        {
            hit.transform.GetComponent<Enemy>().TakeDamage(myWeaponLocal.Damage);
        }

        if (Vector3.Distance(transform.position, point) < myWeaponLocal.Range && hit.transform.GetComponent<Crate>() != null)
        {
            Crate myCrate = hit.transform.GetComponent<Crate>();

            // Non-claw hands deal 2 hits to a crate, claws deal 1.
            if (MyActiveWeapon.GetComponent<Weapon>().myWeapon.HandType != Weapons.Claws)
            {
                myCrate.TakeHit(2);
            }
            else
            {
                myCrate.TakeHit(1);
            }
        }

        Debug.DrawRay(transform.position, direction, Color.green);
    }

    
    /// <summary>
    /// The total wait equals cooldowntime: 0.05 s before the camera resets, then cooldowntime minus
    /// 0.05. For example, 1 s gives 0.05 + 0.95; with no weapon it falls back to 0.5.
    /// </summary>
    IEnumerator waitToCooldownShoot()
    {
        yield return new WaitForSeconds(0.05f);
        
        if(MyActiveWeapon.GetComponent<Weapon>().myWeapon.HandType != Weapons.Claws)
        {
            GameObject.Find("Main Camera").transform.GetComponent<Animator>().enabled = true;
            GameObject.Find("Main Camera").transform.GetComponent<Camera>().fieldOfView = 85;
        }
        
        //GET COOLDOWN GAP
        float cooldownLenght = 0.5f;

        if (myWeaponLocal != null)
        {
            cooldownLenght = myWeaponLocal.cooldowntime;
        }

        yield return new WaitForSeconds(cooldownLenght -0.05f);

        //GET FREE FOR THE NEXT SHOOT
        shootingCooldown = false;
    }

    /// <summary>
    /// Halves game speed. WaitForSeconds counts scaled time, so 0.1 s here lasts about 0.2 s of
    /// real time. Each overlapping call resets the scale to 1 when it ends.
    /// </summary>
    IEnumerator waitSlowDownEffect()
    {
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(0.1f);

        Time.timeScale = 1f;
    }

    
    /// <summary>
    /// Waits reloadTime (0.5 s with no weapon), then fills the cartridge from reserve. With max 6,
    /// cartridge 2 and reserve 10, the delta is 4, giving cartridge 6 and reserve 6; with reserve 3
    /// instead, the result is cartridge 5 and reserve 0.
    /// </summary>
    IEnumerator waitToReload()
    {
        float reloadLenght = 0.5f;

        if (myWeaponLocal != null)
        {
            reloadLenght = myWeaponLocal.reloadTime;
        }

        yield return new WaitForSeconds(reloadLenght);


        //reload update Cartridge
        int CartridgeDelta = MyActiveWeapon.GetComponent<Weapon>().myWeapon.MaxAmmoPerCartridge - MyActiveWeapon.GetComponent<Weapon>().myAmmoInCartridge;

        //remove ammo to current ammo
        if (MyActiveWeapon.GetComponent<Weapon>().myAmmoCount >= CartridgeDelta)
        {
            MyActiveWeapon.GetComponent<Weapon>().myAmmoInCartridge += CartridgeDelta;
            MyActiveWeapon.GetComponent<Weapon>().myAmmoCount -= CartridgeDelta;
        }

        else if (MyActiveWeapon.GetComponent<Weapon>().myAmmoCount < CartridgeDelta)
        {
            MyActiveWeapon.GetComponent<Weapon>().myAmmoInCartridge += MyActiveWeapon.GetComponent<Weapon>().myAmmoCount;
            MyActiveWeapon.GetComponent<Weapon>().myAmmoCount = 0;
        }


        // Clearing the flag lets the next reload press be accepted.
        reloadCooldown = false;
    }

}
