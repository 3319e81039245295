/*
 * Drives the stage result screen. Start resizes every UI page from an 800x480 layout. InitData
 * then reads the last run from PlayerPrefs, saves any new best score, unlocks the next stage and
 * picks Success or Lost. Update counts the shown score up, then waits for clicks on three buttons:
 * back to selection, replay, or next stage.
 */
using UnityEngine;

[System.Serializable]
public class ComputeScore : MonoBehaviour 
{
	
	public GUITexture Result01;

	public GUITexture Result02;
	
	public GUITexture[] HightScore = new GUITexture[6];
	
	public GUITexture[] CurrentScore = new GUITexture[6];
	
	public GUITexture[] Star = new GUITexture[3];
	
	public GUITexture[] Btn = new GUITexture[3];
	
	public Texture[] Num = new Texture[10];

	public GameObject[] m_Page = new GameObject[1];
	private float m_ScreenWidth;
	private	float m_ScreenHeight;
	private int m_CurrentHighScore;

	private int m_CurrentStage;
	
	private int m_CurrentScore;
	
	private int m_SeedNum;
	
	private int m_MaxStage;

	private	int m_StarNum;

	private int m_CurrentStarNum;

	private int score;
	
	private int m_State;
	
	private bool m_bSuccess;

	public int m_CurrentMaxStage;
	
	public void Start () 
	{
		 
		// Screen.currentResolution is the display mode, not the game window size.
		m_ScreenWidth = Screen.currentResolution.width;
		m_ScreenHeight = Screen.currentResolution.height ;
		// Pages are resized before page 0 is shown. AdjustAllUI leaves every page inactive, so
		// showing page 0 must come after it.
		AdjustAllUI ();
		m_Page [0].SetActive (true);
		//每一次最高纪录和分数都可以从Data里面获取
		m_CurrentHighScore = 2050;
		m_CurrentScore = 8740;
		//数据初始化
		InitData ();
	}
	
	public void InitData () 
	{
		int mm = 0;

		string index = null;
		//获取过关最大数
		m_MaxStage=PlayerPrefs.GetInt ("MaxStage");
		
		//获取当前要闯的关数
		m_CurrentStage = PlayerPrefs.GetInt ("CurrentStageIndex");
		//获取当前最高记录的关数
		m_CurrentMaxStage = PlayerPrefs.GetInt ("CurrentMaxStageIndex");
		  
		
		m_CurrentScore = PlayerPrefs.GetInt ("CurrentScore");
		m_CurrentStarNum= PlayerPrefs.GetInt ("CurrentStarNum");
		m_SeedNum=PlayerPrefs.GetInt ("SeedNum");
	    //求出最高纪录
		if      (m_CurrentStage <   10)   index = "00" + m_CurrentStage; 
		else if (m_CurrentStage <  100)   index = "0"  + m_CurrentStage; 
		else if (m_CurrentStage < 1000)   index = ""   + m_CurrentStage; 

		// index is the stage number padded to three digits, so stage 7 gives "007" and this reads
		// key Score007.
		m_CurrentHighScore  = PlayerPrefs.GetInt ("Score" + index);
		m_StarNum= PlayerPrefs.GetInt ("StarNum"+index);

		// A score of zero or less counts as a failed stage.
		if (m_CurrentScore <= 0) 
		{
			m_bSuccess=false;
		    audio.Stop ();
			Lost ();
		}
		else 
		{  
			m_bSuccess=true;
			audio.Play (); 
			//判断是不是纪录，是就保存
			if(m_CurrentScore > m_CurrentHighScore ) 
			{
				// The best score and its star count are saved together, and only when the old best
				// is beaten.
				PlayerPrefs.SetInt("Score" + index,m_CurrentScore);
				PlayerPrefs.SetInt("StarNum" + index,m_CurrentStarNum);
				m_CurrentHighScore=m_CurrentScore;
			}
		Debug.Log("Score"+index+" :"+m_CurrentScore);
			//如果没有通关，就把获取过关最大数+1，判断下一关解锁状态
			Success ();
			// Stages unlock only below the last stage, and CurrentMaxStageIndex only grows.
			// Clearing stage 3 when the highest unlocked stage is 3 raises it to 4.
			if(m_CurrentStage < m_MaxStage)
			{
				mm = m_CurrentStage + 1;
				if(mm > m_CurrentMaxStage)
				{
					m_CurrentMaxStage=mm;
					
					PlayerPrefs.SetInt ("CurrentMaxStageIndex",m_CurrentMaxStage);
					if	    (mm <   10)   index =  "00" +  mm; 
					else if (mm <  100)   index =  "0"  +  mm; 
					else if (mm < 1000)   index =  ""   +  mm; 
			
					PlayerPrefs.GetInt ("Score" + index,0);
					PlayerPrefs.GetInt ("StarNum"+index,0);
				}
				PlayerPrefs.SetInt ("CurrentStageIndex",m_CurrentStage);
			}
			PlayerPrefs.Save();
		}
	}
	
