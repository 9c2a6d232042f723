/*
 * Chooses, once in Awake, how the tk2dCamera on the same object scales its view, based on the
 * screen's pixel width and height.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	private tk2dCamera mainCamera;
	public static CameraController instance;
	void Awake() {
		mainCamera = gameObject.GetComponent<tk2dCamera>();
		// Both branches write the first entry of resolutionOverride, so that array must hold at
		// least one element.
		if (camera.pixelWidth/camera.pixelHeight >= 0.6666667f) {
			mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
		} else {
			mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
