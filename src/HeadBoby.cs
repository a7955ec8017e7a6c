using UnityEngine;

/// <summary>
/// Bobs the Main Camera's local height while the player walks, and settles it back when it stops.
/// </summary>
public class HeadBoby : MonoBehaviour
{
    public InputManager inputManager;

    // the Main Camera
    public Transform cameraTransform;

    public float bobSpeed = 10f;
    public float bobAmount = 0.05f;

    private float defaultY;
    private float bobTimer;

    void Start()
    {
        inputManager = GetComponent<InputManager>();
        defaultY = cameraTransform.localPosition.y;
    }

    void Update()
    {
        Vector3 cameraPosition = cameraTransform.localPosition;

        // walking
        if (Mathf.Abs(inputManager.horizontal) > 0.1f || Mathf.Abs(inputManager.vertical) > 0.1f)
        {
            bobTimer += Time.deltaTime * bobSpeed;
            cameraPosition.y = defaultY + Mathf.Sin(bobTimer) * bobAmount;
        }
        else
        {
            // settle
            bobTimer = 0;
            cameraPosition.y = Mathf.Lerp(cameraPosition.y, defaultY, Time.deltaTime * bobSpeed);
        }

        cameraTransform.localPosition = cameraPosition;
    }
}
