/*
 * When a Ball-tagged collider enters, it swaps the smoke for a coin, hides m_Alter, plays sound 8
 * and starts state 0. Update then restores one m_path entry every 0.3 seconds, taking its material
 * from m_material through m_materialIndex, and stops after 50 entries. OnReStartGame re-shows
 * smoke and m_Alter only.
 */
using UnityEngine;
[System.Serializable] 
public class NoGood : MonoBehaviour {
	
	public	GameObject	m_smoke;
	public	GameObject	m_coin;
	public	GameObject[]	m_path=new GameObject[50];
	public	Material[]	m_material=new Material[10];
	public	Material[]	m_OrigMaterial=new Material[10];
	public	int[]		m_materialIndex=new int[50];
	public	GameObject	m_Alter;
	public	int		m_State;
	public	float		m_Time;
	public int 		m_RecoverIndex;
	GameMain GMain;
// Use this for initialization
	void Start () {
	
		GameObject cameraCenter=null;
		m_State=-1;
		cameraCenter=GameObject.Find("CameraCenter");
		if(cameraCenter!=null)
			GMain=(GameMain)cameraCenter.GetComponentInChildren(typeof(GameMain));
	}
	
	// Update is called once per frame
	void Update () {
		int materialIndex;
		switch(m_State){
		case 0:
			m_Time+=Time.deltaTime;
			if(m_Time>0.3f){
				if(m_path[m_RecoverIndex]!=null){
					materialIndex=m_materialIndex[m_RecoverIndex];
					m_path[m_RecoverIndex].renderer.material=m_material[materialIndex];
				}
				// Subtracting 0.3 keeps leftover time, but only one entry is restored per frame;
				// null path slots are skipped yet still counted toward 50.
				m_Time-=0.3f;
				m_RecoverIndex++;
				if(m_RecoverIndex>=50)
					m_State=-1;
			}
			break;
		}
		
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag=="Ball"){
			m_smoke.SetActive(false);
			m_coin.SetActive(true);
			m_State=0;
			m_Time=0;
			m_RecoverIndex=0;
			GMain.SoundPlay(0,8);
			
			m_Alter.SetActive(false);
		}
	}
	public void OnReStartGame(){
		
		m_smoke.SetActive(true);
		m_Alter.SetActive(true);
		
	}
}
