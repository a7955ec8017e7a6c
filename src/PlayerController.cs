using UnityEngine;

/// <summary>
/// Walks the player along its own forward and right, and turns it with Mouse X.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public InputManager inputManager;

    // units per second
    public float walkSpeed = 6f;

    // degrees per second for a full Mouse X
    public float lookSpeed = 180f;

    void Start()
    {
        inputManager = GetComponent<InputManager>();
    }

    void Update()
    {
        Vector3 move = transform.forward * inputManager.vertical + transform.right * inputManager.horizontal;
        transform.position += move * walkSpeed * Time.deltaTime;
        transform.Rotate(0f, inputManager.mouseX * lookSpeed * Time.deltaTime, 0f);
    }
}
