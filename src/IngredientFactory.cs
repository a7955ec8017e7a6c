/*
 * Instantiates the prop prefab for a given Props value and moves it to a spawn point; Milk and
 * Meatballs have their own prefabs, and every other value gets soup.
 */
using UnityEngine;

public class IngredientFactory : MonoBehaviour
{
    [SerializeField]
    private Prop IngredientMilk;
    [SerializeField]
    private Prop IngredientSoup;
    [SerializeField]
    private Prop IngredientMeatballs;

    public void GenerateIngredients(Props propType,Transform spawnPoint)
    {
        Prop prop;
        if (propType == Props.Milk) { prop = Instantiate(IngredientMilk); }
        else if (propType == Props.Meatballs) { prop = Instantiate(IngredientMeatballs); }
        else { prop = Instantiate(IngredientSoup); }
        
        // Only the position is copied, so the rotation stays as the prefab's.
        prop.transform.position = spawnPoint.position;
        

    }
}
