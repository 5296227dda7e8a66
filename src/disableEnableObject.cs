/*
 * Sets the Canvas enabled state from flag at Start, and each disEnObject call flips it.
 */
using UnityEngine;

public class disableEnableObject : MonoBehaviour {

	public bool flag;
	// Use this for initialization
	void Start () {
		GetComponent<Canvas>().enabled = flag;
	}

	public void disEnObject(){
		flag = !flag;
		GetComponent<Canvas>().enabled = flag;
	}


}
