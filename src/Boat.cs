using UnityEngine;
/// <summary>
/// 船.
/// </summary>
public class Boat : MonoBehaviour {
	public static bool animEnabled;
	
	private tk2dSprite boat;
	
	
	
	// Use this for initialization
	void Start () {
		
		animEnabled=false;
		boat=GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the miss sprite only near the landing point, 1.5 distances ahead of TimePosition,
		// within 0.1 units.
		if (Dolphin.disappearEnabled&&animEnabled){
			if(transform.localPosition.x>=GameControl.TimePosition.x+1.5f*GameControl.distance-0.1f){
				if(transform.localPosition.x<=GameControl.TimePosition.x+1.5f*GameControl.distance+0.1f){
					boat.SetSprite("船只miss");
				}
			}
		}
		// Returned to the pool once 2 units behind TimePosition.
		if(transform.localPosition.x<GameControl.TimePosition.x-2f){
				
			transform.Recycle();
				
		}
		
	}
}
