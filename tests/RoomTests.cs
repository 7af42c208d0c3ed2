/*
 * Plays each room type by narrowing the level's challengePrefabs to that type and stepping frames
 * until an unsolved room arrives. The player is then driven with move, tap and swipe commands, and
 * WalkOut checks the common exit. The rule tests instead instantiate a prefab directly and check
 * how many parts it turns on. That number depends on difficulty, set through the distance, and on
 * the level's count of earlier rooms of the type, which each new room raises by one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests : Harness
{
	/// <summary>
	/// Set by StartRun, so every helper here needs StartRun (or ReachRoom) first.
	/// </summary>
	LevelGenerator level;

	/// <summary>Plays a run whose only room is T until the room stops on screen.</summary>
	T ReachRoom<T>() where T : Challenge
	{
		StartRun();
		SetField(level, "challengePrefabs", Prefab<T>());
		// DesafioResolvido stays true while no room is pending, so this steps frames until one
		// arrives. The assert fails if none has come within 1000 frames.
		for (int i = 0; i < 1000 && level.DesafioResolvido; i++) Engine.Frame();
		Assert.False(level.DesafioResolvido);
		return Assert.IsType<T>(level.DesafioAtual);
	}

	T[] Prefab<T>() where T : Challenge { return ((Challenge[])Field(level, "challengePrefabs")).OfType<T>().ToArray(); }

	/// <summary>A room made from its prefab in a running game, at the given difficulty.</summary>
	T MakeRoom<T>(float difficulty) where T : Challenge
	{
		// Assumes a difficulty of 1 plus distance / 3: difficulty 4 gives a distance of 9.
		Util.distanciaPercorrida = (difficulty - 1) * 3;
		// The frame before lets the level take up the distance. The frame after lets the new room
		// set up its parts before they are checked.
		Run("wait 0.04");
		var room = (T)Object.Instantiate(Prefab<T>()[0]);
		Run("wait 0.04");
		return room;
	}

	void StartRun() { level = StartGame(false); }

	static void MoveTo(Component target)
	{
		// Puts the player right on the target, and the short wait lets the contact be handled.
		Run("move Player " + target.transform.position.x + " " + target.transform.position.y, "wait 0.04");
	}

	/// <summary>Walks into the CompletedArea: the room is cleared, and once it has left the screen items come again.</summary>
	void WalkOut(Challenge room)
	{
		var music = Get<MusicManager>("MusicManager");
		var y = room.transform.position.y;
		Run("swipe up 4", "wait 0.1");
		Assert.True(level.DesafioResolvido);
		// After clearing, the speed is -2.4, the count of solved rooms is 1, and the default music
		// plays again.
		Assert.Equal(-2.4f, level.Speed, 3);
		Assert.Equal(1, level.DesafiosResolvidos);
		Assert.Same(music.DefaultMusic, music.audio.clip);
		Assert.True(music.audio.isPlaying);
		Run("wait 1");
		Assert.True(room.transform.position.y < y - 2);
		Run("wait 5.5");
		// By 6.5 s after clearing, the room has scrolled away and been destroyed, and new items
		// come from above.
		Assert.True(room == null);
		Assert.Contains((List<ItemScript>)Field(level, "itemsSpawned"), item => item.gameObject.activeSelf && item.transform.position.y > 3);
	}

	[Fact]
	public void GateOpensWhenItsLeverIsPressedAndStaysOpen()
	{
		var gate = ReachRoom<GateChallenge>();
		// Exactly one lever is active in this first gate.
		var lever = Assert.Single(gate.LeverList, l => l.gameObject.activeSelf);
		MoveTo(lever);
		Run("tap");
		Assert.True(lever.IsPressed);
		Assert.True(Find("GateOpened").activeSelf);
		Assert.False(Find("Gate").activeSelf);
		Run("wait 2");
		// One tap presses the lever and opens the gate, which is still open 2 s later.
		Assert.True(lever.IsPressed && Find("GateOpened").activeSelf);
		WalkOut(gate);
	}

	[Fact]
	public void ChestHoldsTheKeyThatOpensTheGate()
	{
		var room = ReachRoom<ChestChallenge>();
		var chests = (ChestScript[])Field(room, "chestList");
		Assert.Equal(2, chests.Count(c => c.gameObject.activeSelf));
		var key = chests[0].dropItem;
		Assert.False(key.GetComponent<SpriteRenderer>().enabled);
		MoveTo(chests[1]);
		Run("tap", "wait 0.5");
		Assert.True(chests[1].isOpen);
		// Opening the other chest leaves the key hidden.
		Assert.False(key.GetComponent<SpriteRenderer>().enabled);
		MoveTo(chests[0]);
		Run("tap", "wait 0.04");
		Assert.True(chests[0].isOpen);
		Assert.Same(Find("Player").transform, key.transform.parent);
		// Opening chests[0] makes its key ride 0.8 above the player as a child of the player.
		Assert.Equal(Find("Player").transform.position.y + 0.8f, key.transform.position.y, 3);
		Run("swipe up 1.2");
		Assert.False(Find("KeyGate").activeSelf);
		// Carrying the key up for 1.2 s opens the key gate.
		Assert.True(Find("KeyGateOpened").activeSelf);
		WalkOut(room);
	}

	[Fact]
	public void RiverBridgeLowersWhenTheButtonsAreTakenInOrder()
	{
		var room = ReachRoom<RiverChallenge>();
		var buttons = (OverButton[])Field(room, "buttons");
		var bridge = (Collider2D)Field(room, "bridgeCollider");
		Assert.Equal(2, buttons.Count(b => b.gameObject.activeSelf));
		Assert.DoesNotContain(bridge.GetComponentsInChildren<SpriteRenderer>(), plank => plank.enabled);
		MoveTo(buttons[0]);
		MoveTo(buttons[1]);
		Assert.False(bridge.enabled);
		// Stepping on both buttons in order drops the bridge collider and shows every plank.
		Assert.All(bridge.GetComponentsInChildren<SpriteRenderer>(), plank => Assert.True(plank.enabled));
		Assert.Contains("Bridge lowered", log.ToString());
		WalkOut(room);
	}

	[Fact]
	public void WallIsPassedCrouchingAndTheLeverPastItOpensTheGate()
	{
		var room = ReachRoom<WallChallenge>();
		var player = Find("Player");
		var wall = (Collider2D)Field(Find("CrouchZone").GetComponent<CrouchScript>(), "gateCollider");
		Run("swipe up 0.3", "wait 0.04", "tap");
		Assert.False(wall.enabled);
		Assert.False(player.GetComponent<Collider2D>().enabled);
		// A short swipe and a tap inside the crouch zone crouch the player, with both the wall's
		// and the player's colliders off.
		Assert.True(player.GetComponent<Animator>().GetBool("IsCrouching"));
		Run("swipe up 1.5", "tap");
		Assert.True(player.GetComponent<Collider2D>().bounds.min.y > wall.bounds.max.y);
		Assert.True(wall.enabled && player.GetComponent<Collider2D>().enabled);
		// Past the wall, a tap stands the player up above it with both colliders on.
		Assert.False(player.GetComponent<Animator>().GetBool("IsCrouching"));
		Run("swipe right 0.9", "tap");
		Assert.True(Find("WallLever").GetComponent<LeverScript>().IsPressed);
		// The lever right of the wall opens the wall gate by turning off its collider and sprite.
		Assert.False(Find("WallGate").GetComponent<Collider2D>().enabled);
		Assert.False(Find("WallGate").GetComponent<SpriteRenderer>().enabled);
		Assert.True(wall.enabled && player.GetComponent<Collider2D>().enabled);
		Assert.False(player.GetComponent<Animator>().GetBool("IsCrouching"));
		WalkOut(room);
	}

	[Fact]
	public void CrateFillsAHoleAndOpensTheBridgeBesideIt()
	{
		var room = ReachRoom<CaixoteChallenge>();
		var crate = room.GetComponentsInChildren<Transform>().Single(t => t.name.StartsWith("caixa"));
		// The crate's name holds its column at index 5, and its hole is named that column plus
		// "-1".
		var column = crate.name.Substring(5, 1);
		var hole = Find(column + "-1");
		Assert.NotNull(hole.GetComponent<BuracoScript>());
		Run("move " + crate.name + " " + hole.transform.position.x + " " + hole.transform.position.y, "wait 0.04");
		Assert.True(crate == null);
		Assert.True(hole.GetComponent<BuracoScript>().estaCheio);
		Assert.Contains("ponte", hole.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(hole.GetComponent<Collider2D>().isTrigger);
		// The crate is used up, the hole shows a bridge sprite, and the hole and the tile above it
		// become triggers.
		Assert.True(Find(column + "-2").GetComponent<Collider2D>().isTrigger);
		WalkOut(room);
	}

	[Fact]
	public void LeverCountGrowsWithEarlierRoomsCappedByDifficultyAndHoldTimeFollowsIt()
	{
		StartRun();
		GateChallenge gate = null;
		// Each triple is earlier lever rooms, difficulty and active levers: (0, 1) gives 1 lever,
		// (3, 2) gives 3, and (9, 15) gives 4.
		foreach (var rule in new[] { new[] { 0, 1, 1 }, new[] { 3, 2, 3 }, new[] { 9, 15, 4 } })
		{
			if (gate) Object.Destroy(gate.gameObject);
			level.LeverChallenges = rule[0];
			gate = MakeRoom<GateChallenge>(rule[1]);
			var active = gate.LeverList.Where(l => l.gameObject.activeSelf).ToArray();
			Assert.Equal(rule[2], active.Length);
			// Hold time is 1.5 s per active lever: 4 levers give 6 s.
			Assert.All(active, l => Assert.Equal(rule[2] * 1.5f, l.holdTime));
			Assert.Equal(rule[0] + 1, level.LeverChallenges);
		}
		var lever = gate.LeverList[0];
		MoveTo(lever);
		Run("tap", "wait 5.9");
		Assert.True(lever.IsPressed);
		Assert.False(Find("GateOpened").activeSelf);
		Run("wait 0.2");
		// With 4 levers, the single lever held for 6 s is still pressed at 5.9 s and released by
		// 6.1 s; the gate stays shut.
		Assert.False(lever.IsPressed);
	}

	[Fact]
	public void ChestCountGrowsWithEarlierRoomsCappedByDifficultyAndChests()
	{
		StartRun();
		ChestChallenge room = null;
		// Triples as for levers: (0, 1) gives 2 chests, (1, 3) gives 3, and (5, 4) gives 4.
		foreach (var rule in new[] { new[] { 0, 1, 2 }, new[] { 1, 3, 3 }, new[] { 5, 4, 4 } })
		{
			if (room) Object.Destroy(room.gameObject);
			level.ChestsChallenges = rule[0];
			room = MakeRoom<ChestChallenge>(rule[1]);
			Assert.Equal(rule[2], ((ChestScript[])Field(room, "chestList")).Count(c => c.gameObject.activeSelf));
			Assert.Equal(rule[0] + 1, level.ChestsChallenges);
		}
	}

	[Fact]
	public void RiverButtonTakenOutOfOrderResetsThemAll()
	{
		StartRun();
		level.ButtonsChallenges = 1;
		var room = MakeRoom<RiverChallenge>(2);
		var buttons = (OverButton[])Field(room, "buttons");
		// One earlier button room at difficulty 2 gives 3 buttons.
		Assert.Equal(3, buttons.Count(b => b.gameObject.activeSelf));
		MoveTo(buttons[0]);
		MoveTo(buttons[2]);
		// Stepping on button 2 before button 1 releases all of them.
		Assert.DoesNotContain(buttons, b => b.IsPressed);
		MoveTo(buttons[0]);
		MoveTo(buttons[1]);
		// Only the last button of the order drops the bridge.
		Assert.True(((Collider2D)Field(room, "bridgeCollider")).enabled);
		MoveTo(buttons[2]);
		Assert.False(((Collider2D)Field(room, "bridgeCollider")).enabled);
	}

	[Fact]
	public void CratePuzzleTierFollowsDistanceAndLevel()
	{
		StartRun();
		// distance, level before, crates in each layout of the tier chosen, level after
		foreach (var rule in new[] { new[] { 0, 0, 1, 1 }, new[] { 5, 0, 1, 1 }, new[] { 2, 3, 1, 1 }, new[] { 4, 1, 3, 2 }, new[] { 7, 2, 4, 3 }, new[] { 10, 3, 6, 3 } })
		{
			Util.distanciaPercorrida = rule[0];
			Util.CaixoteChallengeLevel = rule[1];
			var room = (Challenge)Object.Instantiate(Prefab<CaixoteChallenge>()[0]);
			Assert.Equal(rule[2], room.GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("caixa")));
			Assert.Equal(rule[3], Util.CaixoteChallengeLevel);
			Object.Destroy(room.gameObject);
			// The short wait lets the destroyed room go before the next copy is made.
			Run("wait 0.02");
		}
	}

	[Fact]
	public void AFilledHoleOpensTheBridgeTilesBesideIt()
	{
		StartRun();
		var builder = Prefab<CaixoteChallenge>()[0].GetComponentInChildren<PonteDinamica>();
		var names = new[] { "2-1", "1-1", "3-1", "2-2", "2-0", "6-3", "5-3", "6-4" };
		var tiles = new Dictionary<string, GameObject>();
		for (int i = 0; i < names.Length; i++)
		{
			// Tiles come from the builder's own hole and bridge prefabs and are named column-row,
			// in one row at y 3 whatever their names.
			var tile = (GameObject)Object.Instantiate((GameObject)Field(builder, names[i] == "2-1" || names[i] == "6-3" ? "buraco" : "ponte"), new Vector3(-2 + i * 0.6f, 3), Quaternion.identity);
			tile.name = names[i];
			tiles[names[i]] = tile;
		}
		Object.Instantiate((GameObject)Field(builder, "caixa"), tiles["2-1"].transform.position, Quaternion.identity);
		Object.Instantiate((GameObject)Field(builder, "caixa"), tiles["6-3"].transform.position, Quaternion.identity);
		Run("wait 0.04");
		var opened = names.Where(name => tiles[name].GetComponent<Collider2D>().isTrigger).ToArray();
		// The hole at 2-1 opens with 1-1, 3-1 and 2-2 but not 2-0. The hole at 6-3 opens with 5-3
		// but not 6-4.
		Assert.Equal(new[] { "2-1", "1-1", "3-1", "2-2", "6-3", "5-3" }, opened);
	}
}
