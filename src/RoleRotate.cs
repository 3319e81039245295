using UnityEngine;
[System.Serializable] 
public class RoleRotate : MonoBehaviour {

	// Update is called once per frame
	void Update () {	
	
		// Spins around local Y at 100 degrees per second, independent of frame rate.
		transform.Rotate(0,100*Time.deltaTime,0);
		
	}
}
