/*
 * Builds a crate from the prefab at a spawn point's position and rotation and stamps it with the
 * requested type, which Crate.Kill later reads to choose between the ammo and health box.
 */
using UnityEngine;

public class CrateFactory : MonoBehaviour
{
    [SerializeField]
    private GameObject CratePrefab;

    public Crate CreateCrate(Transform spawnPoint,CrateType crateType)
    {
        GameObject crate = Instantiate(CratePrefab);
        crate.transform.position = spawnPoint.position;
        crate.transform.rotation = spawnPoint.rotation;
        crate.GetComponent<Crate>().crateType = crateType;
        return crate.GetComponent<Crate>();
    }
}
