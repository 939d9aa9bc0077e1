/*
 * Spins its object every frame around the local axis (AroundX, AroundY, AroundZ) at rotationSpeed
 * degrees per second.
 */
using UnityEngine;

public class car_rotation : MonoBehaviour {
    
    public float AroundX;
    public float AroundY;
    public float AroundZ;
    public float rotationSpeed = 50.0f;
	
	// Update is called once per frame
	void Update () {
     
        this.gameObject.transform.Rotate(new Vector3(AroundX, AroundY,AroundZ), rotationSpeed * Time.deltaTime);
    }
}
