/*
 * Pulls this object toward a Player staying in its trigger unless it is paused or disabled, and
 * puts it back at its start position on restart.
 */
using UnityEngine;
/// <summary>
/// 金币感应器吸引金币
/// </summary>
[System.Serializable]
public class CoinSensor : MonoBehaviour 
{
	
	private bool bPause ;
	private Vector3 pos;
	public CoinSensor()
	{
		
	}

	public void Start()
	{

		bPause = false;
		pos = transform.position;
	}
	
	public void Update()
	{
	 
	}
	public void OnTriggerStay(Collider other)
	{
	 if(bPause)return;
	 if (other.tag == "Player") 
		{
			Vector3 pos = new Vector3();
			float dt = Time.deltaTime;	
			pos = transform.position;
		   // Lerp with t = deltaTime covers that fraction of the remaining gap each frame, about
		   // 1/60 at 60 fps. This local pos hides the field, so the saved start position is
		   // untouched.
		   pos = Vector3.Lerp(pos, other.transform.position, dt);
		   transform.position = pos;
		}
	}
	public void OnPauseGame () {
		bPause = true;
	}
	
	public void OnResumeGame () {
		bPause = false;
	}
	public void OnReStartGame (int index) {
		bPause = false;
		transform.position = pos;
		collider.enabled = true;

	}
	public void Enable(bool vv)
	{
		bPause = !vv;
		collider.enabled = vv;
	}
}
