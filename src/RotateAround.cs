using UnityEngine;
[System.Serializable] 
public class RotateAround : MonoBehaviour {

	public	Transform obj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits obj around world up at 30 degrees per second. obj must be assigned.
		transform.RotateAround(obj.position,new Vector3(0,1,0),30 * Time.deltaTime);
		
	}
}
