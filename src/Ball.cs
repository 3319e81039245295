/*
 * Puts the ball's rigidbody to sleep at load and remembers its start position, so a restart puts
 * it back asleep there.
 */
using UnityEngine;

/// <summary>
	/// 球可以有两个状态，一个是Sleep一个是WakeUp
	/// 
	/// </summary>
[System.Serializable]
public class Ball : MonoBehaviour 
{
	
	private Vector3 pos;
	public Ball()
	{
		
	}
	/// <summary>
	/// 加载游戏时初始化
	/// 
	/// </summary>
	public void Awake () 
	{
		rigidbody.Sleep();
		pos = transform.position;
	}

	public void OnReStartGame (int index)
	{
			rigidbody.Sleep();
			transform.position = pos;
	}
	
}
