/*
 * Runs the main menu. Start scales every page's GUITextures to the current resolution and shows
 * page 0. Update handles clicks on the play and exit buttons and ray-picks the bean. FixedUpdate
 * pushes the bean around by device tilt.
 */
using UnityEngine;
[System.Serializable] 
public class MainMenu : MonoBehaviour
{
	
	public	GameObject	m_GBean;
	public	GameObject[]	m_Page=new GameObject[20];

	public	int			m_ScreenWidth;
	public	int			m_ScreenHeight;
	
	
	public	GUITexture		m_PlayBtn	;
	public	GUITexture		m_ExitBtn	;
	
	
	RaycastHit[] hits;
	RaycastHit hit;
	
	void Start () 
	{
		// Keeps the screen from dimming while on the menu.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		m_ScreenWidth=Screen.currentResolution.width;
		m_ScreenHeight=Screen.currentResolution.height;

		// AdjustAllUI leaves every page inactive, so page 0 has to be activated after it.
		AdjustAllUI();
		m_Page[0].SetActive(true);
	}
	void Update () 
	{
		Vector3 touchPos = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) 
		{
			
			if(m_PlayBtn.HitTest(touchPos)==true){
				audio.Stop();
				Application.LoadLevel("SelectionList");
			}
			else if(m_ExitBtn.HitTest(touchPos)==true){
				Application.Quit();
			}
			Ray mouseRay=Camera.main.ScreenPointToRay(Input.mousePosition);
			// The ray runs 20 units from the camera along the mouse direction; hitting GreenBean
			// snaps it back to a fixed menu position.
			hits = Physics.RaycastAll(Camera.mainCamera.transform.position, mouseRay.direction,20);
			if(hits.Length>0)
			{
				for (int i = 0; i < hits.Length; i++) 
				{
					hit=hits[i];
					if(hit.collider.name=="GreenBean")
						m_GBean.transform.position=new Vector3(-0.6768128f, 0.7469702f, 0);
				}
			}
		}
	}
	void FixedUpdate(){

		Vector3 dir=new Vector3(0,0,0);
			dir.x=Input.acceleration.x;
			// Accelerometer y and z are swapped so that tilt pushes along world z; the force is
			// scaled by 1000 times the frame time.
			dir.y=Input.acceleration.z;
			dir.z=Input.acceleration.y;
			m_GBean.rigidbody.AddForce(dir*1000*Time.deltaTime,ForceMode.Force);
	}
		
	public void AdjustAllUI(){
		for(int i=0;i<20;i++){
			if(m_Page[i]!=null){
				// Each page is briefly activated because GetComponentsInChildren without
				// includeInactive skips inactive objects.
				m_Page[i].SetActive(true);
				PageAdujustSize(m_Page[i]);
				m_Page[i].SetActive(false);
			
			}
		}
	}

	
	public void PageAdujustSize(GameObject mPage){
		
		GUITexture	gui_UI;
		Component[] list=mPage.GetComponentsInChildren(typeof(GUITexture));
		int nTotalGUITextureNum;
		int i;


		nTotalGUITextureNum=list.Length;
			Debug.Log( nTotalGUITextureNum + "  0");
		
		for(i=0;i<nTotalGUITextureNum;i++)
		{	
			gui_UI		= list[i].guiTexture;	
			Vector3 vPos=gui_UI.transform.position;
			UI_Adjust(gui_UI,(int)gui_UI.pixelInset.width,(int)gui_UI.pixelInset.height,vPos.x,vPos.y, vPos.z);
		}
	
	}
	
	public void UI_Adjust(GUITexture m_UI, int w, int h, float x,float y, float z){
		float ratW;
		float ratH;
		Vector3 pos;
		
		// Inset sizes are treated as laid out for an 800x480 screen; a width of 200 gives ratW
		// 0.25, which becomes 400 pixels on a 1600-wide screen.
		ratW=w/800.0f;
		ratH=h/480.0f;
		
		Rect inset=m_UI.pixelInset;
		inset.width=m_ScreenWidth*ratW;
		m_UI.pixelInset=inset;
		inset=m_UI.pixelInset;
		inset.height=m_ScreenHeight*ratH;
		m_UI.pixelInset=inset;

		// A position of (0,0) means "centre it": with ratW 0.25, x becomes (1-0.25)/2 = 0.375 in
		// viewport units.
		if(x==0 && y==0){
			pos.x=(1-ratW)/2.0f;
			pos.y=(1-ratH)/2.0f;
			pos.z=z;
			m_UI.transform.position=pos;
		}
		else{
			pos.x=x;
			pos.y=y;
			pos.z=z;
			m_UI.transform.position=pos;
		}
		
	}
}
