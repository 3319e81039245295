/*
 * Turns this object every frame to face the object named MyCamera, which Start looks up once.
 */
using System;
using UnityEngine;

[Serializable]
public class GrayLight : MonoBehaviour
{
	private Transform m_CameraPos;

	public virtual void Start()
	{
		m_CameraPos = GameObject.Find("MyCamera").transform;
	}

	public virtual void Update()
	{
		transform.LookAt(m_CameraPos);
	}

	public virtual void Main()
	{
	}
}
