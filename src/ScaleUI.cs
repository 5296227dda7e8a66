using UnityEngine;
using UnityEngine.UI;

public class ScaleUI : MonoBehaviour {

	private CanvasScaler cs;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		cs = GetComponent<CanvasScaler> ();
		// The reference resolution tracks the current screen size every frame, so a resize takes
		// effect at once.
		cs.referenceResolution = new Vector2(Screen.width, Screen.height);

	}
}
