using UnityEngine;

// for box inspector of unity
[CreateAssetMenu(fileName = "EnemyData", menuName = "ScriptableObjects/EnemyData", order = 1)]

public class EnemyData : ScriptableObject
{
    // all enemy tyoe
    public EnemyType myEnemyType;

    // for replace enemy by ragdollified
    public GameObject MyDeathRagdoll;

    // all variables
    public int maxHealth = 50;
    /// <summary>
    /// World units: detect within 30, attack within 5, give up beyond 100 from spawn.
    /// </summary>
    public int detectionRange = 30, distanceToSpawnMax = 100, attackRange = 5, attackRangeCloseCerbere = 5;

    public float attackRangeCloseCerbereCoolDown = 4.2f;
    /// <summary>
    /// Seconds between attacks.
    /// </summary>
    public float attackCooldown = 1;

    // how much we do damage
    public int Damage = 10;
    public int homingMissileDamage = 5;
    /// <summary>
    /// Dealt on every physics step in range by DamagePlayerOnRange, not once per hit.
    /// </summary>
    public int ringDeathDamage = 3;
}
