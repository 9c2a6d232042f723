using UnityEngine;

/// <summary>
/// 锚.
/// </summary>
public class Anchor : MonoBehaviour {

	public static bool animEnabled;
	
	private tk2dSprite anchor;
	// Use this for initialization
	void Start () {
		
		animEnabled=false;
		anchor=GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Dolphin.disappearEnabled&&animEnabled){
			// Shows the miss sprite only while it sits within 0.1 units of the landing point, 1.5
			// distances ahead of TimePosition.
			if(transform.localPosition.x>=GameControl.TimePosition.x+1.5f*GameControl.distance-0.1f){
				if(transform.localPosition.x<=GameControl.TimePosition.x+1.5f*GameControl.distance+0.1f){
					anchor.SetSprite("锚miss");
				}
			}
		}
		// Returned to the pool once it falls 2 units behind TimePosition.
		if(transform.localPosition.x<GameControl.TimePosition.x-2f){
				
			transform.Recycle();
				
		}
	}
}
