/*
 * Marks a spawn location with the Props ingredient it should hold.
 */
using UnityEngine;

public class IngredientSpawner : MonoBehaviour
{
    public Props myProp;
}
