/*
 * Handles the player's trigger contacts with pickups. Depending on the other collider's tag, it
 * heals, refills ammo or grants a weapon organ, then plays shared feedback and destroys the pickup
 * shortly after. PickupIngredient instead sets the matching flag on IngredientTracker and hides
 * the prop without destroying it. Every branch reaches the player's components by finding the
 * object named Player.
 */
using System.Collections;
using UnityEngine;

public class HealthAmmoPickup : MonoBehaviour
{
    public Animator animatorUI_Gun;

    public ParticleSystem effectParticleSystem;

    public AudioSource _audioSourceInteractions;
    public AudioClip _audioClipPickUp;

    private void OnTriggerEnter(Collider other)
    {
        // Health is taken only when the player is below MaxHealth, so at full health the pickup
        // stays in the world.
        if (other.transform.tag == "health" && GameObject.Find("Player").GetComponent<PlayerHealth>().GetCurrentHealth() < GameObject.Find("Player").GetComponent<PlayerHealth>().MaxHealth)
        {
           PickupHealth(other.gameObject);
           
        }

        // Ammo is taken only once DOIHAVEWEAPONWITHAMMO is true, which PickupGun sets for the
        // shotgun hand.
        if (other.transform.tag == "Ammo" && GameObject.Find("Player").GetComponent<WeaponManager>().DOIHAVEWEAPONWITHAMMO == true)
        {
            PickupAmmo(other.gameObject);
           
        }

        // Organ pickups have no extra condition, and the three tag checks are independent of each
        // other.
        if (other.transform.tag == "pickableOrgan")
        {
            PickupGun(other.gameObject);
           
        }
    }
    public void PickupIngredient(GameObject other)
    {
        
        Debug.Log("I Took Prop " + other.transform.GetComponent<Prop>().PropName.ToString());
        // Props other than Soup, Meatballs and Milk set no flag but are still hidden.
        if (other.transform.GetComponent<Prop>().PropName == Props.Soup)
        {
            GameObject.Find("Player").GetComponent<IngredientTracker>().GotSoup = true;
        }
        else if (other.transform.GetComponent<Prop>().PropName == Props.Meatballs)
        {
            GameObject.Find("Player").GetComponent<IngredientTracker>().GotMeatBalls = true;
        }
        else if (other.transform.GetComponent<Prop>().PropName == Props.Milk)
        {
            GameObject.Find("Player").GetComponent<IngredientTracker>().GotMilk = true;
        }

        other.transform.GetComponent<Prop>().myGameObject.SetActive(false);

        FeedbackEffectMusic();

    }

    public void PickupGun(GameObject other)
    {
        Debug.Log("I added gun to inventory");
        // Only the shotgun hand activates a weapon and its tutorial; other organ types still get
        // the feedback and are destroyed.
        if (other.transform.GetComponent<OrganPickup>().myOrgan.myOrganType == Organs.shotgunHand)
        {
            Debug.Log("I'm adding shotgun");
            GameObject.Find("Player").GetComponent<WeaponManager>().ActivateHand(other.transform.GetComponent<OrganPickup>().myOrgan);
            GameObject.Find("Player").GetComponent<WeaponManager>().DOIHAVEWEAPONWITHAMMO = true;

            GameObject.Find("Player").GetComponent<MoletteTutoWeapon>().LaunchMoletteTuto = true;
        }
        FeedbackEffectMusic();

        StartCoroutine(waitToDestroy(other));



    }
    public void PickupAmmo(GameObject other)
    {
        Debug.Log("I added ammo to inventory");
        // Each active weapon gains its own AmmoInCrate; for example, weapons with 6 and 10 per
        // crate gain 6 and 10 from the same pickup.
        for (int i =0; i < GameObject.Find("Player").GetComponent<WeaponManager>().activeWeapons.Count; i++)
        {
            GameObject.Find("Player").GetComponent<WeaponManager>().activeWeapons[i].GetComponent<Weapon>().myAmmoCount += GameObject.Find("Player").GetComponent<WeaponManager>().activeWeapons[i].GetComponent<Weapon>().myWeapon.AmmoInCrate;
        }

        FeedbackEffectMusic();

        StartCoroutine(waitToDestroy(other));


    }

    public void PickupHealth(GameObject other)
    {
        Debug.Log("I got healed");
        // Heals a fixed 20 and marks the healing tutorial done.
        GameObject.Find("Player").GetComponent<PlayerHealth>().GetLife(20);
        GameObject.Find("Player").GetComponent<tutoHealingh>().healingTutoDone = true;


        FeedbackEffectMusic();
        StartCoroutine(waitToDestroy(other));


    }


    public void FeedbackEffectMusic()
    {
        animatorUI_Gun.Play("GOT IT");
        GameObject.Find("Player").GetComponent<SoundManager>().SoundPickupObject();
        effectParticleSystem.Play();
    }

    IEnumerator waitToDestroy(GameObject other)
    {
       
       // The pickup is removed through DestroyImmediate after a 0.005-second wait, not in the same
       // call.
       yield return new WaitForSeconds(0.005f); 


        DestroyImmediate(other);
    }
}
