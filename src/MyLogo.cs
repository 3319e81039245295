using UnityEngine;
/// <summary>
/// Splash screen that scrolls the progress texture and loads the main menu after 6 seconds.
/// </summary>
[System.Serializable] 

public class MyLogo : MonoBehaviour {
	
	float m_time;
	public	GameObject progress;
	public	float v;
	// Use this for initialization

	void Start () {
		m_time=0;
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		v=0;
	}
	
	// Update is called once per frame
	void Update () {
		
		float dt=Time.deltaTime;
	 
		m_time+=dt;
		v+=dt;
		// The offset grows without bound. Texture wrapping makes it loop visually.
		progress.renderer.material.SetTextureOffset("_MainTex",new Vector3(v,0));
		if(m_time>6.0f){
			Application.LoadLevel("MainMenu");
		}
		
	}
}
