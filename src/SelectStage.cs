using UnityEngine;
/// <summary>
/// Stage selection screen: sets up each stage tile and plays the screen's sounds.
/// </summary>
[System.Serializable] 
public class SelectStage : MonoBehaviour {

	public	AudioSource[]	m_audio=new AudioSource[1];
	public	AudioClip[]		m_sound=new AudioClip[5];
	public	OneStageBtn[]	m_StageBtn=new OneStageBtn[23];

	void Start () {
		int maxStage=PlayerPrefs.GetInt("CurrentMaxStageIndex",1);
		PlayerPrefs.SetInt("MaxStage",m_StageBtn.Length);
		PlayerPrefs.Save();
		// Tile i is stage i+1; stage 1 and every stage up to the saved maximum are open.
		for(int i=0;i<m_StageBtn.Length;i++)
			m_StageBtn[i].SetInit(i+1,i+1<=maxStage);
	}

	public void SoundPlay(int type, int index){
		m_audio[type].clip=m_sound[index];
		m_audio[type].Play();
	}
}
