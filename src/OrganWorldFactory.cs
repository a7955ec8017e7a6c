/*
 * Creates a world copy of an organ: the requested Organs value picks one of seven Organ assets
 * assigned in the inspector. Its WorldPrefab is instantiated, and the copy is then moved to the
 * spawn point's position.
 */
using UnityEngine;

public class OrganWorldFactory : MonoBehaviour
{
    [SerializeField] Organ claws, shotgun, sniper, handmagic, damageboost, healthboost, speedboost;
    

    public void GenerateWorldOrgan(Organs myOrgan, Transform spawnPoint)
    {
        GameObject createdOrgan = null;
        switch (myOrgan)
        {
            case Organs.claws:
                createdOrgan = Instantiate(claws.WorldPrefab);
                break;
            case Organs.shotgunHand:
                createdOrgan = Instantiate(shotgun.WorldPrefab);
                break;
            case Organs.sniperHand:
                createdOrgan = Instantiate(sniper.WorldPrefab);
                break;
            // The mitrailletteHand value is served by the handmagic asset.
            case Organs.mitrailletteHand:
                createdOrgan = Instantiate(handmagic.WorldPrefab);
                break;
            case Organs.damageBoost:
                createdOrgan = Instantiate(damageboost.WorldPrefab);
                break;
            case Organs.healthBoost:
                createdOrgan = Instantiate(healthboost.WorldPrefab);
                break;
            case Organs.speedBoost:
            // Any value not listed, speedBoost included, falls through to the speedboost prefab,
            // so createdOrgan is always assigned before use.
            default:
                createdOrgan = Instantiate(speedboost.WorldPrefab);
                break;
        }

        // Only position is copied; rotation stays as in the prefab and the object has no parent.
        createdOrgan.transform.position = spawnPoint.position;
    }


}
