/*
 * Keeps an animation and a sensor object for the inspector. Update branches on m_state, and none
 * of its branches acts.
 */
using UnityEngine;

[System.Serializable]
public class Director001 : MonoBehaviour 
{
	public Animation ani;//动画list
	public GameObject sensor;
	private int m_state;
	public Director001 () {}

	public void Start () 
	{
	   
	}

	public void  Update ()
	{
		switch (m_state) 
		{
			    case 0:
			
					break;
				case 1:
				
					break;
				default:
					break;
		}
	}

}
