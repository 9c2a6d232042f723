using UnityEngine;

public class Cloud : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.left * 1 * Time.deltaTime);
		if (transform.localPosition.x < -2f) {
			// Wraps from -2 to 9, an 11-unit loop that takes 11 seconds at 1 unit per second.
			transform.localPosition=new Vector3(9f, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
