/*
 * Counts hits from an attacking hero's weapon. A Bush breaks on the fourth hit, spawning the stick
 * prefab at its pose and destroying itself.
 */
using UnityEngine;

public class Vegetation : MonoBehaviour {

	private int countOfKick;
	public enum TypeOfVegetation { Bush, Tree };
	public TypeOfVegetation _TOV;
	public GameObject stickPrefab;
	private int curCount;

	// Use this for initialization
	void Start () {
		switch(_TOV){
		case (TypeOfVegetation.Bush):
			countOfKick = 4;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		// A hit counts only when the entering collider is tagged weapon and its parent hero is in
		// the attack state.
		if(col.gameObject.GetComponentInParent<TestSoldierAttack>()._heroStat == TestSoldierAttack.HeroState.attack && col.gameObject.CompareTag("weapon")){
			curCount++;
			if(curCount == countOfKick){
				Instantiate(stickPrefab, transform.position, transform.rotation);
				Destroy(this.gameObject);
			}
		}
	}

}
