using UnityEngine;

/// <summary>
/// Holds no fields or behaviour; Start and Update do nothing.
/// </summary>
public class TestCameraControlScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
