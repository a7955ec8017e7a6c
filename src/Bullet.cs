/*
 * Drives a projectile along its forward axis at speed through its Rigidbody each frame, and
 * destroys it when its trigger touches any collider not tagged "Player".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bullet : MonoBehaviour
{
    [SerializeField] private float speed = 100f;
    public GameObject VFXOnHit;

    [SerializeField] private Rigidbody m_Rigidbody;
    private bool move = false;

    private void OnTriggerEnter(Collider coll)
    {
        if (coll.tag != "Player")
        {
            move = true;
            kill();
        }
    }

    private void kill()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        // Velocity is reassigned every frame, so collisions cannot deflect the bullet while it is
        // flying.
        if (!move)
        {
            //direction de l'orb
            m_Rigidbody.velocity = transform.forward * speed;
        }
    }
}
