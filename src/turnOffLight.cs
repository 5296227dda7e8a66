/*
 * Switches between day and night every 300 seconds of level time. By day it raises light intensity
 * by 0.0001 per frame while below 1; otherwise it lowers it by the same step.
 */
using UnityEngine;

public class turnOffLight : MonoBehaviour {
	
	private bool isDay;
	private float timer;
	private Light _light;
	
	private void Start() {
		this._light = GetComponent<Light>();
	}
	
	private void Update() {
		if (this.timer + 300f <= Time.timeSinceLevelLoad) {
			this.timer = Time.timeSinceLevelLoad;
			this.isDay = !this.isDay;
		}
		
		if (this.isDay && this._light.intensity < 1f) {
			this._light.intensity += 0.0001f;
		} else {
			this._light.intensity -= 0.0001f;
		}
		
	}
	
}
