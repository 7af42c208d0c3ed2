/*
 * Places a difficulty-scaled number of chests at distinct random spawn points and hides the rest.
 * It then hides a fresh key copy inside the first chest and links that key to the gate.
 * ChestScript calls OpenChest on every opening and FoundKey when the chest holds an item. An
 * opened chest without an item may spawn fruit. Completion is detected by the base Challenge area
 * check.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Chest challenge.
/// </summary>
public class ChestChallenge : Challenge
{
	[SerializeField] private ChestScript[] chestList;

	[SerializeField] private GateKeyScript gate;

	[SerializeField] private GrabableItemScript KeyModel;
	
	[SerializeField] private Transform[] possiblePositions;
	
	[SerializeField] private AudioClip foundSound;
	[SerializeField] private AudioClip openSound;

	private GrabableItemScript Key;

	/// <summary>
	/// Overwritten in OnEnable before it is used.
	/// </summary>
	private int activeChests = 4;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	protected override void OnEnable()
	{
		ChallengeName = "Chest";
		
		base.OnEnable();

		// The gate is re-shown on every enable.
		gate.gameObject.SetActive(true);

		// With ChestsChallenges = 1 and GetDificulty(4) = 3, this gives 2 + min(1, 3) = 3 chests,
		// capped at chestList.Length.
		activeChests = Mathf.Min(chestList.Length, 2 + Mathf.Min(levelGenerator.ChestsChallenges, levelGenerator.GetDificulty(4)));
		// The counter is raised after use, so the next chest challenge can get one more chest.
		levelGenerator.ChestsChallenges++;
							   
		// Only the slots drawn so far are checked, so index 0 is free until it is drawn.
		// possiblePositions must hold at least activeChests entries, or this loop never ends.
		int[] previousList = new int[activeChests];
		for (int i = 0; i < activeChests; ++i)
		{
			int index = -1;
			
			do
			{
				index = UnityEngine.Random.Range(0, possiblePositions.Length);
			}
			while (previousList.Take(i).Contains(index));
			
			previousList[i] = index;
			chestList[i].transform.position = possiblePositions[index].position;
			chestList[i].gameObject.SetActive(true);
		}
		
		// Chests past the active count are hidden.
		for (int i = activeChests; i < chestList.Length; ++i)
		{
			chestList[i].gameObject.SetActive(false);
		}
		
		if (KeyModel != null)
		{
			// A new key copy is made on each enable.
			Key = (GrabableItemScript)Instantiate(KeyModel);
			// GateKeyScript matches the key by name, so the random suffix keeps this copy apart
			// from other keys.
			Key.gameObject.name = "Key" + UnityEngine.Random.Range(0, int.MaxValue).ToString();
			
			if (chestList.Length > 0)
			{
				gate.Key = Key;
				// The key always goes into the first chest. That chest is always active, since
				// activeChests is at least 1 whenever the list is non-empty.
				ChestScript rndChest = chestList[0];
				
				// The key stays invisible and untouchable until ChestScript turns these back on at
				// opening.
				Key.gameObject.GetComponentInChildren<SpriteRenderer>().enabled = false;
				Key.gameObject.GetComponentInChildren<Collider2D>().enabled = false;
				
				Key.transform.position = rndChest.transform.position;
				Key.transform.parent = rndChest.transform.parent;

				rndChest.dropItem = Key;
			}
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}
	
	public void OpenChest(ChestScript chest)
	{
		MusicManager.PlaySfx(openSound, 0.5f);
		
		if (chest.dropItem == null)
		{
			float rndNum = UnityEngine.Random.value;
			// An empty chest yields fruit half the time. Of those drops, 85% are type 0 and 15%
			// are type 1, so the overall chances are 42.5% and 7.5%.
			if (rndNum > 0.5f)
			{
				var itemType = UnityEngine.Random.value > 0.15f ? 0 : 1;
				levelGenerator.SpawnItem(ItemType.Fruta, chest.transform.position + Vector3.up * 0.5f, itemType);
			}
		}
	}
	
	public void FoundKey()
	{
		MusicManager.PlaySfx(foundSound);
	}
	
	/// <summary>
	/// Unlocks the challenge.
	/// </summary>
	protected override void UnlockChallenge()
	{
		base.UnlockChallenge();
	}
}
