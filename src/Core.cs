/*
 * Holds fade settings. Start nudges alpha by one frame's step, and BeginFade only records a
 * direction and returns fadeSpeed.
 */
using UnityEngine;

public class Core : MonoBehaviour {
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.8f;
	private int drawDepth = -1000;
	
	private float alpha = 1.0f;
	private int fadeDir = -1;

	void Start() {
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
	}

	public float BeginFade (int direction) {
		fadeDir = direction;
		return fadeSpeed;
	}
	
	public void setFade(){
		BeginFade(-1);
	}
}
