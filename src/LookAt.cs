/*
 * Turns this object toward target every frame, switching the target to the object named Player
 * when lookatPlayer is set; nothing turns while no Player exists.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform target;

    public bool lookatPlayer;

    private void Update()
    {
        if (lookatPlayer && GameObject.Find("Player") != null) { target = GameObject.Find("Player").transform; }
        if (target != null && GameObject.Find("Player") != null)
        {
            transform.LookAt( target);
        }
       

    }

    
   
}
