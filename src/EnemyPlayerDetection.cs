using UnityEngine;


/// <summary>
/// Hit-box trigger: PlayerInFront is true while the player overlaps, and Enemy also clears it after
/// each attack cooldown.
/// </summary>
public class EnemyPlayerDetection : MonoBehaviour
{
    // if the player is In the attack hit, on stay or exiting detection
    public bool PlayerInFront;

    // trigger detction
    private void OnTriggerStay(Collider other)
    {
        // if player tag
        if (other.tag == "Player")
        {

            // player in front
            PlayerInFront = true;
        }
    }

    // onexit detection
    private void OnTriggerExit(Collider other)
    {
        // if tag player, we set player front to false
        if (other.tag == "Player")
        {
            PlayerInFront = false;
        }


    }
}
