using UnityEngine;

/// <summary>
/// Reads the movement and look axes each frame for PlayerController and HeadBoby.
/// </summary>
public class InputManager : MonoBehaviour
{
    public float horizontal;
    public float vertical;
    public float mouseX;

    void Update()
    {
        horizontal = Input.GetAxis("Horizontal");
        vertical = Input.GetAxis("Vertical");
        mouseX = Input.GetAxis("Mouse X");
    }
}
