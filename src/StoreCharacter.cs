/*
 * Fills the store during Awake with one instance of each StoreCharacterProperties prefab under
 * Resources Store/Characters. Each instance is parented under this object and given a reference
 * back to it. UpdateStates asks every instance to refresh its buttons, and
 * StoreCharacterProperties.Selecionar calls it after a new choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreCharacter : MonoBehaviour {

	List<StoreCharacterProperties> characters;
	string pathStoreCharacter = "Store/Characters"; 

	// Use this for initialization
	void Awake () {
		characters = new List<StoreCharacterProperties> ();
		StoreCharacterProperties[] prefabs = Resources.LoadAll<StoreCharacterProperties> (pathStoreCharacter);
		foreach (StoreCharacterProperties prefab in prefabs) {
			StoreCharacterProperties character = Instantiate(prefab) as StoreCharacterProperties;
			// Passing false keeps the prefab's local position, rotation and scale rather than its
			// world values.
			character.transform.SetParent(this.gameObject.transform, false);
			character.store = this;
			characters.Add(character);
		}		
	}
	
	void Start () {
	}

	void Update () {
	}

	public void UpdateStates(){
		for (int i = 0; i < characters.Count; i++) {
			characters[i].HabilitaBotoes();
		}
	}
}
