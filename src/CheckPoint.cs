/*
 * Runs a level checkpoint. The first Player to enter the trigger tints the particle systems under
 * m_light, plays sound 0 through the GameMain component on MyCamera and moves the player's respawn
 * point here. A restart message restores the original tint and arms the check again.
 */
using UnityEngine;
/// <summary>
/// 关卡里面的检查点
/// </summary>
[System.Serializable]
public class CheckPoint : MonoBehaviour 
{
	public GameObject m_light;
	private float m_currentScale;
	private float m_scale;
	private float m_CurrentScale;
	private GameObject m_player;
	private bool m_hasCheck;

	private GameMain GM;
	public CheckPoint()
	{
		
	}
	public void Start () 
	{
	     m_CurrentScale = 0.7f;
         m_scale = 0.3f;
		 m_hasCheck = false;
		GM  = (GameMain)GameObject.Find ("MyCamera").GetComponent("GameMain");
	}


	
	public void Update () 
	{
		float dt = Time.deltaTime;
		// The value swings back and forth: from 0.7 it grows at 0.3 per second until it passes
		// 1.1, then falls at 0.4 per second until it drops below 0.4, then rises at 0.4 again.
		m_CurrentScale += m_scale * dt;
	    if(m_CurrentScale > 1.1f)m_scale = -0.4f;
		if(m_CurrentScale <0.4f) m_scale = 0.4f;


	}
	



	public void OnTriggerEnter(Collider other) 
	{
		if(!m_hasCheck && other.tag == "Player")
		{

			Color cc = new Color (1, 0.453f, 0.453f, 1);
			SetColor (cc);
			GM.SoundPlay (0, 0);
			m_player = other.gameObject;
		    GreedSeed _seed =(GreedSeed) m_player.GetComponent("GreedSeed");
			if (_seed != null) 
			{
				Vector3 pos = transform.position;
				// The respawn point sits 0.2 above the checkpoint. m_hasCheck is set only here, so
				// a Player without GreedSeed can trigger the checkpoint again.
				pos.y+=0.2f;
				m_hasCheck = true;
				_seed.m_BornPos = pos;
			}
		}
	}



	public void OnReStartGame (int index)
	{
		Color cc = new Color (1, 0.844f, 0.453f, 1);
		SetColor (cc);
		m_hasCheck = false;

	}

	public void SetColor(Color cc)
	{
		Component[] components = null;

		// Every ParticleSystem under m_light gets the same start color. Particles already emitted
		// keep their old color.
		components = m_light.GetComponentsInChildren (typeof(ParticleSystem));
		foreach (Component item in components) 
		{
			item.gameObject.particleSystem.startColor = cc;
		}
	}
	
}
