/*
 * Pooled water tile that recycles once its x falls below the player's x + 0.18, and plays its
 * splash animation when either static splash flag is set, then clears that flag.
 */
using UnityEngine;
using UMGAL;

public class Water : MonoBehaviour {

	tk2dSpriteAnimator water;
	public static bool takeOffSplash=false;
	public static bool landingSplash=false;
	void Start ()
	{
		water = GetComponent<tk2dSpriteAnimator>();
		landingSplash=false;
		takeOffSplash=false;
	}
	

	void Update () 
	{
		if(transform.localPosition.x < GameControl.TimePosition.x+0.18f) 
		{
			transform.Recycle();//回收对象
		}
		if(takeOffSplash)
		{
			water.Play("Water1");
			takeOffSplash = false;
		}
		if(landingSplash)
		{
			water.Play("Water1");
			landingSplash = false;
		}
	}
}
