using UnityEngine;
/// <summary>
/// attachedPatrolPathID must equal a PatrolPath myID and is only read for Patrol behaviour.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
    // specify enemy type
    public EnemyType enemyType;

    // specify enemy behavior type  
    public EnemyBehaviorType enemyBehaviorType;

    // theis spanw is attached to a specific path, get this path
    public int attachedPatrolPathID;
}
