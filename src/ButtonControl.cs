/*
 * Runs the game screen's interface: the first mouse press hides the help panel and starts the
 * timer and jump buttons, pause and resume freeze or restore play, and other handlers load scenes
 * or share the best time. When the static isVictory flag turns true, Update ranks the finishing
 * time into the three PlayerPrefs records and starts the Victory coroutine. That coroutine raises
 * flags in stages, which Update then animates frame by frame.
 */
using UnityEngine;
using System.Collections;

public class ButtonControl : MonoBehaviour {
	
	public Transform StopBack;
	public Transform pointLeft;
	public Transform HelpBack;
	
	bool HelpEnabled;
	
	private float StartTime;
	private float EndTime;
	//游戏开始于结束时间
	
	private float rainbow_y;
	
	public tk2dTextMesh TimeText;
	
	public tk2dTextMesh firstrecord;
	public tk2dTextMesh secondrecord;
	public tk2dTextMesh thirdrecord;
	
	
	public tk2dTextMesh score;
	public static bool isVictory;
	
	public static bool IsGameOver;
	
	public Transform jump_1;
	public Transform jump_2;
	public Transform jump_3;
	
	public Transform stopEnabled;//game over 禁止暂停按钮
	private bool victoryPending;//判断是否通关一次
	
	private bool victoryEnabled;
	
	public Transform victory;

	float firstBest;
	float secondBest;
	float thirdBest;

	float recordScale;
	
	public Transform newRecord;
	
	public static bool isAudio;
	public ParticleSystem star;
	
	
	public tk2dClippedSprite rainbow;
	private bool israinbow;
	private bool isStart;
	private bool showRecord;

	
	// Use this for initialization
	void Start () {

		recordScale=0;
		showRecord=false;
		isStart=false;
		EndTime=0;
		israinbow=false;
		rainbow_y=1;
		// The clip rect starts at y 1, so the rainbow begins fully clipped; Update lowers y toward
		// 0 to reveal it.
		rainbow.ClipRect=new Rect(0, 1,1,1);
		star.Stop();
		stopEnabled.collider.enabled=true;
		newRecord.renderer.enabled=false;
		victoryPending=true;
		isVictory=false;
		victoryEnabled=false;
		StopBack.transform.gameObject.SetActive(false);
		HelpBack.transform.gameObject.SetActive(true);
		HelpEnabled=true;
		StartTime=0;
		IsGameOver=false;
		jump_1.collider.enabled=false;
		jump_2.collider.enabled=false;
		jump_3.collider.enabled=false;

	
	 	// GetFloat returns 0 for a missing key, so 0 marks an empty record slot in the ranking
	 	// below; these values are read only here, so a win is compared with the records as they
	 	// stood when the scene loaded.
	 	firstBest=PlayerPrefs.GetFloat("FristRecord");
	 	secondBest=PlayerPrefs.GetFloat("SecondRecord");
	 	thirdBest=PlayerPrefs.GetFloat("ThirdRecord");
	}
	
	void stop(){
		if (PlayerPrefs.GetInt("voice") == 1) {
			Sound.Instance.SoundSource1.Pause();
				
			Sound.Instance.SoundSource.Pause();
		}
		// With timeScale at 0 Time.time stops advancing, so paused time does not count toward
		// EndTime, and WaitForSeconds delays and deltaTime movement halt too.
		Time.timeScale=0;
		jump_1.collider.enabled=false;
		jump_2.collider.enabled=false;
		jump_3.collider.enabled=false;
		StopBack.transform.gameObject.SetActive(true);
	}
	
	
	void backGame(){
		if (PlayerPrefs.GetInt("voice") == 1) {
			Sound.Instance.SoundSource1.Play();
				
			Sound.Instance.SoundSource.Play();
		}
		jump_1.collider.enabled=true;
		jump_2.collider.enabled=true;
		jump_3.collider.enabled=true;
		
		Time.timeScale=1;
		StopBack.transform.gameObject.SetActive(false);
	}
	
	void backStart(){
		// Time.timeScale persists across scene loads, so it is restored before leaving a paused
		// game.
		Time.timeScale=1;
		
		Application.LoadLevel("Start");
	}
	
	void share(){
		
		string ShareContent = "又通关了，快来挑战我的记录吧！！http://store.example/product/0000/552/403_1.html?from=1152_1"
+PlayerPrefs.GetFloat("FristRecord")+"秒";	
		
		EasySDK.CallShare(ShareContent);
			
	}
	
	
	void backgame(){
		Application.LoadLevel("Game");
	}
	
