/*
 * Carries a platform between oFrom and oTo on a timed loop, holding the player ball on it while
 * the ball is inside its trigger. When NumCoin is above 0, the platform starts locked in state -1
 * with dark lights and material 1, and each coin step lights one magic light. Once NumCoin steps
 * are done, the lights turn green and material 0 is set. States 0 to 5 wait ten seconds, turn
 * three lights red a second apart, spin about 90 degrees over five seconds, then slide to oTo.
 * States 6 to 11 mirror this back and loop to 0, and pausing skips Update.
 */
using UnityEngine;
[System.Serializable] 
public class MoveLand : MonoBehaviour {
	
	public Transform oFrom;
	public Transform oTo;
	public	int		m_State;
	public	Transform startPos;
	public	float		m_WaitTime;
	
 	GameObject	m_Ball;
	public	bool BallInside;
	public	GameObject m_Land;
	public	GameObject[] objLight=new GameObject[3];
	public	Material[] m_material=new Material[2];
	public	GameObject[] m_MagicLight=new GameObject[2];
	
	float distance;
	float sec;
	Vector3 SpeedVector;
	
	GameMain GMain;
	public	bool bPause;

	public	int NumCoin=2;
	
	int CurrentNumCoin;
	int OldNumCoin;
	bool bPlaySound;
	Quaternion startRot;
	// Use this for initialization
	void Start (){
		GMain=(GameMain)GameObject.Find("MyCamera").GetComponentInChildren(typeof(GameMain));

		transform.position=oFrom.position;
		
		m_Ball=GameObject.Find("GreenBean");
		m_WaitTime=0.0f;
		m_State=-1;
		BallInside=false;
	
		
		distance=Vector3.Distance(oFrom.position,oTo.position);
		Vector3 vDir=oTo.position-oFrom.position;
		transform.position=oFrom.position;
		startRot=transform.rotation;
		OnReStartApplication();
		
		// Travel speed is fixed at 1.5 units per second; a distance of 6 gives sec 4, and
		// SpeedVector covers the whole offset in those 4 seconds.
		sec=distance/1.5f;
		SpeedVector=vDir/sec;
		
	}

