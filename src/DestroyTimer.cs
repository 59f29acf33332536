/*
 * Destroys its GameObject timeToDestroy seconds after Start, using a coroutine that waits once.
 */
using UnityEngine;
using System.Collections;

public class DestroyTimer : MonoBehaviour
{
    public float timeToDestroy = 2.0f;

    void Start(){
        StartCoroutine (destroyToTime ());
    }

    void Update () {
	
	}

    IEnumerator destroyToTime(){
        yield return new WaitForSeconds (timeToDestroy);
        Destroy (gameObject);
    }
}
