/*
 * Pooled stone obstacle: after a stone is hit, the one 1.5 tiles (±0.1) ahead of the player shows
 * its miss sprite once Dolphin.disappearEnabled is also set, and it recycles when over 2 units
 * behind.
 */
using UnityEngine;
using UMGAL;

public class Shone : MonoBehaviour {

	public static bool animEnabled = false;
	tk2dSprite shone;

	void Start () 
	{
		animEnabled = false;
		shone = GetComponent<tk2dSprite>();
	}
	
	
	void Update () 
	{
		if((Dolphin.disappearEnabled == true)&& animEnabled == true)
		{
			if((transform.localPosition.x >= GameControl.TimePosition.x+1.5f*GameControl.distance-0.1f)&&(transform.localPosition.x <= GameControl.TimePosition.x+1.5f*GameControl.distance+0.1f))
			{
				shone.SetSprite("石头miss");
			}
		}
		
		if (transform.localPosition.x < GameControl.TimePosition.x -2) 
		{
			transform.Recycle();//回收对象
		}
	}
}
