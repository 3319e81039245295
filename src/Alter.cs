using UnityEngine;

/// <summary>
/// 场景拾取物
/// </summary>
[System.Serializable]
public class Alter : MonoBehaviour 
{
	public Alter()
	{
		
	}
	
	public void Start () {

	}

	/// <summary>
	/// 帧更新
	/// </summary>
	public void Update () 
	{
		// Spins about the local Y axis at 200 degrees per second, independent of frame rate.
		transform.Rotate (0, 200 * Time.deltaTime, 0);	
	}
}
