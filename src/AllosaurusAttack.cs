/*
 * Each time its animator state is entered, damages the referenced player by 30 and sets the shared
 * damage flag, but only within 6 units.
 */
using UnityEngine;

public class AllosaurusAttack : StateMachineBehaviour {

	private PlayerStats playerStats;

	private int Attack = 30;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// The player's stats are found once through the AnimatorCreeps reference and then cached
		// for later entries.
		if(!playerStats){
			playerStats = animator.GetComponent<AnimatorCreeps>().referencePlayer.GetComponent<PlayerStats>();
		}
		if(Vector3.Distance(playerStats.transform.position, animator.transform.position) < 6f){
			MySingletonClass.Instance.isDamageTaken = true;
			playerStats.GetDamage(Attack);
		}
	}
}
