/*
 * Deals 1000 damage to any Player-tagged collider that enters this trigger.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour {

	void OnTriggerEnter(Collider _collider){
		if(_collider.CompareTag("Player")){
			_collider.GetComponent<PlayerStats>().GetDamage(1000);
		}
	}
}
