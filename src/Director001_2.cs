/*
 * Shows a set of objects and plays their animations when something enters the trigger, then hides
 * them ten seconds after it leaves. The first ObjectNum entries of obj and ani are used and must
 * be assigned. The sound plays through the GameMain component on MyCamera.
 */
using UnityEngine;
/// <summary>
/// 导演剧本 n:n m:n 关系
/// </summary>
[System.Serializable]
public class Director001_2 : MonoBehaviour 
{
	public Animation[] ani;  //物体动画
	public GameObject[] obj; //物体对象
	public int ObjectNum;	    //物体个数
	private int m_state;		//状态
	private float m_time;		//计时
	private Color m_color;
	private GameMain GM;
	public int soundIndx;

	public  Director001_2()
	{
		// These are defaults for a new component; values saved in the inspector replace them.
		ani = new Animation[5];
		obj = new GameObject[5];
		ObjectNum=1;
		soundIndx=5;
		
	}
	public void Start ()
	{
		int i = 0;

		m_color.r = 1;
		m_color.g = 1;
		m_color.b = 1;
		m_color.a = 1;
		for (i = 0;i<ObjectNum;i++)
			obj[i].renderer.enabled=false;
		GM =(GameMain)GameObject.Find ("MyCamera").GetComponent(typeof(GameMain));
	}



	public void Update () 
	{
		int i=0;

		switch (m_state) 
		{
			    case 0:
					break;
				case 1:
					m_time += Time.deltaTime;
					if(m_time > 10)
					{
						m_state = 2;
					}
					break;
				case 2:
				    Debug.Log ("Hidden...director" );
				    for (i=0;i<ObjectNum;i++)obj[i].renderer.enabled=false;
					m_state = 0;
				    break;
		}
	}
	
    public void OnTriggerEnter(Collider other) 
	{
		int i=0;

		// Entering cancels a pending hide. The objects restart only if the first animation has
		// finished.
		m_state = 0;
		if(! ani[0].isPlaying)
		{
			for  (i=0;i<ObjectNum;i++)
			{
				obj[i].renderer.enabled=true;
				ani[i].Play(); 
			}
			if(soundIndx>=0)
					GM.SoundPlay(0,soundIndx);  
		}
	}
	
	public void OnTriggerExit(Collider other) 
	{
		m_time = 0;
		m_state = 1;

	}
	
}
