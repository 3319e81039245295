using UnityEngine;

[System.Serializable]
public class Logo : MonoBehaviour {
	
	float m_time;
	// Use this for initialization

	void Start () {
		m_time=0;
	}
	
	// Update is called once per frame
	void Update () {
	 
		m_time+=Time.deltaTime;
		// After 12 seconds of frame time the splash moves to the main menu.
		if(m_time>12.0f){
			Application.LoadLevel("MainMenu");
		}
		
	}
}
