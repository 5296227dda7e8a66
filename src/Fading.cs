/*
 * Stores fade settings, and after each level load resets the fade direction to -1 through
 * BeginFade.
 */
using UnityEngine;

public class Fading : MonoBehaviour {

	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.8f;
	private int drawDepth = -1000;

	private float alpha = 1.0f;
	private int fadeDir = -1;

	public float BeginFade (int direction) {
		fadeDir = direction;
		return fadeSpeed;
	}
	
	void OnLevelWasLoaded() {
		BeginFade(-1);
	}
}
