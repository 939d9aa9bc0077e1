/*
 * Blinks the object's first child by chaining two coroutines that start each other by name: the
 * child is shown after 4 seconds, then hidden 2 seconds later, and the cycle repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enableDisableScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
        StartCoroutine("EnableIt");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    IEnumerator DisableIt()
    {
        yield return new WaitForSeconds(2f);
        // GetChild(0) requires at least one child.
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        StartCoroutine("EnableIt");
    }
    IEnumerator EnableIt()
    {
        yield return new WaitForSeconds(4f);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        StartCoroutine("DisableIt");
    }

}
