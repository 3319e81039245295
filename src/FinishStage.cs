/*
 * Holds the Object_burgeon animation still and slows its Take 001 clip to 0.08 speed. When a
 * Player enters, it plays that clip and calls PlaySuccessAnimation on GameMain under CameraCenter.
 */
using UnityEngine;

[System.Serializable]
public class FinishStage : MonoBehaviour 
{
	private GameObject obj;
	private GameMain GMain;
	public FinishStage()
	{
		
	}
	public void Start () 
	{
		obj = GameObject.Find ("Object_burgeon");
		obj.animation.Stop();
		obj.animation["Take 001"].normalizedSpeed = 0.08f;
		GMain = (GameMain)GameObject.Find ("CameraCenter").GetComponentInChildren(typeof(GameMain));

	}

	public void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player")
		{
			obj.animation.Play();

			GMain.PlaySuccessAnimation();
		}
	}
}