	public void Update () 
	{
		// State 0 counts the score up, state 1 shows stars once, and state 5 handles the menu.
		// Success and Lost both reset the state to 0. Counting adds 1037 per frame and then
		// clamps: for 8740 the ninth frame gives 9333, which is clamped to 8740.
		switch (m_State) 
		{
		case 0:
			score += 1037;
			if(score > m_CurrentScore)
			{
				score = m_CurrentScore;
				if(m_bSuccess)
				{
					m_State = 1;
					m_StarNum = 1;
				}
				else
				{
					m_State = 5;
					m_StarNum = 0;
				}
			}
			ShowScore(score,CurrentScore);
			break;
		case 1:
			ShowStar();
			m_State = 5;
			break;
		case 5:
			OperateMenu();
			break;
		}
	}
	
	public void ShowStar () {

	}
	
	public void OperateMenu () 
	{
		
		Vector3 mousePos = new Vector3 ();
		string index = null;
		if (Input.GetMouseButtonDown (0)) 
		{
			mousePos =Input.mousePosition;
			
			//回选关界面
			if (Btn [0].HitTest (mousePos)) 
			{	
				   Application.LoadLevel("SelectionList");
			}
			//重玩
			else if(Btn[1].HitTest(mousePos)) 
			{		
				if (m_CurrentStage < 10) 
					index = "00" + m_CurrentStage;   
				else if (m_CurrentStage < 100) 
					index = "0" + m_CurrentStage;  
				else if (m_CurrentStage < 1000) 
					index = ""  + m_CurrentStage;   
				Application.LoadLevel("Stage" + index);
			}
			//进入下一关
			else if(Btn[2].HitTest(mousePos)) 
			{
			    if(m_bSuccess)
				{   
					// The next stage is clamped to MaxStage and saved before loading, so the
					// following result screen reads the new stage.
					m_CurrentStage ++;
					if(m_CurrentStage > m_MaxStage)
						m_CurrentStage = m_MaxStage;
					PlayerPrefs.SetInt ("CurrentStageIndex",m_CurrentStage);
					PlayerPrefs.Save();

					if (m_CurrentStage < 10) 
						index = "00" + m_CurrentStage;   
					else if (m_CurrentStage < 100) 
						index = "0" + m_CurrentStage;  
					else if (m_CurrentStage < 1000) 
						index = ""  + m_CurrentStage;  
					
					Application.LoadLevel("Stage" + index);
				}
			}
			
		}
	}
	
	
	public void PlayTheStage (int stage) 
	{
		string index = null;
		// The scene name is "Stage" plus the three-digit stage number, e.g. 7 gives Stage007.
		if (stage < 10) 
			index = "Stage00" + stage;   
		else if (stage < 100) 
			index = "Stage0" + stage;  
		else if (stage < 1000) 
			index = "Stage" + stage;  

		Application.LoadLevel (index);
	}
	
	
	public void ShowScore (int score, GUITexture[] m_GUI) 
	{
		int	i = 0;
		int digit=0;
		int div=0;

		div = 100000;
		int n=score;
		
		for (i=0;i<6;i++) 
		{
			// Splits the score into six digits from the hundred-thousands down, so 8740 shows
			// 0,0,8,7,4,0. Num must hold the digit textures in order 0 to 9.
			digit=n/div;
			n=n-digit*div;
			div=div/10; 
			m_GUI[i].texture= Num[digit];
		}
	}
	
