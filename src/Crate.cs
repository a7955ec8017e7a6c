/*
 * A breakable crate. TakeHit lowers a hit counter and plays a shake and a sound, and Update calls
 * Kill once the counter reaches zero. Kill swaps in the broken model, turns off the collider,
 * reveals an ammo or health box according to crateType, and scatters the falling parts before
 * hiding them. The disabled flag, set from outside, shows or hides Parent every frame.
 */
using System.Collections;
using UnityEngine;

public class Crate : MonoBehaviour
{
    public int CurrentHitCount;

    public GameObject CrateBox;

    public GameObject Parent;

    public GameObject CrateBoxDestroyed;

    public GameObject[] AllFallingParts;

    public bool destroyOnce;

    public bool disabled;

    public GameObject HealthBox;

    public GameObject AmmoBox;

    public int maxHit = 2;

    public CrateType crateType; 

    public Animator myAnimatorCrate;

    public AudioSource _audioSource;
    public AudioClip _audioClip;
    public AudioClip _audioClipDead;


    private void Start()
    {
        // With maxHit 2, two TakeHit(1) calls bring the count to 0, and the next Update breaks the
        // crate.
        CurrentHitCount = maxHit;
        CrateBox.SetActive(true);
        CrateBoxDestroyed.SetActive(false);
        AmmoBox.SetActive(false);
        HealthBox.SetActive(false);
    }

    private void Update()
    {
        if (disabled) { Parent.SetActive(false); } else { Parent.SetActive(true); }

        // Update keeps calling Kill after the count is spent; destroyOnce makes only the first
        // call act.
        if (CurrentHitCount <= 0) { Kill(); }
    }

    public void TakeHit(int hit)
    {

       
        CurrentHitCount -= hit;

        myAnimatorCrate.Play("CrateMove");

        // Each hit plays at a random pitch between 0.7 and 1.3.
        _audioSource.pitch = UnityEngine.Random.Range(0.7f, 1.3f);
        _audioSource.PlayOneShot(_audioClip);


    }

    private void Kill()
    {
        if (!destroyOnce)
        {
            destroyOnce = true;

            CrateBox.SetActive(false);
            CrateBoxDestroyed.SetActive(true);
            // With the collider off, the broken crate no longer collides.
            GetComponent<BoxCollider>().enabled = false;

            // Crate types other than Ammo and Health reveal neither box.
            if (crateType == CrateType.Ammo) { AmmoBox.SetActive(true); }
            else if (crateType == CrateType.Health) { HealthBox.SetActive(true); }

            _audioSource.PlayOneShot(_audioClipDead);

            GameObject.Find("Player").GetComponent<Animator>().Play("PlayerSpeedBoost");


            StartCoroutine(waitForDestroy());

        }
    }


    IEnumerator waitForDestroy()
    {
        for (int i = 0; i < AllFallingParts.Length; i ++)
        {
            // The integer Random.Range excludes its maximum, so x and y fall in -5..4; for
            // example, (2,-3,1) times 200 gives a push of (400,-600,200) plus transform.forward.
            Vector3 forceDirection = new Vector3(UnityEngine.Random.Range(-5,5), UnityEngine.Random.Range(-5, 5), 1);
            AllFallingParts[i].GetComponent<Rigidbody>().AddForce(transform.forward + forceDirection * 200);
        }
        yield return new WaitForSeconds(1);

        // The two waits add up, so the parts are hidden six seconds after the push.
        yield return new WaitForSeconds(5);

        for (int i = 0; i < AllFallingParts.Length; i++)
        {
            AllFallingParts[i].SetActive(false);

        }


    }

}
