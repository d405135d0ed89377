using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Death effect that removes itself after 0.8 seconds.
/// </summary>
public class Splat : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Disappear());
    }

    private IEnumerator Disappear()
    {
        yield return new WaitForSeconds(0.8f);
        Destroy(gameObject);
        
    }

}
