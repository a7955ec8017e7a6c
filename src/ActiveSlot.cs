/*
 * Holds two object references, Anchor and MyOrgan, and has no behaviour of its own.
 */
using UnityEngine;

public class ActiveSlot : MonoBehaviour
{
    public GameObject Anchor;

    public GameObject MyOrgan;
}
