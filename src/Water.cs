using UnityEngine;
using UMGAL;

public class Water : MonoBehaviour {

	tk2dSpriteAnimator water;
	public static bool b=false;
	public static bool a=false;
	void Start ()
	{
		water = GetComponent<tk2dSpriteAnimator>();
		a=false;
		b=false;
	}
	

	void Update () 
	{
		// Water is recycled earlier than obstacles, at 0.18 ahead of the controller.
		if(transform.localPosition.x < GameControl.TimePosition.x+0.18f) 
		{
			transform.Recycle();//回收对象
		}
		// Both flags play the same animation once, then clear themselves.
		if(b)
		{
			water.Play("Water1");
			b = false;
		}
		if(a)
		{
			water.Play("Water1");
			a = false;
		}
	}
}
