using UnityEngine;

// makes the object always face the main camera
public class billboard : MonoBehaviour
{
    // camera shared by all billboards
    public static Transform cam;

    // which axes are allowed to follow the camera
    public Vector3 freeRotation = Vector3.one;

    // current angles
    private Vector3 eangles = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        // find the camera only once
        if (cam == null)
        {
            // Static, so the first billboard to start finds the camera and every other billboard
            // reuses it.
            cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Transform>();
        }
    }

    // after all movements, turn to the camera
    void LateUpdate()
    {
        transform.LookAt(cam);
        // LookAt aims forward at the camera; the half turn makes the front face it instead.
        transform.Rotate(0f, 180f, 0f);

        // lock the axes we dont want to turn
        eangles = transform.eulerAngles;
        // A factor of 0 pins that angle to zero and 1 keeps it, e.g. (0,1,0) turns only around Y.
        eangles.x *= freeRotation.x;
        eangles.y *= freeRotation.y;
        eangles.z *= freeRotation.z;
        transform.eulerAngles = eangles;
    }
}
