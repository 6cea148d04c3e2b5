/*
 * Orbits the object around center's position about the world z axis at rotationSpeed degrees per
 * second; 16.6 takes about 21.7 s per orbit.
 */
using UnityEngine;

public class satellite : MonoBehaviour {

    private GameObject cube;
    public Transform center;
    public Vector3 desiredPosition;
    public float radius;
    private Vector3 axis = Vector3.forward;
    public float rotationSpeed = 16.6f;
    
	// Use this for initialization
	void Start () {
        
	}
	void Update()
    {
		
		transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);
	}
	
}
