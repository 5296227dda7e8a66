/*
 * Shows the player's sleep icon while a Player-tagged collider is inside this trigger, and hides
 * it when that collider leaves.
 */
using UnityEngine;

public class BedTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider _collider){
		if(_collider.CompareTag("Player")){
			_collider.GetComponent<PlayerEquipSystemBark>().SleepIcon.SetActive(true);
		}
	}
	
	void OnTriggerExit(Collider _collider){
		if(_collider.CompareTag("Player")){
			_collider.GetComponent<PlayerEquipSystemBark>().SleepIcon.SetActive(false);
		}
	}
}
