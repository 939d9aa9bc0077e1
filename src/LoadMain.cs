/*
 * Waits five seconds after the scene starts, then loads the scene named "MyMenu" by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadMain : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine("Load");
    }

    IEnumerator Load()
    {
        yield return new WaitForSeconds(5);
        Application.LoadLevel("MyMenu");
    }
}
