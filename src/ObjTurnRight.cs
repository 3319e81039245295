/*
 * When a Player-tagged collider enters, Angular (default 270) is passed to its GreedSeed, which
 * forwards it to GameMain.SetAnglar.
 */
using UnityEngine;
[System.Serializable]
public class ObjTurnRight : MonoBehaviour {
	public float Angular;
	// Use this for initialization
	public ObjTurnRight()
	{
		Angular = 270;
	}
	void Start () {
	
	}
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player")
		{
			GreedSeed seed = (GreedSeed)other.gameObject.GetComponent("GreedSeed");
			Debug.Log(seed);
			seed.SetCameraAnglur(Angular);
		}
	}
	
}
