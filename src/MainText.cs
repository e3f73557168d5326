using UnityEngine;

public class MainText : MonoBehaviour {
	public Transform camera;
	// Use this for initialization
	void Start () {
		// Turns only once at start, so later camera moves are not followed.
		transform.LookAt (camera);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
