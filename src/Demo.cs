/*
 * Draws two test buttons on every GUI pass that send a fixed share text or open feedback through
 * EasySDK, and on Android calls its exit when Escape is released.
 */
using UnityEngine;

public class Demo : MonoBehaviour
{
	void OnGUI()
	{
		if (GUI.Button(new Rect(200, 0, 150, 80), "Share"))
		{
			EasySDK.CallShare("分享内容", "标题");
		}
		if (GUI.Button(new Rect(200, 90, 150, 80), "Feedback"))
		{
			EasySDK.CallFeedBack();
		}
	}
	void Update()
	{
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
		{
			EasySDK.CallExit();
		}
	}
}
