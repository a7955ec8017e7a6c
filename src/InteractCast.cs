using UnityEngine;

/// <summary>
/// Casts a ray forward from the camera each frame. Within reach, a Prop (an ingredient) or the
/// claws of the BeginningScenario can be used: looking at one launches the interact tutorial, and
/// Use takes it.
/// </summary>
public class InteractCast : MonoBehaviour
{
    public float reach = 4f;

    void Update()
    {
        GameObject player = GameObject.Find("Player");
        BeginningScenario scenario = GameObject.Find("DontDestroyOnLoadGameData").GetComponent<BeginningScenario>();

        RaycastHit hit;
        bool hitSomething = Physics.Raycast(transform.position, transform.forward, out hit, reach);
        Prop prop = hitSomething ? hit.transform.GetComponent<Prop>() : null;
        bool claws = hitSomething && hit.transform.gameObject == scenario.Clawsa;

        // tutorial while looking at something usable
        player.GetComponent<TutoInteract>().LaunchInteractTuto = prop != null || claws;

        if (!Input.GetButtonDown("Use")) { return; }

        if (prop != null)
        {
            player.GetComponent<HealthAmmoPickup>().PickupIngredient(prop.gameObject);
            player.GetComponent<TutoInteract>().tutoInteractDone = true;
        }
        else if (claws)
        {
            scenario.UnlockDoorRemoveHand();
            player.GetComponent<WeaponManager>().ActivateHand(scenario.startWeapon);
            player.GetComponent<TutoInteract>().tutoInteractDone = true;
        }
    }
}
