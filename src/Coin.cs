/*
 * Spins a coin at 140 degrees per second on its x and y axes unless the game is paused. Enable
 * switches the coin, its sensor, glow, renderer and collider together, and a restart turns them
 * all back on.
 */
using UnityEngine;

[System.Serializable]
public class Coin : MonoBehaviour 
{
	
	public CoinSensor Sensor;
	private bool bPause;
	public GameObject m_GrayLight;


	public Coin()
	{
		
	}

	public void Start()
	{
	
	}
	
	public void Update()
	{
		if (bPause) return;
		float ang = Time.deltaTime * 140;
		transform.Rotate(ang, ang, 0);
	
	}

	public void Enable(bool vv)
	{

		Sensor.Enable (vv);
		m_GrayLight.active = vv;
		renderer.enabled = vv;
		collider.enabled = vv;
		this.enabled = vv;
	}


	public void OnPauseGame () {
		bPause = true;
	}
	
	public void OnResumeGame () {
		bPause = false;
	}
	public void OnReStartGame (int index) {
		bPause = false;
		Sensor.Enable(true);
		renderer.enabled = true;
		collider.enabled = true;
		this.enabled = true;
		m_GrayLight.active = true;
	}
	
}
