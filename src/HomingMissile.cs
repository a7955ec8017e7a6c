using System.Collections;
using System.Collections.Generic;
using UnityEngine;


// must have a rigidbody
[RequireComponent(typeof(Rigidbody))]

public class HomingMissile : MonoBehaviour
{
    // target to follow
    public Transform Target;

    // rigibody
    private Rigidbody RB;

    // transform
    private Transform localTransform;

    // setting up speed, turning, position from player
    public Vector3 offset = new Vector3(0, 1f, 0);
    /// <summary>
    /// Units per second; velocity is overwritten every step to forward * speed, so the missile only
    /// moves where it faces.
    /// </summary>
    public float speed = 10f;
    /// <summary>
    /// RotateTowards gets rotatespeed / 10 degrees per physics step: with 10 at a 0.02 s step that
    /// is 1° per step, 50° per second.
    /// </summary>
    public float rotatespeed = 10f;

    // for getting damage
    public EnemyData myEnemyData;

    // Start is called before the first frame update
    void Start()
    {
        // find target
        Target = GameObject.Find("Player").transform;

        // set missile up and who and what am i
        RB = GetComponent<Rigidbody>();
        localTransform = GetComponent<Transform>();
    }

    // fixed update
    private void FixedUpdate()
    {
        // how much forward do i want to fly tothe player
        RB.velocity = localTransform.forward * speed;

        // to which rotation do i go to the player
        var RotationTarget = Quaternion.LookRotation(Target.position + offset - localTransform.position);

        // slower rotation
        RB.MoveRotation(Quaternion.RotateTowards(localTransform.rotation, RotationTarget, rotatespeed / 10));
    }



        /// <summary>
        /// The player takes homingMissileDamage per contact; anything tagged neither Player nor
        /// enemy destroys the missile after 0.05 s.
        /// </summary>
        private void OnCollisionEnter(Collision collision)
    {
        // if we hit player, damage player with the damage inscriptable object
        if(collision.transform.tag == "Player")
        {
            collision.transform.GetComponent<PlayerHealth>().TakeDamage(myEnemyData.homingMissileDamage);
        } 
        // for destroying the missile, we tell him if we hit anythin else than an enemy, we destroy object
      else if(collision.transform.tag != "enemy")
        {
            // waiting a little to trigger player damage first !
            StartCoroutine(waitDoDestroy());
        }
    }

    //  a little coroutine to detect overlaps in colliding states
    IEnumerator waitDoDestroy()
    {
        yield return new WaitForSeconds(0.05f);
        // destroy it
        DestroyImmediate(gameObject);
    }
}