	// Update is called once per frame
	void Update () {
		if(bPause==true)
			return;
		Vector3 ball;
		float dt = Time.deltaTime;
		m_WaitTime+=dt;
		
		switch(m_State){
		case -2:
			return;

		case -1:
			if(NumCoin==0)
				return;
			// A step starts when the coin count the ball last entered with differs from the steps
			// done; with 2 coins, steps run at 0 and 1, and the platform unlocks when OldNumCoin
			// reaches 2.
			if(CurrentNumCoin!=OldNumCoin && bPlaySound==false){
				GMain.SoundPlay(0,9);
				m_MagicLight[OldNumCoin].SetActive(true);
				m_WaitTime=0.0f;
				bPlaySound=true;
	
			}
			// Each step lasts three seconds after its sound before OldNumCoin advances.
			if(m_WaitTime>3.0f && bPlaySound==true){
				OldNumCoin++;
				bPlaySound=false;
				if(OldNumCoin>=NumCoin)
				{
					m_State=0;
					m_WaitTime=0;
					for(int i=0;i<3;i++)
					{
						objLight[i].SetActive(true);
						objLight[i].renderer.material.color=new Color(0f,1.0f,0f,1);
					}
					m_Land.renderer.material=m_material[0];
				}
			}
			break;
		case 0://wait
			if(m_WaitTime>10){
				m_State=1;
				m_WaitTime=0;
				if(BallInside==true)
					m_Ball.rigidbody.isKinematic=true;
				audio.Play();
			}
			break;
			
		case 1://Light1
			if(m_WaitTime>1.0f){
				m_State=2;
				// Subtracting 1 instead of zeroing keeps any overshoot, so the three lights turn
				// red about one second apart.
				m_WaitTime-=1;
			}
			objLight[0].renderer.material.color=new Color(1f,0,0,1);
			break;
			
		case 2://light2
			if(m_WaitTime>1.0f){
				m_State=3;
				m_WaitTime-=1;
			}
			objLight[1].renderer.material.color=new Color(1f,0,0,1);
			break;
		
		case 3://light3
			if(m_WaitTime>1.0f){
				m_State=4;
				m_WaitTime=0.0f;
			}
			objLight[2].renderer.material.color=new Color(1f,0,0,1);
			break;
		
		case 4:
			transform.Rotate(0,18*dt,0);
			if(m_WaitTime>5.0f){
				m_State=5;
				m_WaitTime=0.0f;
				if(BallInside==true)
					m_Ball.rigidbody.isKinematic=true;
				
			}
			break;
		case 5:
			// While the ball is inside, it is made kinematic and placed 1.5 units above the
			// platform each frame so it rides along.
			transform.position+=(SpeedVector*dt);
			if(BallInside==true){
				ball=transform.position;
				ball.y+=1.5f;
				m_Ball.transform.position=ball;
			}
			// After sec seconds the platform has reached about oTo; ball physics is turned back on
			// even if the ball is not inside.
			if(m_WaitTime>sec){
				m_State=6;
				m_WaitTime=0;
				m_Ball.rigidbody.isKinematic=false;
				for(int i=0;i<3;i++)
				{
					objLight[i].SetActive(true);
					objLight[i].renderer.material.color=new Color(0f,1.0f,0f,1);
				}
				
			}
			break;
			
		case 6://wait
			if(m_WaitTime>10){
				m_State=7;
				m_WaitTime=0;
				if(BallInside==true)
					m_Ball.rigidbody.isKinematic=true;
				audio.Play();
			}
			break;
			
		case 7://Light1
			if(m_WaitTime>1.0f){
				m_State=8;
				m_WaitTime-=1;
			}
			objLight[0].renderer.material.color=new Color(1f,0,0,1);
			break;
			
		case 8://light2
			if(m_WaitTime>1.0f){
				m_State=9;
				m_WaitTime-=1;
			}
			objLight[1].renderer.material.color=new Color(1f,0,0,1);
			break;
		
		case 9://light3
			if(m_WaitTime>1.0f){
				m_State=10;
				m_WaitTime=0.0f;
			}
			objLight[2].renderer.material.color=new Color(1f,0,0,1);
			break;
		
		case 10:
			transform.Rotate(0,-18*dt,0);
			if(m_WaitTime>5.0f){
				m_State=11;
				m_WaitTime=0.0f;
				if(BallInside==true)
					m_Ball.rigidbody.isKinematic=true;
				
			}
			break;
		case 11:
			transform.position-=(SpeedVector*dt);
			if(BallInside==true){
				ball=transform.position;
				ball.y+=1.5f;
				m_Ball.transform.position=ball;
			}
			if(m_WaitTime>sec){
				m_State=0;
				m_WaitTime=0;
				m_Ball.rigidbody.isKinematic=false;
				for(int i=0;i<3;i++)
				{
					objLight[i].SetActive(true);
					objLight[i].renderer.material.color=new Color(0f,1.0f,0f,1);
				}
				
			}
			break;
		}
	}
	
	public	void ChangePosAndMoveDirect(int num){
		CurrentNumCoin=num;
		// With NumCoin 0 there is no lock, so entering restarts the cycle at state 0 with a fresh
		// ten-second wait.
		if(NumCoin==0){
			m_State=0;
			m_WaitTime=0.0f;
		}
	}
	public void OnReStartApplication(){
		
		transform.position=oFrom.position;
		transform.rotation=startRot;
		bPause=false;
		m_State=-1;
		OldNumCoin=0;
		CurrentNumCoin=0;
		bPlaySound=false;
		
		// This picks the locked look (black lights, material 1, magic lights off) or the unlocked
		// look (green lights, material 0, magic lights on), depending on whether coins are
		// required.
		if(NumCoin>0){
			for(int i=0;i<3;i++)
			{
				objLight[i].SetActive(true);
				objLight[i].renderer.material.color=new Color(0f,0,0,1f);
			}
			
			m_Land.renderer.material=m_material[1];
			for(int i=0;i<m_MagicLight.Length;i++){
				m_MagicLight[i].SetActive(false);
			}
		}
		else{
			for(int i=0;i<3;i++)
			{
				objLight[i].SetActive(true);
				objLight[i].renderer.material.color=new Color(0f,1.0f,0f,1.0f);
			}
			m_Land.renderer.material=m_material[0];
			for(int i=0;i<m_MagicLight.Length;i++){
				m_MagicLight[i].SetActive(true);
			}
			
		}
		
		
		
	}
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			BallInside=true;
			ChangePosAndMoveDirect(((GreedSeed)other.GetComponent("GreedSeed")).NumCoin);
		}
	}
	void OnTriggerExit(Collider other){
		if(other.tag=="Player")
			BallInside=false;
	}
	public void OnPauseGame(){
		bPause=true;
	}
	public void OnResumeGame(){
		bPause=false;
	}
}
