/*
 * Makes a leaf act as a bouncer: any collision plays its animation if it is idle and pushes the
 * GreenBean object upward with a force of 500. Start finds that object by name and takes its
 * GreedSeed.
 */
using UnityEngine;
 
[System.Serializable]
public class Leaf01 : MonoBehaviour
{
	public Animation ani;
	public GameObject m_Player;
	public GreedSeed m_GSeed;
	// Use this for initialization
	void Start () {
		m_Player=GameObject.Find("GreenBean");
		
		m_GSeed=(GreedSeed)m_Player.GetComponent("GreedSeed");
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnCollisionEnter(Collision other) 
	{
		if(!ani.isPlaying)
	 		ani.Play();
		Vector3 vSpeed=Vector3.Normalize(m_GSeed.m_speed)*20;
		vSpeed.y=-vSpeed.y;
		
		m_Player.rigidbody.AddForce(new Vector3(0, 500, 0),ForceMode.Force);
		
  	}
}
