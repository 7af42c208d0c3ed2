// The game scene and its prefabs: tiles, the five challenge rooms; the items come from Resources.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Game()
	{
		var musicManager = Music("game_music");
		var click = Clip("click", 0.3f);
		var toggleOn = Blank("toggle_on", 1, 0.5f);
		var toggleOff = Blank("toggle_off", 1, 0.5f);
		var cameraObject = Node("Camera");
		var view = cameraObject.AddComponent<Camera>();
		view.orthographicSize = 4.8f;
		view.aspect = 5.4f / 9.6f;
		var cameraCollider = Box(cameraObject, 5.4f, 9.6f, true);
		var generator = Node("Level").AddComponent<LevelGenerator>();

		var player = Node("Player", null, 0, -2);
		player.tag = "Player";
		Picture(player, "player", 0.5f, 0.5f);
		Box(player, 0.5f, 0.5f, false);
		var playerScript = player.AddComponent<PlayerScript>();
		Wire(playerScript, "levelGenerator", generator,
			"DustParticle", Particles("DustParticle", player, true),
			"ShieldParticle", Particles("ShieldParticle", player, false),
			"DashParticle", Particles("DashParticle", player, false));

		var wave = Node("Wave", null, 0, -12.71f);
		wave.tag = "Wave";
		var waveSprite = Picture(wave, "pororoca", 5.4f, 16);
		Box(wave, 5.4f, 16, false);
		var death = wave.AddComponent<DeathZoneScript>();

		var ui = Node("Canvas");
		var distance = MakeText("Distance", ui, "0.00 km");
		var fruits = MakeText("Fruits", ui, "0");
		var waveSlider = MakeSlider("WaveSlider", ui);
		var pauseObject = Node("PauseScreen", ui, 0, 0, false);
		var pauseButton = MakeButton("PauseButton", ui, musicManager.Click, () => pauseObject.SetActive(true));
		var pause = pauseObject.AddComponent<PauseScreen>();
		MakeButton("Resume", pauseObject, pause.ClickSound, () => pauseObject.SetActive(false));
		MakeButton("PauseMenu", pauseObject, pause.ClickSound, pause.GoToMainMenu);
		MakeButton("PauseRestart", pauseObject, pause.ClickSound, pause.RestartGame);
		Wire(pause, "levelGenerator", generator, "clickSound", click,
			"musicVolume", MakeSlider("MusicVolume", pauseObject), "sfxVolume", MakeSlider("SfxVolume", pauseObject),
			"vibrate", MakeToggle("Vibrate", pauseObject), "showTutorial", MakeToggle("ShowTutorial", pauseObject),
			"toggleOn", toggleOn, "toggleOff", toggleOff, "gameplayPauseButton", pauseButton);

		var facebook = Node("Facebook").AddComponent<FacebookScript>();
		Wire(Node("AdMob").AddComponent<GoogleAdMob>(), "adUnitId", "ca-app-pub-0000000000000000/0000000000");

		var gameOverObject = Node("GameOver", ui, 0, 0, false);
		var gameOver = gameOverObject.AddComponent<GameOverScreen>();
		var gameOverMenu = MakeButton("GameOverMenu", gameOverObject, gameOver.ClickSound, gameOver.GoToMainMenu, death.HideAd);
		MakeButton("GameOverRestart", gameOverObject, gameOver.ClickSound, gameOver.RestartGame, death.HideAd);
		var share = MakeButton("Share", gameOverObject, gameOver.ClickSound, facebook.Postar, death.HideAd);
		Wire(gameOver, "levelGenerator", generator, "clickSound", click, "btnFacebook", share.gameObject);
		Wire(death, "levelGenerator", generator, "gameOverScreen", gameOver, "gameoverAnimation", gameOverObject.AddComponent<Animation>(),
			"botaoPause", pauseButton.gameObject, "somAfogando", Clip("afogando", 2));

		var tutorial = Node("Tutorial", ui);
		var movement = Node("MovementTutorial", tutorial, 0, 0, false);
		MakeButton("MovementOk", movement, () => movement.SetActive(false));
		var clickTutorial = Node("ClickTutorial", tutorial, 0, 0, false);
		MakeButton("ClickOk", clickTutorial, () => clickTutorial.SetActive(false));
		Wire(tutorial.AddComponent<TutorialManager>(), "movementTutorial", movement.AddComponent<TutorialScreen>(),
			"clickTutorial", clickTutorial.AddComponent<TutorialScreen>(), "levelGenerator", generator,
			"clickTransform", Node("ClickPointer", clickTutorial).transform);

		var spawner = Node("Spawner").AddComponent<RandomScript>();
		spawner.listaPowerUps = new List<string> { "Prefabs/Velocidade", "Prefabs/Escudo" };
		spawner.listaObstaculos = new List<string> { "Prefabs/Tronco", "Prefabs/Pedra" };

		var sides = new Collider2D[] { Box(Node("LeftSide", null, -2.95f, 0), 0.5f, 9.6f, false), Box(Node("RightSide", null, 2.95f, 0), 0.5f, 9.6f, false) };
		var gate = GateRoom();
		Wire(generator, "pauseScreen", pause, "gameOverClose", gameOverMenu, "cameraCollider", cameraCollider,
			"wave", waveSprite, "waveSlider", waveSlider, "distanceText", distance, "frutaQtdeText", fruits,
			"backgrounds", new[] { Blank("fundo1", 5.4f, 2.56f), Blank("fundo2", 5.4f, 2.56f) },
			"foregrounds", new[] { Blank("margem1", 5.4f, 2.56f), Blank("margem2", 5.4f, 2.56f) },
			"backgroundBase", Tile("Background"), "foregroundBase", Tile("Foreground"),
			"challengePrefabs", new Challenge[] { gate, ChestRoom(), RiverRoom(), WallRoom(), CratesRoom() },
			"tutorialChallenge", gate,
			"itensBons", new[] { Resources.Load<ItemScript>("Prefabs/Velocidade"), Resources.Load<ItemScript>("Prefabs/Escudo") },
			"itensRuins", new[] { Resources.Load<ItemScript>("Prefabs/Tronco"), Resources.Load<ItemScript>("Prefabs/Pedra") },
			"itensFrutas", new[] { Resources.Load<ItemScript>("Prefabs/Acai"), Resources.Load<ItemScript>("Prefabs/Cupuacu") },
			"sideColliders", sides, "player", playerScript, "musicManager", musicManager);
	}

	static GameObject Particles(string name, GameObject parent, bool emit)
	{
		var go = Node(name, parent);
		go.AddComponent<ParticleEmitter>().emit = emit;
		return go;
	}

	static SpriteRenderer Tile(string name)
	{
		return Engine.Prefab(Picture(Node(name), name.ToLower(), 5.4f, 2.56f));
	}

	#region challenge rooms
	/// <summary>A room prefab: a 5.4 x 9.6 sprite, the challenge script and a CompletedArea trigger across its top.</summary>
	static T Room<T>(string name) where T : Challenge
	{
		var root = Node(name);
		Picture(root, name.ToLower(), 5.4f, 9.6f);
		var challenge = root.AddComponent<T>();
		challenge.ondeParar = 4.8f;
		challenge.tempoParaDesafio = 10;
		challenge.Musica = Clip(name.ToLower() + "_music", 60);
		var area = Node("CompletedArea", root, 0, 4.5f);
		Box(area, 5.4f, 0.6f, true);
		return Wire(challenge, "completedArea", area.AddComponent<CompletedArea>());
	}

	static LeverScript Lever(string name, Challenge room, float x, float y)
	{
		var go = Node(name, room.gameObject, x, y);
		Picture(go, "lever_off", 0.5f, 0.5f);
		Box(go, 1, 1, true);
		var lever = go.AddComponent<LeverScript>();
		lever.Som = Clip("lever", 0.3f);
		return Wire(lever, "onSprite", Blank("lever_on", 0.5f, 0.5f), "offSprite", Blank("lever_off", 0.5f, 0.5f), "challenge", room);
	}

	static Transform[] Spots(GameObject room, float[] xs, float[] ys)
	{
		var spots = new List<Transform>();
		foreach (var y in ys)
			foreach (var x in xs)
				spots.Add(Node("Spot" + spots.Count, room, x, y).transform);
		return spots.ToArray();
	}

	static Challenge GateRoom()
	{
		var room = Room<GateChallenge>("GateRoom");
		var levers = new LeverScript[4];
		for (int i = 0; i < levers.Length; i++)
			levers[i] = Lever("Lever" + (i + 1), room, -1.8f + 1.2f * i, -1);
		var gate = Node("Gate", room.gameObject, 0, 1);
		Picture(gate, "gate_closed", 5.4f, 0.5f);
		var opened = Node("GateOpened", room.gameObject, 0, 1);
		Wire(room, "leverList", levers, "gateCollider", Box(gate, 5.4f, 0.5f, false), "gateOpened", Picture(opened, "gate_opened", 5.4f, 0.5f));
		return Engine.Prefab(room);
	}

	static Challenge ChestRoom()
	{
		var room = Room<ChestChallenge>("ChestRoom");
		var chests = new ChestScript[4];
		for (int i = 0; i < chests.Length; i++)
		{
			var go = Node("Chest" + (i + 1), room.gameObject);
			Picture(go, "chest_closed", 0.6f, 0.6f);
			Box(go, 1, 1, true);
			chests[i] = Wire(go.AddComponent<ChestScript>(), "openSprite", Blank("chest_open", 0.6f, 0.6f), "chestChallenge", room);
		}
		var key = Engine.Prefab(Node("Key"));
		Picture(key, "key", 0.4f, 0.4f);
		Box(key, 0.4f, 0.4f, true);
		var gate = Node("KeyGate", room.gameObject, 0, 2.5f);
		Picture(gate, "gate_closed", 5.4f, 0.5f);
		Box(gate, 5.4f, 0.5f, false);
		var opened = Node("KeyGateOpened", room.gameObject, 0, 2.5f);
		var gateScript = gate.AddComponent<GateKeyScript>();
		gateScript.openedSprite = Picture(opened, "gate_opened", 5.4f, 0.5f);
		gateScript.openClip = Clip("gate_open", 0.5f);
		Wire(room, "chestList", chests, "gate", gateScript, "KeyModel", key.AddComponent<GrabableItemScript>(),
			"possiblePositions", Spots(room.gameObject, new[] { -1.8f, 0, 1.8f }, new[] { -1f, 0.5f }),
			"foundSound", Clip("found", 0.5f), "openSound", Clip("chest_open", 0.5f));
		return Engine.Prefab(room);
	}

	static Challenge RiverRoom()
	{
		var room = Room<RiverChallenge>("RiverRoom");
		var buttons = new OverButton[5];
		for (int i = 0; i < buttons.Length; i++)
		{
			var go = Node("RiverButton" + i, room.gameObject);
			Picture(go, "button_off", 0.6f, 0.6f);
			Box(go, 0.6f, 0.6f, true);
			buttons[i] = Wire(go.AddComponent<OverButton>(), "onSprite", Blank("button_on", 0.6f, 0.6f), "offSprite", Blank("button_off", 0.6f, 0.6f), "challenge", room);
			buttons[i].Index = i;
			buttons[i].Som = Clip("button", 0.3f);
		}
		var bridge = Node("Bridge", room.gameObject, 0, 2);
		for (int i = 0; i < 3; i++)
			Picture(Node("Plank" + (i + 1), bridge, -1.8f + 1.8f * i, 0), "plank", 1.8f, 0.8f);
		Wire(room, "buttons", buttons, "bridgeCollider", Box(bridge, 5.4f, 0.8f, false),
			"possiblePositions", Spots(room.gameObject, new[] { -1.8f, -0.6f, 0.6f, 1.8f }, new[] { -1.5f, 0 }));
		return Engine.Prefab(room);
	}

	static Challenge WallRoom()
	{
		var room = Room<WallChallenge>("WallRoom");
		var zone = Node("CrouchZone", room.gameObject, 0, -0.5f);
		Box(zone, 5.4f, 2, true);
		var wall = Node("Wall", room.gameObject, 0, 0.8f);
		Picture(wall, "wall", 5.4f, 0.4f);
		var crouch = Wire(zone.AddComponent<CrouchScript>(), "gateCollider", Box(wall, 5.4f, 0.4f, false));
		var gate = Node("WallGate", room.gameObject, 0, 2.5f);
		Picture(gate, "gate_closed", 5.4f, 0.5f);
		Wire(room, "lever1", Lever("WallLever", room, 1.8f, 1.6f), "gateCollider", Box(gate, 5.4f, 0.5f, false), "wallCollider", crouch);
		return Engine.Prefab(room);
	}

	static Challenge CratesRoom()
	{
		var room = Room<CaixoteChallenge>("CratesRoom");
		var ponte = Engine.Prefab(Node("Ponte"));
		Picture(ponte, "ponte", 0.64f, 0.64f);
		Box(ponte, 0.64f, 0.64f, false);
		var buraco = Engine.Prefab(Node("Buraco"));
		Picture(buraco, "buraco", 0.64f, 0.64f);
		Box(buraco, 0.64f, 0.64f, false);
		Wire(buraco.AddComponent<BuracoScript>(), "spriteNoBuraco", Blank("ponte_cheia", 0.64f, 0.64f));
		var caixa = Engine.Prefab(Node("Caixa"));
		caixa.tag = "caiNoBuraco";
		Picture(caixa, "caixa", 0.6f, 0.6f);
		Box(caixa, 0.6f, 0.6f, false);
		Wire(Node("PonteDinamica", room.gameObject).AddComponent<PonteDinamica>(), "ponte", ponte, "buraco", buraco, "caixa", caixa);
		return Engine.Prefab(room);
	}
	#endregion
}
