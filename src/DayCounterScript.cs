using UnityEngine;
using UnityEngine.UI;

public class DayCounterScript : MonoBehaviour {

	public int countDay;
	public bool isShow;
	private float timer;
	public Text dayText;
	private int Language;

	// Use this for initialization
	void Start () {
		// Language always starts at 1; it is private, so only code sets it.
		Language = 1;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
