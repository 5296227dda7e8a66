using UnityEngine;

/// <summary>
/// The only method is an empty Start, so this component does nothing at run time.
/// </summary>
public class IOS_Disabler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
