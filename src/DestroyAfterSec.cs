/*
 * Destroys its own GameObject sec seconds after Start.
 */
using System.Collections;
using UnityEngine;

public class DestroyAfterSec : MonoBehaviour
{
    [SerializeField]
    private float sec;

    private void Start()
    {
        // sec is read only here, so SetTime changes the delay only when it is called before Start.
        StartCoroutine(destroyAft(sec));
    }

    public void SetTime(float seconds) 
    {
        sec = seconds;
    
    }

    IEnumerator destroyAft(float seconds) 
    {
        yield return new WaitForSeconds(seconds);

        Destroy(gameObject);
        


    }
}
