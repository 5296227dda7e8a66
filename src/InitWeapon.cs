/*
 * Spawns one held item, a weapon or a torch, as a child at this object's pose, and destroys it on
 * unequip.
 */
using UnityEngine;

public class InitWeapon : MonoBehaviour {

	private GameObject itemEquiped;
	private bool isItemEquiped;
	private string tagWeapon;


	// Use this for initialization
	void Start () {

	}

	public void EquipWeapon(GameObject weapon){
		// Weapon and torch share this one slot, so any equip is ignored until an unequip clears
		// the flag.
		if(!isItemEquiped){
			isItemEquiped = true;
			itemEquiped = Instantiate(weapon, transform.position, transform.rotation);
			itemEquiped.transform.parent = transform;
		}

	}

	public void EquipTorch(GameObject torch){
		if(!isItemEquiped){
			isItemEquiped = true;
			itemEquiped = Instantiate(torch, transform.position, transform.rotation);
			itemEquiped.transform.parent = transform;
		}
		
	}



	/// <summary>
	/// Either unequip method destroys whichever item is held.
	/// </summary>
	public void UnEquipWeapon(){
		if(itemEquiped)
			Destroy(itemEquiped.gameObject);
		isItemEquiped = false;
	}

	public void UnEquipTorch(){
		if(itemEquiped)
			Destroy(itemEquiped.gameObject);
		isItemEquiped = false;
	}

}
