/*
 * Acts as a stage tile on the selection screen. SetInit stores the stage number; an open stage
 * gets a three-digit name (7 becomes "007"), loads its saved score and star count, and is drawn by
 * ShowBG. Closed tiles show the closed background and ignore clicks. Clicking an open tile plays a
 * sound, saves SeedNum 3 and the stage index, and loads the scene "Stage" plus that name.
 */
using UnityEngine;
[System.Serializable] 
public class OneStageBtn : MonoBehaviour {

	public 	GUITexture[]	Info_StageNum=new GUITexture[2];
	public	GUITexture 		Info_BG;
	public	GUITexture[]		Info_Star=new GUITexture[3];
	public	GUIText		Info_Score;

	public	Texture[] 		m_Texture=new Texture[2];

	public	Texture[]		m_Num=new Texture[10];

	public	bool			m_bClose;
	public	int			m_Stage;
	public	int			m_Score;
	public	int			m_StarNum;
	public	string		m_strNum;
	SelectStage m_SS;
	// Use this for initialization
	void Start () {
		m_bClose=false;
		m_SS=(SelectStage)GameObject.Find("MyCamera").GetComponent(typeof(SelectStage));
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(m_bClose==false){
			if(Input.GetMouseButtonDown(0)){
				if(Info_BG.HitTest(Input.mousePosition)==true){
					int origSeedNum=0;
					m_SS.SoundPlay(0,1);
					
					origSeedNum=PlayerPrefs.GetInt("SeedNum");
					
					PlayerPrefs.SetInt("SeedNum",3);
					PlayerPrefs.SetInt("CurrentStageIndex",m_Stage);
					PlayerPrefs.Save();
					Debug.Log("Select Save: "+m_Stage+",Name:  "+"Stage"+m_strNum);
					Application.LoadLevel("Stage"+m_strNum);
					
	
					
				}
			}
		}
	}
	public void SetInit(int stage, bool bOpen){
		
		m_Stage=stage;
		string strNum=null;
		
		if(bOpen==true){
			if(stage<10)
				strNum="00"+stage;
			else if(stage<100)
				strNum="0"+stage;
			else if(stage<1000)
				strNum=""+stage;
			m_strNum=strNum;
			
			
			// PlayerPrefs.GetInt returns 0 for a missing key, so a stage with no saved record
			// shows score 0 and no stars.
			m_Score=PlayerPrefs.GetInt("Score"+strNum);
			m_StarNum=PlayerPrefs.GetInt("StarNum"+strNum);
			
			ShowBG(bOpen);
		}
		else
			ShowBG(bOpen);
		
		// m_bClose is the only gate on click handling in Update.
		if(bOpen==false)
			m_bClose=true;
		else
			m_bClose=false;
		
		
	}
	
	public void ShowBG(bool bb){

		int i=0;
		int num=0;
		int div=0;
		int digit=0;
		if(bb==true){
			num=m_Stage%100;
			div=10;
			// Only the last two digits are drawn. Stage 7 gives digits 0 and 7, and stage 123
			// gives 2 and 3.
			for(i=0;i<2;i++)
			{
				digit=num/div;
				num-=digit*div;
				div/=10;
				
				Info_StageNum[i].enabled=bb;
				Info_StageNum[i].texture=m_Num[digit];
				
			}
	
			for(i=0;i<3;i++){
				// Stars are shown for indexes below m_StarNum; a value of 2 lights the first two,
				// and 3 or more lights all three.
				if(i<m_StarNum)
					Info_Star[i].enabled=true;
				else
					Info_Star[i].enabled=false;
			}
			
			Info_Score.enabled=true;
			Info_Score.text=""+m_Score;

		}
		else{
			for(i=0;i<2;i++)
				Info_StageNum[i].enabled=bb;
				
			for(i=0;i<3;i++)
				Info_Star[i].enabled=false;
				
			Info_Score.enabled=bb;
		}
		if(bb==true)
			Info_BG.texture=m_Texture[0];
		else
			Info_BG.texture=m_Texture[1];
	}
	
	public void ShowInfo(){
		
	} 
	
	/// <summary>
	/// This redraws the tile as open with the new number but keeps the score, stars and m_strNum
	/// loaded earlier.
	/// </summary>
	public void SetStage(int stage){
		m_Stage=stage;
		ShowBG(true);
		
		
		
	}
	public void CloseStage(){
		ShowBG(false);
	}
	
	
}
