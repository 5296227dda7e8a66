/*
 * Reads the TypeHolder on the same object at Awake. Once seen by a camera, this component disables
 * itself. Once no camera sees it, the whole object is deactivated, and nothing here turns it back
 * on.
 */
using UnityEngine;



public class VisInvisController : MonoBehaviour {

	public bool isVisible = false;
	public float obj;
	private TypeHolder th;

	// Use this for initialization
	void Awake () {
	th = GetComponent<TypeHolder> ();
		switch(th.nameObject){
		case ("Creep"):
			switch(th.Serial){
			case (1):
				break;
			case(2):
				break;
			case(3):
				break;
			case(4):
				
				break;
			}
			break;
		case("Tree"):
			switch(th.Serial){
			case (1):
				break;
			case(2):
				break;
			case(3):
				break;
			}
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnBecameVisible(){
		this.enabled = false;
	}

	void OnBecameInvisible(){
		Debug.Log ("OnBecameInvisible" + this.gameObject);
		isVisible = false;
		this.gameObject.SetActive(false);
	}
}
