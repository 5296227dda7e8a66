/*
 * Warms a pot by one degree per second while it overlaps a FirePlace trigger. While the player
 * overlaps it, the player's cooking button is shown and this pot is registered as the player's
 * current pot; leaving clears both.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Collider))]
public class CookingSystem : MonoBehaviour {

	public static int maxTemperature = 300;
	public int temperature;
	private bool onFire;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(PotWarming());
	}

	void OnTriggerEnter(Collider collider){
		if(collider.CompareTag("FirePlace")){
			onFire = true;
		}
		Debug.Log("cooking " + collider);
			if(collider.CompareTag("Player")){
				MySingletonClass.Instance.referencePlayer.GetComponent<PlayerEquipSystemBark>().cookingButton.SetActive(true);
				MySingletonClass.Instance.referencePlayer.GetComponent<PlayerEquipSystemBark>().cookingPot = this.gameObject;
			}
	}

	/// <summary>
	/// Runs for the object's whole lifetime, starting from Start. The cap check stops at
	/// maxTemperature, so a pot starting at 0 needs 300 seconds on the fire to reach the top.
	/// </summary>
	private IEnumerator PotWarming(){
		while(true){
			if(onFire && temperature < maxTemperature){
				temperature++;
			}
		yield return new WaitForSeconds(1);
		}
	}

	void OnTriggerExit(Collider collider){
		if(collider.CompareTag("FirePlace")){
			onFire = false;
		}
			if(collider.CompareTag("Player")){
				MySingletonClass.Instance.referencePlayer.GetComponent<PlayerEquipSystemBark>().cookingButton.SetActive(false);
				MySingletonClass.Instance.referencePlayer.GetComponent<PlayerEquipSystemBark>().cookingPot = null;
		}
	}
}
