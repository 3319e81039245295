/*
 * Rocks the object about its local z axis between -45 and +45 degrees at 30 degrees per second. A
 * step that passes a limit is clipped: at 44 with a step of 2, only 1 is applied and the direction
 * flips.
 */
using UnityEngine;

[System.Serializable]
public class Path030 : MonoBehaviour {
	
	public float m_CurrentSpeed;
	float speed;
	float totalValue;
	// Use this for initialization
	public Path030()
	{
		speed=30;
		m_CurrentSpeed=30;
	}

	void Start () {
	
	}
	
	void FixedUpdate () {
		float value;
		float org;
		
		value=Time.deltaTime*m_CurrentSpeed;
		org=	totalValue;
		totalValue+=value;
		
		if(totalValue>45){
			value=45-org;
			totalValue=45;
			m_CurrentSpeed=-speed;
		}
		else if(totalValue<-45){
			value=-45-org;
			totalValue=-45;
			m_CurrentSpeed=speed;
		}
			
		transform.Rotate(0,0,value,Space.Self);
	}
}
