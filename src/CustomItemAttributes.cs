using UnityEngine;

public class CustomItemAttributes : MonoBehaviour {

	/// <summary>
	/// Damage amount for this item, set per instance in the Inspector.
	/// </summary>
	public float Damage;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
