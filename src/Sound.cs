/*
 * Shared audio player reached through the static Instance, which Awake sets while adding two
 * AudioSources. SoundSource1 carries only the looping game music; every other clip, looping or
 * not, goes to SoundSource. Playing an effect therefore replaces whatever music or effect was on
 * SoundSource, while the game music keeps going. Every play method does nothing unless PlayerPrefs
 * "voice" is 1.
 */
using UnityEngine;

public class Sound: MonoBehaviour{
	
	public static  Sound Instance;
	
	public AudioClip startbackmusic;//	背景音乐
	public AudioClip gamebackmusic;//	背景音乐
	public AudioClip resultbackmusic;//	背景音乐
	
	public AudioClip entermusic;//	回车提示音
	
	public AudioClip goalmusic;//	完成进球
	public AudioClip missmusic;//未完成进球
	
	public AudioClip victorymusic;//胜利音乐
	
	public AudioClip jump_upmusic;//开球
	public AudioClip jump_downmusic;//落水
	
	public AudioSource SoundSource;
	public AudioSource SoundSource1;
	void Awake() {
		
		Instance = this;
		
		SoundSource =gameObject.AddComponent<AudioSource>();
		
		SoundSource1 =gameObject.AddComponent<AudioSource>();
		
		// Moves the object 1 unit along x over 0.3s when it wakes.
		iTween.MoveAdd(gameObject,iTween.Hash(
											"x",1,
											"time",0.3f,
											"easetype",iTween.EaseType.linear
										));
	}
	
	public void StartbackSound(){
		if(PlayerPrefs.GetInt("voice")==1){
			SoundSource.clip=startbackmusic;
			SoundSource.volume=0.2f;
			SoundSource.loop=true;
			SoundSource.Play();
		}
	}
	
	
	public void VictorySound(){
		if(PlayerPrefs.GetInt("voice")==1){
			// Replaces the goal sound that ButtonControl's Victory coroutine played 1.5s earlier,
			// and loops until something else takes SoundSource.
			SoundSource.clip=victorymusic;
			SoundSource.volume=0.2f;
			SoundSource.loop=true;
			SoundSource.Play();
		}
			
	}
	
	
	public void GamebackSound(){
		if(PlayerPrefs.GetInt("voice")==1){
			SoundSource1.clip=gamebackmusic;
			SoundSource1.volume=0.2f;
			SoundSource1.loop=true;
			SoundSource1.Play();
		}
	}
	
	public void ResultbackSound(){
		if(PlayerPrefs.GetInt("voice")==1){
			SoundSource.clip=resultbackmusic;
			SoundSource.volume=0.2f;
			SoundSource.loop=true;
			SoundSource.Play();
		}
	}
	
	
	public void EnterSound(){
		if(PlayerPrefs.GetInt("voice")==1){
			SoundSource.clip=entermusic;
			SoundSource.volume=0.3f;
			SoundSource.loop=false;
			SoundSource.Play();
		}
	}
	
	public void GoalSound(){
		if(PlayerPrefs.GetInt("voice")==1){
			SoundSource.clip=goalmusic;
			SoundSource.volume=0.3f;
			SoundSource.loop=false;
			SoundSource.Play();
		}
	}
	
	
	
	public void MissSound(){
		if(PlayerPrefs.GetInt("voice")==1){
			SoundSource.clip=missmusic;
			SoundSource.volume=0.3f;
			SoundSource.loop=false;
			SoundSource.Play();
		}
	}
	
	
	public void JumpUpSound(){
		if(PlayerPrefs.GetInt("voice")==1){
			SoundSource.clip=jump_upmusic;
			// Volume is left as the previous call set it, for example 0.3 after GoalSound or 0.2
			// after StartbackSound; a freshly added AudioSource starts at 1.
			SoundSource.loop=false;
			SoundSource.Play();
		}
	}
	
	public void JumpDownSound(){
		if(PlayerPrefs.GetInt("voice")==1){
			SoundSource.clip=jump_downmusic;
			SoundSource.loop=false;
			SoundSource.Play();
			
		}
	}
	
	
	
	/// <summary>
	/// Both sources are created in Awake, so a sound method may be called before this Start runs.
	/// </summary>
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