	public void Success () 
	{
		int i=0;

		Result01.enabled= false;
		Result02.enabled= true;
		m_State = 0;
		score = 0;
		Btn [1].active = true;
		// The next-stage button is offered only when a later stage exists.
		if (m_CurrentStage < m_MaxStage)
			Btn [2].active = true;
		else
			Btn [2].active = false;
		
		m_bSuccess = true;
		 
		for (i=0;i<3;i++) 
		{
			// One star shows per earned star, up to three.
			if(i < m_CurrentStarNum)Star[i].enabled = true;
			else Star[i].enabled = false;		
		}
		ShowScore (m_CurrentHighScore, HightScore);
	}
	
	public void Lost () 
	{
		int i=0;
		Result01.enabled= true;
		Result02.enabled= false;
		m_State = 0;
		score = 0;
		m_CurrentScore = 0;
		m_bSuccess = false;
		Btn [1].active = false;
		Btn [2].active = false;
		for (i=0;i<3;i++) Star[i].enabled = false;
		ShowScore (m_CurrentHighScore, HightScore);
	}
	
	public void AdjustAllUI () 
	{
		int i = 0;
		int page = 0;

		page = m_Page.Length;
		for (i = 0; i < page; i++) 
		{
			if (m_Page [i] != null) 
			{		
				// Each page is activated before resizing because GetComponentsInChildren without
				// arguments skips inactive children. The page is hidden again afterwards.
				m_Page [i].SetActive (true);
				PageAdujustSize (m_Page [i]);	
				m_Page [i].SetActive (false);	
			}
		}
	}
	
	public void PageAdujustSize (GameObject mPage) 
	{
		Component[] components = mPage.GetComponentsInChildren(typeof(GUITexture));
		int length = 0;
		int i2=0;

		GUITexture item = null;
		Vector3 pos =new Vector3 ();

		length = components.Length;
Debug.Log (length + "  0");

		for (i2=0;i2<length;i2++) 
		{
			item =components[i2].guiTexture; 
			pos=item.transform.position;
			UI_Adjust(item ,(int)item.pixelInset.width,(int)item.pixelInset.height,pos.x,pos.y,pos.z);
		}
	}
	
	public void UI_Adjust (GUITexture m_UI, int w, int h, float x, float y, float z) 
	{
		float rateX = 0;
		float rateY = 0;
		Vector3 pos = new Vector3 ();
					
		// Sizes are fractions of an 800x480 design scaled to the screen. A 400-wide image on a
		// 1600-wide screen gets rateX 0.5 and becomes 800 pixels wide.
		rateX = w / 800f;
		rateY = h / 480f;

		Rect inset = m_UI.pixelInset;
        inset.width = m_ScreenWidth * rateX;
		inset.height=  m_ScreenHeight * rateY;
		m_UI.pixelInset = inset;
		
		// An element left at (0,0) is centred: with rateX 0.5 its x becomes (1 - 0.5) / 2 = 0.25.
		// Any other position is kept.
		if (x == 0 && y == 0) 
		{
			pos.x = (1 - rateX) / 2;
			pos.y = (1 - rateY) / 2;
			pos.z = z;
			m_UI.transform.position = pos;
		}
		else
		{
			pos.x = x;
			pos.y = y;
			pos.z = z;
			m_UI.transform.position = pos;
		}
	}
}
