using UnityEngine;

/// <summary>
/// Holds no fields or behaviour; Start and Update are empty.
/// </summary>
public class BowScript : MonoBehaviour {

	// Use this for initialization
	private void Start() {

	}
	
	// Update is called once per frame
	private void Update() {
	
	}
}
