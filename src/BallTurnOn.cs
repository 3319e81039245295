/*
 * Wakes both assigned ball rigidbodies when any collider enters this trigger, whatever its tag.
 */
using UnityEngine;
/// <summary>
/// 激活球，激活球有两个过程，同事激活两个球
/// </summary>
[System.Serializable]
public class BallTurnOn : MonoBehaviour 
{
	
	public Rigidbody ball;
	public Rigidbody ball2;
	public BallTurnOn()
	{
		
	}

	public void OnTriggerEnter(Collider other)
	{
			ball.WakeUp(); 
			ball2.WakeUp();
	}

}