	IEnumerator Victory(){
		// Timeline: at 0.3s the goal sound and rainbow start, at 0.8s the panel is placed at y 12,
		// at 1.8s it falls with stars and victory music, and at 2.3s the record badge grows; the
		// pause collider stays off throughout.
		stopEnabled.collider.enabled=false;
		yield return new WaitForSeconds(0.3f);
		Sound.Instance.GoalSound();
		israinbow=true;
		yield return new WaitForSeconds(0.5f);
		victory.transform.localPosition=new Vector3(pointLeft.position.x,12,-0.6f);
		
		yield return new WaitForSeconds(1);
		victoryEnabled=true;
				
		star.Play();
		Sound.Instance.VictorySound();
		
		yield return new WaitForSeconds(0.5f);
		
		showRecord=true;
	}
	
	IEnumerator start(){
		TimeText.text="00.00";
		yield return new WaitForSeconds(0.2f);
		isStart=true;
		StartTime=Time.time;
		jump_1.collider.enabled=true;
		jump_2.collider.enabled=true;
		jump_3.collider.enabled=true;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// GetMouseButton is true on every held frame, so HelpEnabled is cleared at once and the
		// coroutine starts a single time.
		if(Input.GetMouseButton(0)&&HelpEnabled){
			
			HelpBack.transform.gameObject.SetActive(false);
			HelpEnabled=false;
			
			StartCoroutine("start");
		}
		
		// EndTime freezes once isVictory or IsGameOver is set, so the win block reads the final
		// time; 12.3456 elapsed seconds shows as 12.35.
		if(!HelpEnabled&&!isVictory &&!IsGameOver&&isStart){
			EndTime=Time.time-StartTime;
			TimeText.text=EndTime.ToString("f2");
			
		}

		
		// Runs once per win, since victoryPending is cleared at the end of this block.
		if(isVictory&&victoryPending){
			
		
			// Files EndTime into the first empty or slower slot and shifts lower ones down; with
			// records 12, 15 and 0, a time of 14 fails the first test and lands second, moving 15
			// to third.
			if(firstBest>EndTime||firstBest==0){
				newRecord.renderer.enabled=true;
				// Only a new first place shows the badge, starting from zero scale so the
				// showRecord step grows it.
				newRecord.localScale=new Vector3(0,0,0);
				PlayerPrefs.SetFloat("ThirdRecord",secondBest);
				PlayerPrefs.SetFloat("SecondRecord",firstBest);
				PlayerPrefs.SetFloat("FristRecord",EndTime);
				
			}
			
			else if(secondBest>EndTime||secondBest==0){
				PlayerPrefs.SetFloat("ThirdRecord",secondBest);
				PlayerPrefs.SetFloat("SecondRecord",EndTime);
			}
			
			
			else if(thirdBest>EndTime||thirdBest==0){
				PlayerPrefs.SetFloat("ThirdRecord",EndTime);
			}
			
			score.text=EndTime.ToString("f2");
				
			firstrecord.text=PlayerPrefs.GetFloat("FristRecord").ToString("f2");
			secondrecord.text=PlayerPrefs.GetFloat("SecondRecord").ToString("f2");
			thirdrecord.text=PlayerPrefs.GetFloat("ThirdRecord").ToString("f2");
			
			StartCoroutine("Victory");
			victoryPending=false;
		}
					
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			EasySDK.CallExit();
		}
		
		if(victoryEnabled){
			
			if(victory.transform.localPosition.y>pointLeft.position.y){
				victory.Translate(Vector3.down*24*Time.deltaTime);
			}
		}
		
		if(israinbow){
			// Steps 0.03 per frame, so the reveal takes about 34 frames whatever the frame time,
			// then the rect is pinned at 0 to clear the overshoot.
			if(rainbow_y>0){
				rainbow_y-=0.03f;
				rainbow.ClipRect=new Rect(0, rainbow_y,1,1);
				
			}
			if(rainbow_y<=0){
				
				rainbow.ClipRect=new Rect(0,0,1,1);
			}
		}
		
		if(showRecord){
			if(recordScale<1){
				
				recordScale+=0.03f;
				newRecord.localScale=new Vector3(recordScale,recordScale,recordScale);
			}
			if(recordScale>=1){
				newRecord.localScale=new Vector3(1,1,1);
			}
		}

	}
}
