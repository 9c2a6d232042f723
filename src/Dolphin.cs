/*
 * Plays the dolphin's jump whenever one of GameControl's three static Isjump flags is set: it
 * shows the sprite just ahead of TimePosition, starts the "Dolphin" animation, slides it with
 * iTween by an amount set by the jump number, and clears the flag. The disappear coroutine then
 * hides it, either as a miss or after a splash-down signalled to Water. Start hides the sprite,
 * resets the shared flags and fills the record texts.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 海豚
/// </summary>
public class Dolphin : MonoBehaviour {
	
	
	tk2dSpriteAnimator anim;
	
	public static bool disappearEnabled;
	
	public tk2dTextMesh firstrecord;
	public tk2dTextMesh secondrecord;
	public tk2dTextMesh thirdrecord;

	
	// Use this for initialization
	void Start () {
		firstrecord.text=PlayerPrefs.GetFloat("FristRecord").ToString("f2");
		secondrecord.text=PlayerPrefs.GetFloat("SecondRecord").ToString("f2");
		thirdrecord.text=PlayerPrefs.GetFloat("ThirdRecord").ToString("f2");
		anim=GetComponent<tk2dSpriteAnimator>();
		
		renderer.enabled=false;
		disappearEnabled=false;
		
		Anchor.animEnabled=false;
		Boat.animEnabled=false;
		Tree.animEnabled=false;
		Shone.animEnabled=false;
	
		
	}
	
	
	
	IEnumerator disappear(){
		
		// The obstacle flags are read once when the coroutine starts: any set flag means a miss,
		// and disappearEnabled is raised after 0.28s so Anchor and Boat can swap sprites;
		// otherwise the splash and sound come at 0.25s and the sprite hides at 0.33s.
		if(Anchor.animEnabled||Boat.animEnabled||Tree.animEnabled||Shone.animEnabled){
			yield return new WaitForSeconds(0.28f);
			disappearEnabled=true;
			
			renderer.enabled=false;
			
		}
		
		
		else{
			yield return new WaitForSeconds(0.25f);
			
			Sound.Instance.JumpDownSound();
			
			Water.landingSplash=true;

			yield return new WaitForSeconds(0.08f);
			
			
			renderer.enabled=false;
		}
		
		
					
	}
		
	
	// Update is called once per frame
	void Update () {
		
		
		if(GameControl.Isjump_1 ){
			
			Water.takeOffSplash=true;
			
			renderer.enabled=true;
			// The dolphin is placed 0.8 to the right of the landing point, which is 1.5 distances
			// ahead of TimePosition.
			anim.transform.localPosition=new Vector3(GameControl.TimePosition.x+1.5f*GameControl.distance+0.8f,5.7f,-0.45f);
			anim.Play("Dolphin");
			
			// Shifts x by -3.5 plus the jump number times distance; with distance 2, jumps 1, 2
			// and 3 move -1.5, 0.5 and 2.5.
			iTween.MoveAdd(gameObject,iTween.Hash(
											"x",-3.8f+GameControl.distance+0.3f,
											"time",0.3f,
											"easetype",iTween.EaseType.easeInOutQuint
										));
			
			StartCoroutine("disappear");
			
			// Clearing the flag here makes each raise of it play exactly one jump.
			GameControl.Isjump_1=false;
		}
		
		if(GameControl.Isjump_2 ){
			Water.takeOffSplash=true;
			renderer.enabled=true;
			anim.transform.localPosition=new Vector3(GameControl.TimePosition.x+1.5f*GameControl.distance+0.8f,5.7f,-0.45f);
			anim.Play("Dolphin");
			
			iTween.MoveAdd(gameObject,iTween.Hash(
											"x",-3.8f+2*GameControl.distance+0.3f,
											"time",0.3f,
											"easetype",iTween.EaseType.easeInOutQuint
										));
			
			StartCoroutine("disappear");
			
			GameControl.Isjump_2=false;
		}
		
		if(GameControl.Isjump_3 ){
			Water.takeOffSplash=true;
			renderer.enabled=true;
			anim.transform.localPosition=new Vector3(GameControl.TimePosition.x+1.5f*GameControl.distance+0.8f,5.7f,-0.45f);
			anim.Play("Dolphin");
			
			iTween.MoveAdd(gameObject,iTween.Hash(
											"x",-3.8f+3*GameControl.distance+0.3f,
											"time",0.3f,
											"easetype",iTween.EaseType.easeInOutQuint
										));
			
			StartCoroutine("disappear");
			
			GameControl.Isjump_3=false;
		}
	}
}
