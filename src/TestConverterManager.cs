using UnityEngine;

public class TestConverterManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// ShowInventory and ShowCraftSystem have empty bodies; calling them has no effect.
	/// </summary>
	public void ShowInventory(){

	}

	public void ShowCraftSystem(){

	}

}
