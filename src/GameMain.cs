/*
 * Runs one stage of a tilt-and-swipe game. Start reads the saved seed count and stage index,
 * scales every UI page to the screen, and leaves the game paused. Each frame, Update branches on
 * m_State: normal play with timer and menus, a short pause after a drop, the win sequence, or an
 * info panel waiting for a tap. FixedUpdate pushes the seed's Rigidbody using keys or the
 * accelerometer, remapped by the camera's settled quarter-turn, CurrentRotateY, which
 * changeViewPoint keeps in step with the key force vectors. Pause, resume and restart are
 * broadcast to scene objects, and results go to PlayerPrefs before another scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMain : MonoBehaviour
{
	private GameObject m_Seed;

	/// <summary>
	/// Up to 20 UI roots; null slots are skipped by AdjustAllUI, and after ScreenSetup only page 0
	/// is left active.
	/// </summary>
	public GameObject[] m_Page = new GameObject[20];
	/// <summary>
	/// Played through m_audio[type] by SoundPlay; m_audio[1] is also used for music by
	/// PlaySuccessAnimation.
	/// </summary>
	public AudioClip[] m_sound = new AudioClip[15];
	public AudioClip[] m_music = new AudioClip[5];
	public AudioSource[] m_audio = new AudioSource[2];
	public GUITexture[] m_StageNum = new GUITexture[2];
	/// <summary>
	/// Digit textures indexed 0 to 9, shared by the stage number, timer and coin displays.
	/// </summary>
	public Texture[] m_Num = new Texture[10];
	public GUITexture m_ShowInfo;
	public Texture[] m_InfoTexture = new Texture[5];
	public GUITexture m_CoinNum;
	private Vector3 m_StartPos;
	private Vector3 m_mousePos;
	private GameObject m_CameraCenter;
	private GameObject m_Camera;
	/// <summary>
	/// Degrees already turned in the current animated quarter-turn, from 0 up to just over 90.
	/// </summary>
	private float m_RotateY;
	private bool bRotate;
	/// <summary>
	/// Settled camera yaw; after each completed turn it is 0, 90, 180 or 270, and FixedUpdate's
	/// tilt mapping and the force vectors depend on it.
	/// </summary>
	private float CurrentRotateY;
	private bool m_Right;
	private float dt;
	private Vector3 ForwardVector;
	private Vector3 RightVector;
	private float forcePower;
	private float m_GameTime;
	/// <summary>
	/// Yaw requested by SetAnglar; changeViewPoint keeps starting quarter-turns until
	/// CurrentRotateY equals it.
	/// </summary>
	public float m_TargetAnglar;
	private bool bTargetRotate;
	private float m_BallForce;
	public GameObject m_UIGame;
	public GUITexture m_BtnCamera;
	public GUITexture m_BtnPause;
	public GUITexture m_BtnStartGame;
	public GUITexture[] m_BTime = new GUITexture[4];
	public GUITexture[] m_BtnSeed = new GUITexture[4];
	public GameObject m_UIPause;
	public GUITexture m_BtnBackMMenu;
	public GUITexture m_BtnContinue;
	public GUITexture m_BtnRePlay;
	public int m_SeedNum;
	/// <summary>
	/// Chooses Update's branch: 0 play, 1 after DropDown, 2 after PlaySuccessAnimation, 3 after
	/// ShowInfo.
	/// </summary>
	private int m_State;
	public Texture m_PicStartGame;
	public Texture m_PicDropDown;
	private float m_ShowMessageTime;
	private bool m_bCameraMoveUp;
	private bool m_bPressKey;
	private bool m_bMouseClick;
	private float m_ScreenWidth;
	private float m_ScreenHeight;
	private int m_CurrentStage;
	private int m_Score;
	/// <summary>
	/// Filled for entries 0 to 22 and read by SubWin at the stage index minus one.
	/// </summary>
	private int[] m_pathLength = new int[50];
	private bool m_bPause;
	private bool m_bBegin;
	private GreedSeed m_GSeed;

	/// <summary>
	/// Scene objects are looked up before LoadData, ScreenSetup and OnReStartGame, which all use
	/// them.
	/// </summary>
	public virtual void Start()
	{
		m_pathLength[0] = 22;
		m_pathLength[1] = 29;
		m_pathLength[2] = 31;
		m_pathLength[3] = 37;
		m_pathLength[4] = 36;
		m_pathLength[5] = 80;
		m_pathLength[6] = 42;
		m_pathLength[7] = 100;
		m_pathLength[8] = 36;
		m_pathLength[9] = 47;
		m_pathLength[10] = 46;
		m_pathLength[11] = 80;
		m_pathLength[12] = 64;
		m_pathLength[13] = 120;
		m_pathLength[14] = 105;
		m_pathLength[15] = 130;
		m_pathLength[16] = 130;
		m_pathLength[17] = 206;
		m_pathLength[18] = 285;
		m_pathLength[19] = 130;
		m_pathLength[20] = 130;
		m_pathLength[21] = 120;
		m_pathLength[22] = 120;
		m_GameTime = 0;
		m_Seed = GameObject.Find("GreenBean");
		m_GSeed = (GreedSeed)m_Seed.GetComponent("GreedSeed");
		m_CameraCenter = GameObject.Find("CameraCenter");
		m_Camera = GameObject.Find("MyCamera");
		m_RotateY = 0;
		bRotate = false;
		CurrentRotateY = 0;
		forcePower = 10;
		// Same vectors as changeViewPoint sets for CurrentRotateY 0, matching the starting yaw.
		ForwardVector = new Vector3(forcePower, 0, 0);
		RightVector = new Vector3(0, 0, forcePower);
		bTargetRotate = false;
		m_BallForce = 1000;
		m_Score = 0;
		m_bBegin = true;
		LoadData();
		ScreenSetup();
		OnReStartGame();
	}

	public virtual void LoadData()
	{
		int xx = 0;
		int yy = 0;
		// PlayerPrefs.GetInt gives 0 when the key has never been saved.
		m_SeedNum = PlayerPrefs.GetInt("SeedNum");
		m_CurrentStage = PlayerPrefs.GetInt("CurrentStageIndex");
		// Splits the stage index into two digits, e.g. 17 gives tens 1 and units 7; of 100 or
		// more only the last two digits are shown.
		xx = m_CurrentStage / 10;
		yy = m_CurrentStage - xx*10;
		m_StageNum[0].texture = m_Num[yy];
		m_StageNum[1].texture = m_Num[xx % 10];
	}

	public virtual void ScreenSetup()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Stored before AdjustAllUI, which scales every inset and font by these sizes.
		m_ScreenWidth = Screen.currentResolution.width;
		m_ScreenHeight = Screen.currentResolution.height;
		AdjustAllUI();
		m_Page[0].SetActive(true);
	}

	public virtual void FixedUpdate()
	{
		Vector3 SensorInput = default(Vector3);
		// Keys are checked in order A, D, W, S, so only one key force is applied per physics step.
		if (Input.GetKey(KeyCode.A))
			m_Seed.GetComponent<Rigidbody>().AddForce(RightVector, ForceMode.Force);
		else if (Input.GetKey(KeyCode.D))
			 m_Seed.GetComponent<Rigidbody>().AddForce(-RightVector, ForceMode.Force);
		else if (Input.GetKey(KeyCode.W))
			 m_Seed.GetComponent<Rigidbody>().AddForce(ForwardVector, ForceMode.Force);
		else if (Input.GetKey(KeyCode.S))
			 m_Seed.GetComponent<Rigidbody>().AddForce(-ForwardVector, ForceMode.Force);
		else {
			// Device y tilt always feeds the current ForwardVector axis, e.g. at 90 acceleration.y
			// goes to -z, matching ForwardVector (0, 0, -forcePower). During a turn the old
			// mapping holds until CurrentRotateY changes.
			if (CurrentRotateY == 0)
				SensorInput = new Vector3(Input.acceleration.y, Input.acceleration.z, -Input.acceleration.x);
			else if (CurrentRotateY == 90)
				SensorInput = new Vector3(-Input.acceleration.x, Input.acceleration.z, -Input.acceleration.y);
			else if (CurrentRotateY == 180)
				SensorInput = new Vector3(-Input.acceleration.y, Input.acceleration.z, Input.acceleration.x);
			else if (CurrentRotateY == 270)
				SensorInput = new Vector3(Input.acceleration.x, Input.acceleration.z, Input.acceleration.y);
			// Normalising keeps only the tilt direction; if no case matched, the vector stays zero
			// and no force is added.
			SensorInput = Vector3.Normalize(SensorInput);
			// In FixedUpdate deltaTime gives the fixed step, e.g. 1000 × 0.02 = 20 per step.
			m_Seed.GetComponent<Rigidbody>().AddForce(SensorInput * m_BallForce * Time.deltaTime, ForceMode.Force);
		}
	}

	public virtual void SetAnglar(float vv)
	{
		float dd = 0;
		float rr = 0;
		// Reduces the target to 0..360; a negative input is brought up by a full turn.
		vv %= 360;
		if (vv < 0)
			vv += 360;
		m_TargetAnglar = vv;
		if (m_TargetAnglar != CurrentRotateY)
		{
			bRotate = true;
			bTargetRotate = true;
			dd = CurrentRotateY - vv;
			rr = Mathf.Abs(dd);
			// Takes the short way round, e.g. from 270 to 0 the raw difference 270 is reversed, so
			// the turn goes right by one step instead of three.
			if (rr > 180)
				dd = -dd;
			// With a 180 difference either way is equally short, and the sign decides: from 0 to
			// 180, dd is -180, so the turn goes right.
			if (dd > 0)
				m_Right = false;
			else
				m_Right = true;
		}
		Debug.Log("Target: " + m_TargetAnglar + ", " + CurrentRotateY);
	}

	public virtual void Update()
	{
		int seconds = 0;
		int xx = 0;
		int tt = 0;
    
		dt = Time.deltaTime;
		m_mousePos = Input.mousePosition;
		// Sampled once per frame and read by changeViewPoint, OperateMenu and TeachInfoWaitForTap.
		m_bPressKey = Input.GetMouseButtonDown(0);
		switch(m_State)
		{
			case 0:
				this.changeViewPoint();
				if (m_bPressKey)
					OperateMenu();
				CameraMoveUp();
				// The timer counts only unpaused time, so it waits until the start button resumes
				// play.
				if (!m_bPause)
				{
					m_GameTime += dt;
					seconds = (int)Mathf.Floor(m_GameTime);
					xx = 1000;
					// Splits whole seconds into four digits, m_BTime[3] thousands down to
					// m_BTime[0] units; e.g. 83 gives 0, 0, 8, 3.
					for (int ii = 0; ii<4; ii++)
					{
						tt = seconds / xx;
						seconds %= xx;
						xx /= 10;
						m_BTime[3-ii].texture = m_Num[tt];
					}
				}
			break;
			case 1:
				m_ShowMessageTime += dt;
				// After two seconds the stage restarts with index 1 and returns to play, still
				// paused until the start button is tapped.
				if (m_ShowMessageTime > 2)
				{
					Debug.Log("ShowMessage");
					ApplicationReStart(1);
					m_State = 0;
					m_BtnStartGame.texture = m_PicStartGame;
					SoundPlay(0, 4);
				}
			break;
			case 2:
				SubWin();
			break;
			case 3:
				if (m_bPressKey)
					TeachInfoWaitForTap();
			break;
		}
	}

	public virtual void TeachInfoWaitForTap()
	{
		// Taps outside the panel are ignored and the game stays paused.
		if (m_ShowInfo.HitTest(m_mousePos))
		{
			SoundPlay(0, 3);
			m_State = 0;
			m_ShowInfo.active = false;
			ApplicationResume();
		}
	}

	/// <summary>
	/// Runs once per frame in state 2: for 5 seconds the camera moves up and back, until 20 seconds
	/// it orbits at 60 degrees per second, then the score is computed once and ComputeScore loads.
	/// </summary>
	public virtual void SubWin()
	{
		int stars = 0;
		float rate = 0;
		m_ShowMessageTime += dt;
		if (m_ShowMessageTime < 5)
			m_Camera.transform.Translate(new Vector3(0, dt*0.3f, -dt*0.6f));
		else if (m_ShowMessageTime < 20)
			m_Camera.transform.RotateAround(m_CameraCenter.transform.position, Vector3.up, 60*(-dt));
		else
		{
			float time_rate;
			float score;
			// Faster finishes give a higher ratio because time is the divisor.
			time_rate = m_pathLength[m_CurrentStage-1] / m_GameTime;
			if (time_rate > 0.9f)
			{
				rate = 1.6f;
				stars = 3;
			}
			else if (time_rate > 0.7f)
			{
				rate = 0.8f;
				stars = 2;
			}
			else if (time_rate > 0.45f)
			{
				rate = 0.4f;
				stars = 1;
			}
			else
			{
				stars = 0;
				rate = 0.1f;
			}
			Debug.Log(time_rate + "," + m_pathLength[m_CurrentStage-1] + "," + m_GameTime + "," + rate);
			// E.g. stage 4, value 37, time 40: ratio 0.925 gives rate 1.6 and 3 stars; 0.925 ×
			// 8000 × 2 = 14800, so the score is 14800 × 1.6 + 10000 = 33680.
			score = time_rate*8000*Mathf.Sqrt(m_CurrentStage);
			m_Score = (int)(score*rate + 5000*Mathf.Sqrt(m_CurrentStage));
			Debug.Log("Game Score: " + m_Score);
			PlayerPrefs.SetInt("CurrentScore", m_Score);
			PlayerPrefs.SetInt("CurrentStarNum", stars);
			PlayerPrefs.Save();
			Application.LoadLevel("ComputeScore");
		}
	}

	/// <summary>
	/// A swipe is measured from press to release; more than 240 pixels sideways (0.3 × 800) starts
	/// a quarter-turn to that side.
	/// </summary>
	public virtual void changeViewPoint()
	{
		if (m_bPressKey)
			m_StartPos = m_mousePos;
		else if (Input.GetMouseButtonUp(0))
		{
			Vector3 move = m_mousePos - m_StartPos;
			float rate = move.x/800;
			if (rate > 0.3f)
			{
				m_CameraCenter.transform.Rotate(0, 90, 0);
				bRotate = true;
				m_RotateY = 0;
				m_Right = true;
			}
			else if (rate < -0.3f)
			{
				m_CameraCenter.transform.Rotate(0, -90, 0);
				bRotate = true;
				m_RotateY = 0;
				m_Right = false;
			}
		}
		// Continues a SetAnglar request one quarter-turn at a time, so 0 to 180 takes two turns of
		// about one second each.
		if ((bTargetRotate) && (!bRotate))
			if (m_TargetAnglar != CurrentRotateY)
				bRotate = true;
			else
				bTargetRotate = false;
		if (bRotate)
		{
			// At 90 degrees per second, once past 90 the turn snaps to the new multiple and
			// m_RotateY resets, so the assignment below lands exactly on it.
			m_RotateY += dt*90;
			if (m_RotateY > 90)
			{
				bRotate = false;
				m_RotateY = 0;
				if (m_Right)
					CurrentRotateY += 90;
				else
					CurrentRotateY -= 90;
				if (CurrentRotateY >= 360)
					CurrentRotateY -= 360;
				if (CurrentRotateY < 0)
					CurrentRotateY += 360;
				Debug.Log("Current " + CurrentRotateY);
				// The key force vectors turn with the view, e.g. at 90 W pushes along -z instead
				// of +x.
				if (CurrentRotateY == 0)
				{
					ForwardVector = new Vector3(forcePower, 0, 0);
					RightVector = new Vector3(0, 0, forcePower);
				}
				else if (CurrentRotateY == 90)
				{
					ForwardVector = new Vector3(0, 0, -forcePower);
					RightVector = new Vector3(forcePower, 0, 0);
				}
				else if (CurrentRotateY == 180)
				{
					ForwardVector = new Vector3(-forcePower, 0, 0);
					RightVector = new Vector3(0, 0, -forcePower);
				}
				else if (CurrentRotateY == 270)
				{
					ForwardVector = new Vector3(0, 0, forcePower);
					RightVector = new Vector3(-forcePower, 0, 0);
				}
			}
			if (m_Right)
				m_CameraCenter.transform.eulerAngles = new Vector3(0, CurrentRotateY + m_RotateY, 0);
			else
				m_CameraCenter.transform.eulerAngles = new Vector3(0, CurrentRotateY - m_RotateY, 0);
		}
	}

	/// <summary>
	/// Index selects one of m_InfoTexture; everything pauses and state 3 waits for a tap on the
	/// panel.
	/// </summary>
	public virtual void ShowInfo(int index)
	{
		m_ShowInfo.active = true;
		m_ShowInfo.enabled = true;
		m_ShowInfo.texture = m_InfoTexture[index];
		ApplicationPause();
		m_State = 3;
	}

	public virtual void OperateMenu()
	{
		// Only one panel is handled per tap, with the game panel checked first.
		if (m_UIGame.active)
		{
			// Cleared on every tap in the game panel, so CameraMoveUp raises the camera only while
			// a press that began on the camera button is held.
			m_bMouseClick = false;
			if (m_BtnCamera.HitTest(m_mousePos))
			{
				SoundPlay(0, 3);
				m_bCameraMoveUp = true;
				m_bMouseClick = true;
			}
			else if (m_BtnPause.HitTest(m_mousePos))
			{
				SoundPlay(0, 3);
				m_bPause = true;
				m_UIGame.active = false;
				m_UIPause.active = true;
				ApplicationPause();
			}
			else if ((m_BtnStartGame.active) && (m_BtnStartGame.HitTest(m_mousePos)))
			{
				Debug.Log("StartGame...");
				SoundPlay(0, 4);
				m_bBegin = false;
				ApplicationResume();
				m_BtnStartGame.active = false;
				m_BtnStartGame.enabled = false;
				m_bPause = false;
			}
		}
		else if (m_UIPause.active)
			if (m_BtnBackMMenu.HitTest(m_mousePos))
			{
				SoundPlay(0, 3);
				Application.LoadLevel("SelectionList");
			}
			else if (m_BtnContinue.HitTest(m_mousePos))
			{
				// Continue restores the panel and start button but does not resume; play waits for
				// the start button.
				SoundPlay(0, 3);
				m_UIGame.active = true;
				m_UIPause.active = false;
				m_BtnStartGame.enabled = true;
				m_BtnStartGame.active = true;
			}
			else if (m_BtnRePlay.HitTest(m_mousePos))
			{
				SoundPlay(0, 3);
				m_UIGame.active = true;
				m_UIPause.active = false;
				m_GameTime = 0;
				ApplicationReStart(0);
				m_BtnStartGame.enabled = true;
				m_BtnStartGame.active = true;
			}
	}

	public virtual void ApplicationPause()
	{
		GameObject[] allObjects = null;
		m_bPause = true;
		Debug.Log("Pause.....");
		// FindObjectsOfType returns only active objects; DontRequireReceiver lets objects without
		// OnPauseGame be skipped silently.
		allObjects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject item in allObjects)
		{
			item.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void ApplicationResume()
	{
		GameObject[] allObjects = null;
		m_bPause = false;
		allObjects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject item in allObjects)
		{
			item.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void ApplicationReStart(int index)
	{
		GameObject[] allObjects = null;
		m_bBegin = true;
		m_bPause = true;
		// Passes index to every receiver's OnReStartGame: 0 from RePlay, 1 after a drop.
		m_GSeed.ChangeMaterialForGame(1);
		allObjects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject item in allObjects)
		{
			item.SendMessage("OnReStartGame", index, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void DropDown()
	{
		// The count is saved before branching, and the current score is zeroed either way.
		m_SeedNum--;
		PlayerPrefs.SetInt("SeedNum", m_SeedNum);
		PlayerPrefs.SetInt("CurrentScore", 0);
		PlayerPrefs.Save();
		// When the count reaches 0, ComputeScore loads directly.
		if (m_SeedNum <= 0)
			Application.LoadLevel("ComputeScore");
		else
		{
			m_State = 1;
			// The timer restarts only when IsTheSameStartPos is true; otherwise elapsed time
			// carries on.
			if (m_GSeed.IsTheSameStartPos())
				m_GameTime = 0;
			m_BtnStartGame.enabled = true;
			m_BtnStartGame.active = true;
			m_ShowMessageTime = 0;
			m_BtnStartGame.texture = m_PicDropDown;
			SoundPlay(0, 1);
			ShowSeedNum();
			Handheld.Vibrate();
		}
	}

	public virtual void SoundPlay(int type, int index)
	{
		m_audio[type].clip = m_sound[index];
		m_audio[type].Play();
	}

	public virtual void ShowSeedNum()
	{
		// Shows one icon fewer than m_SeedNum, at most four; e.g. 3 seeds enables slots 0 and 1,
		// and 1 or 0 seeds enables none.
		for (int i = 0; i<4; i++)
			if (i < m_SeedNum-1)
				m_BtnSeed[i].enabled = true;
			else
				m_BtnSeed[i].enabled = false;
	}

	public virtual void ShowCoinNum(int num)
	{
		// Shows a single digit, so num must be 0 to 9.
		if (m_CoinNum != null)
			m_CoinNum.texture = m_Num[num];
	}

	public virtual void OnReStartGame()
	{
		m_State = 0;
		ShowSeedNum();
		ShowCoinNum(0);
		// Leaves the game paused, so the timer waits for the start button.
		ApplicationPause();
	}

	public virtual void CameraMoveUp()
	{
		float xx = 0;
		float tt = 0;
		float cc = 0;
		// While held, this object rises 60 per second to height 40 and pitches 80 degrees per
		// second to 85. After release it drops to 3 above CameraCenter and pitches down to 43.
		if (m_bMouseClick && Input.GetMouseButton(0))
		{
			if (m_bCameraMoveUp)
			{
				xx = transform.position.y;
				xx += 60*dt;
				if (xx > 40) xx = 40;
				Vector3 v = transform.position;
				v.y = xx;
				transform.position = v;
				xx = transform.rotation.eulerAngles.x;
				xx += 80*dt;
				if (xx > 85) xx = 85;
				Quaternion move = transform.rotation;
				Vector3 v1 = move.eulerAngles;
				v1.x = xx;
				move.eulerAngles = v1;
				transform.rotation = move;
			}
		}
		else
		{
			if (m_bCameraMoveUp)
			{
				bool bStopMoving = false;
				tt = transform.position.y;
				tt -= 60 * dt;
				cc = m_CameraCenter.transform.position.y;
				if (tt < cc + 3)
				{
					tt = cc + 3;
					bStopMoving = true;
				}
				Vector3 v2 = transform.position;
				v2.y = tt;
				transform.position = v2;
				xx = transform.rotation.eulerAngles.x;
				xx -=80 * dt;
				if (xx < 43) xx = 43;
				Quaternion move1 = transform.rotation;
				Vector3 v3 = move1.eulerAngles;
				v3.x = xx;
				move1.eulerAngles = v3;
				transform.rotation = move1;
				// The flag clears only when both limits are reached, e.g. from height 40 with the
				// center at 0 after about 0.6 seconds.
				if (bStopMoving && (xx == 43))
					m_bCameraMoveUp = false;
			}
		}
	}

	public virtual void PlaySuccessAnimation()
	{
		// Restarts the clock used by SubWin's timeline and puts music clip 1 on source 1.
		m_State = 2;
		m_ShowMessageTime = 0;
		m_audio[1].Stop();
		m_audio[1].clip = m_music[1];
		m_audio[1].Play();
	}

	public virtual void AdjustAllUI()
	{
		for (int ii = 0; ii<20; ii++)
			if (m_Page[ii] != null)
			{
				// Each page is made active while scaled because GetComponentsInChildren skips
				// inactive children by default.
				m_Page[ii].SetActive(true);
				PageAdujustSize(m_Page[ii]);
				m_Page[ii].SetActive(false);
			}
	}

	public virtual void PageAdujustSize(GameObject mPage)
	{
		Component[] its = mPage.GetComponentsInChildren(typeof(GUITexture));
		int size = 0;
		int ii = 0;
		GUITexture mT = default(GUITexture);
		Vector3 tv = default(Vector3);
		size = its.Length;
		Debug.Log(size + "  0");
		for (ii = 0; ii<size; ii++)
		{
			mT = its[ii].guiTexture;
			tv = mT.transform.position;
			UI_Adjust(mT, (int)mT.pixelInset.width, (int)mT.pixelInset.height, tv.x, tv.y, tv.z);
		}
		its = mPage.GetComponentsInChildren(typeof(GUIText));
		size = its.Length;
		for (ii = 0; ii<size; ii++)
		{
			GUIText guitext = its[ii].guiText;
			// Fonts scale with screen width only, e.g. size 20 on a 1600-wide screen becomes 40.
			guitext.fontSize = (int)((m_ScreenWidth*guitext.fontSize) / 800f);
		}
	}

	public virtual void UI_Adjust(GUITexture m_UI, int w, int h, float x, float y, float z)
	{
		float scale_w = 0;
		float scale_h = 0;
		Vector3 pos_V3 = default(Vector3);
		// Width is scaled by the screen width over 800 and height by the screen height over 480,
		// e.g. 200 × 120 on 1600 × 960 becomes 400 × 240.
		scale_w = w / 800f;
		scale_h = h / 480f;
		// Rect is a struct, so the inset is copied, changed and assigned back.
		Rect inset = m_UI.pixelInset;
		inset.width = m_ScreenWidth*scale_w;
		m_UI.pixelInset = inset;
		inset = m_UI.pixelInset;
		inset.height = m_ScreenHeight*scale_h;
		m_UI.pixelInset = inset;
		// A position of (0, 0) is treated as "centre it": for scale_w 0.25, x = (1 − 0.25) / 2 =
		// 0.375. Any other position is kept.
		if ((x == 0) && (y == 0))
		{
			pos_V3.x = (1 - scale_w) / 2;
			pos_V3.y = (1 - scale_h) / 2;
			pos_V3.z = z;
			m_UI.transform.position = pos_V3;
		}
		else
		{
			pos_V3.x = x;
			pos_V3.y = y;
			pos_V3.z = z;
			m_UI.transform.position = pos_V3;
		}
	}

	public virtual void Main()
	{
	}
}
