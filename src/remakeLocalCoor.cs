/*
 * Each frame, when the matching flag is set, overwrites local position from x, y and z, and local
 * rotation from the raw quaternion parts ax, ay, az and aw.
 */
using UnityEngine;

public class remakeLocalCoor : MonoBehaviour {
	
	public float x;
	public float y;
	public float z;
	public float ax;
	public float az;
	public float ay;
	public float aw;
	
	public bool isCanChangelocalPos;
	public bool isCanChangelocalRot;
	
	private void Start() {
	}
	
	private void Update() {
		if (this.isCanChangelocalPos) {
			transform.localPosition = new Vector3(this.x, this.y, this.z);
		}
		
		if (this.isCanChangelocalRot) {
			// The four values are used as given, without normalising.
			transform.localRotation = new Quaternion(this.ax, this.ay, this.az, this.aw);
		}
		
	}
	
}
