using UnityEngine;

public class CrateFactory : MonoBehaviour
{
    [SerializeField]
    private GameObject CratePrefab;

    /// <summary>
    /// Copies position and rotation, and sets the type before the new crate's Start runs.
    /// </summary>
    public Crate CreateCrate(Transform position,CrateType crateTyp)
    {
        GameObject crate = Instantiate(CratePrefab);
        crate.transform.position = position.position;
        crate.transform.rotation = position.rotation;
        crate.GetComponent<Crate>().crateType = crateTyp;
        return crate.GetComponent<Crate>();
    }
}
