/*
 * Drives the player ball: it parks the body at a spawn point, keeps a camera pivot, shadow and
 * light following it on every physics step, and reports falls, coin pickups and camera-angle
 * requests to a GameMain found under that pivot. Start sets mass variant 1, records the start
 * point as both the reset position and the spawn position, then calls GoStartPos. The pause,
 * resume and restart calls switch kinematic mode. The bPause flag also stops a fall below y -20
 * from being reported again until a resume or restart clears it.
 */
using UnityEngine;
 
[System.Serializable]
public class GreedSeed : MonoBehaviour
{
	Transform m_Shadow;  
	
	public		int		m_life=3;
	public		float	m_GameTime;
	public Vector3 m_BornPos;  
	public Vector3 m_speed;
	public int m_materialIndex;
	public int m_massIndex;
	public Texture[] m_Texture=new Texture[3];
	public Transform m_GBLight;
	
	public int NumCoin;
	
	Transform m_Camera;
	GameObject m_CameraCenter;
	Vector3 m_StartPos;
	bool bPause;
	GameMain GMain;
        // Use this for initialization
	
	void Start () {
		GameObject StartGameobj=null;
		m_materialIndex=0;
		m_massIndex=1;
		ChangeMaterialForGame(m_massIndex);
		m_Camera=GameObject.Find("MyCamera").transform;
		m_CameraCenter=GameObject.Find("CameraCenter");
		GameObject ShadowObj=GameObject.Find("GSeedShadow");
		if(ShadowObj!=null)m_Shadow=ShadowObj.transform;
		m_speed=new Vector3(0,0,0);
		if(m_Shadow==null)Debug.Log("Can't find Shadow!!");
		StartGameobj=GameObject.Find("StartPoint");
		if(StartGameobj==null)Debug.Log("Can't Find a start point");
		else{
			m_StartPos=StartGameobj.transform.position;
			// GMain is only looked up when both a start point and CameraCenter exist; FixedUpdate,
			// SetCameraAnglur and OnTriggerEnter all call through it.
			if(m_CameraCenter!=null)GMain=(GameMain)m_CameraCenter.GetComponentInChildren(typeof(GameMain));
			m_BornPos=m_StartPos;
			GoStartPos();
		}
	}
	public void GoStartPos(){
		// Velocity is cleared while the body is non-kinematic, then the body is made kinematic so
		// it stays at the spawn point; OnResumeGame is the shown call that turns physics back on.
		rigidbody.isKinematic=false;
		rigidbody.velocity=new Vector3(0,0,0);
		rigidbody.isKinematic=true;
		transform.position=m_BornPos;
		rigidbody.Sleep();
	}
	void FixedUpdate(){
		Vector3 vPos=transform.position;
		Vector3 speed=rigidbody.velocity;
		if(m_CameraCenter!=null)
			m_CameraCenter.transform.position=vPos;
		m_GBLight.LookAt(m_Camera.position);
		if(m_Shadow!=null)
			m_Shadow.position=new Vector3(vPos.x,vPos.y-0.05f,vPos.z);
		// Only velocities with y at least -0.1 are stored, so falling frames do not overwrite
		// m_speed; OnCollisionEnter and Leaf01 read this value.
		if(speed.y>=-0.1f)
			m_speed=speed;
		
		// Below y -20 the drop is reported once, and bPause blocks repeats.
		if(vPos.y<-20 && !bPause){
			GMain.DropDown();
			bPause=true;
		}
			
	}
	public void SetCameraAnglur(float vv){
		GMain.SetAnglar(vv);
	}
	void OnCollisionEnter(Collision other) 
	{
		Vector3 dir;
		switch(m_materialIndex){
		case 0:
			dir=rigidbody.velocity;
			float velocityX=Mathf.Abs(dir.x);
			float velocityZ=Mathf.Abs(dir.z);
			// Case 0 is the one Start selects. It applies a rebound only when both horizontal
			// speeds are under 2.4; for example, a stored speed of (1,0,2) gives a velocity change
			// of (-0.8,0,-1.6).
			if(velocityX<2.4f && velocityZ<2.4f)
				rigidbody.AddForce(-m_speed*0.8f,ForceMode.VelocityChange);
			break;
		case 1:
			dir=Vector3.Normalize(m_speed)*20;
			dir.y=-dir.y;
			rigidbody.AddForce(new Vector3(0, 400, 0),ForceMode.Force);
			break;
		}
		
		
		
	}
	
	/// <summary>
	/// Index 0, 1 or 2 picks the mass and the matching m_Texture entry; any other index leaves
	/// mass, texture and m_massIndex unchanged.
	/// </summary>
	public void ChangeMaterialForGame(int index){
		switch(index){
		case 0:
			rigidbody.mass=0.5f;//halimate
			m_massIndex=index;
			renderer.material.SetTexture("_MainTex",m_Texture[index]);
			break;
		case 1:
			rigidbody.mass=1.0f;//porcelain
			m_massIndex=index;
			renderer.material.SetTexture("_MainTex",m_Texture[index]);		
			break;
		case 2:
			rigidbody.mass=2.0f;//iron
			m_massIndex=index;
			renderer.material.SetTexture("_MainTex",m_Texture[index]);
			break;
		}
	}
	public void OnPauseGame(){
		bPause=true;
		rigidbody.isKinematic=true;
	}
	public void OnResumeGame(){
		bPause=false;
		rigidbody.isKinematic=false;
	}
	public void OnReStartGame(int index){
		bPause=false;
		NumCoin=0;
		// Only restart index 0 moves the spawn back to the start point; other indexes respawn at
		// the current m_BornPos.
		if(index==0)
			m_BornPos=m_StartPos;
		GoStartPos();
		
	}
	public bool IsTheSameStartPos(){
		if(m_BornPos==m_StartPos)
			return true;
		else
			return false;
	}
	void OnTriggerEnter(Collider other) {
			// The count is raised and shown before the coin's own Coin component disables it, so
			// each trigger entry counts once.
			if(other.tag=="Coin"){
				NumCoin++;
				GMain.ShowCoinNum(NumCoin);
				GMain.SoundPlay(0,7);
				Coin ss=null;
				ss=(Coin)other.GetComponent(typeof(Coin));
				ss.Enable(false);
				
			}
	}
}
