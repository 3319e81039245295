/*
 * Turns this object every frame so it faces the assigned camera's position.
 */
using UnityEngine;
/// <summary>
/// 使光照始终朝向摄像机
/// </summary>
[System.Serializable]
public class GBLight : MonoBehaviour {

	public Transform m_Camera;


	public GBLight()
	{
		
	}

	public void Start () {

	}
	
	public void Update () {
		transform.LookAt(m_Camera.position);
	}
}
