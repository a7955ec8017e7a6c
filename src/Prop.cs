/*
 * Component pairing a Props value with a GameObject reference, both public fields.
 */
using UnityEngine;
using UnityEngine.AI;

public class Prop : MonoBehaviour
{
    public Props PropName;
    public GameObject myGameObject;
}
