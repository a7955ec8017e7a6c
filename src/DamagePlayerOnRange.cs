using UnityEngine;

public class DamagePlayerOnRange : MonoBehaviour
{
    public EnemyData myEnemyData;
    /// <summary>
    /// Runs every physics step, so ringDeathDamage is dealt once per step while the player is
    /// within 5 units.
    /// </summary>
    private void FixedUpdate()
    {
        GameObject Player = GameObject.Find("Player");
        // if players is close from ronging sand/earth
        if (Vector3.Distance(transform.position, Player.transform.position) < 5)
        {
            // deal damage to player
            Player.GetComponent<PlayerHealth>().TakeDamage(myEnemyData.ringDeathDamage);
        }
    }
}
