using UnityEngine;

/// <summary>
/// Waypoints are this object's children in hierarchy order; enemies walk them and loop from last to
/// first.
/// </summary>
public class PatrolPath : MonoBehaviour
{
    // how big the pathfinder would be

    private const float waypointGizmoRadius = 0.3f;



    // for setting id connected with enemies spawn in sections of the world
    public int myID;

    /// <summary>
    /// Editor drawing only: a sphere per waypoint and a line to the next, with the last joined back
    /// to the first.
    /// </summary>
    private void OnDrawGizmos()
    {
        // for numbers of wayponys depnding on our child
        for (int i = 0; i < transform.childCount; i++)
        {
            // like in the shops, when we get to the last elemnt in the array, set back to 0
            int j = GetNextIndex(i);

            // draw pathfindig shape, as a sphere
            Gizmos.DrawSphere(transform.GetChild(i).position, waypointGizmoRadius);

            // draw them in line to next spehere
            Gizmos.DrawLine(GetWaypoint(i), GetWaypoint(j));
        }
    }

    // get the next postion of our index
    int GetNextIndex(int i)
    {
        // last
        if (i + 1 == transform.childCount)
            return 0;

        // else next
        return i + 1;
    }

    // get the current transform position
    Vector3 GetWaypoint(int i)
    {
        return transform.GetChild(i).position;
    }
}
