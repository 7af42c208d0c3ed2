/*
 * Plays runs of the game scene through text commands (wait, swipe, tap, key, click, slider,
 * toggle, focus, move, quit). Each run starts from StartGame, which restarts with a fixed random
 * seed and the tutorial on or off. Private state is read and replaced through reflection with
 * Field and SetField. Outside services are checked only by the lines they write to the captured
 * log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Harness
{
	/// <summary>
	/// Looked up again on each read, so it follows the player.
	/// </summary>
	static Vector3 PlayerAt { get { return Find("Player").transform.position; } }

	[Fact]
	public void TheRunScrollsReusedTilesCountsKilometresAndStopsAtARoomWithItsMusic()
	{
		var level = StartGame(false);
		var tiles = (List<SpriteRenderer>)Field(level, "backgroundRenderers");
		Assert.Equal(6, tiles.Count);
		var lowest = tiles[0];
		var y = lowest.transform.position.y;
		Run("wait 1");
		// One second moves the tiles down 2 units, which matches a level Speed of -2. The last
		// argument compares to one decimal.
		Assert.Equal(y - 2, lowest.transform.position.y, 1);
		Run("wait 4");
		Assert.Equal(6, tiles.Count);
		// The tile count is unchanged, and the lowest tile is now above its start, so tiles are
		// moved back up rather than created.
		Assert.True(lowest.transform.position.y > y);
		Assert.Equal(Util.distanciaPercorrida.ToString("0.00") + " km", Get<Text>("Distance").text);
		// After 5.1 s of play the distance is about 0.1 km, shown with two decimals plus " km".
		Assert.InRange(Util.distanciaPercorrida, 0.09f, 0.11f);
		Assert.True(level.Dificuldade > 1);
		Assert.InRange(Get<Slider>("WaveSlider").value, 0.1f, 0.9f);

		Run("wait 10");
		var room = level.DesafioAtual;
		Assert.NotNull(room);
		Assert.False(level.DesafioResolvido);
		y = room.transform.position.y;
		// By about 15 s an unsolved room has arrived at y 0 (checked to whole units), and the next
		// assert shows it no longer scrolls.
		Assert.Equal(0, y, 0);
		Run("wait 1");
		Assert.Equal(y, room.transform.position.y);
		// No active item is high on screen while the room waits.
		Assert.DoesNotContain((List<ItemScript>)Field(level, "itemsSpawned"), item => item.gameObject.activeSelf && item.transform.position.y > 5);
		var roomMusic = (AudioSource)Field(Get<MusicManager>("MusicManager"), "sourceTemp");
		Assert.Same(room.Musica, roomMusic.clip);
		Assert.True(roomMusic.isPlaying);
		// Room music plays on the manager's private sourceTemp at full volume.
		Assert.Equal(1f, roomMusic.volume);
		Run("key escape", "slider MusicVolume 0.5");
		Assert.Equal(0.5f, roomMusic.volume, 3);
		// From the pause screen, the music slider sets the room source to 0.5, while the manager's
		// own source stays at 0 during the room.
		Assert.Equal(0f, Find("MusicManager").audio.volume);
	}

	[Fact]
	public void PowerUpsSpeedUpOrShieldForTheirTimeAndTheWaveTakesObstacles()
	{
		var level = StartGame(false);
		var wave = (float)Field(level, "pororocaValue");
		level.SpawnItem(ItemType.Bom, PlayerAt, 0);
		Run("wait 0.1");
		// Speed-up (variant 0) doubles the scroll to -4. It ends between 2.1 and 5.1 s later, with
		// the wave value risen meanwhile.
		Assert.Equal(-4f, level.Speed);
		Assert.True(Find("DashParticle").particleEmitter.emit);
		Run("wait 2");
		Assert.True((float)Field(level, "pororocaValue") > wave);
		Run("wait 3");
		Assert.Equal(-2f, level.Speed);
		Assert.False(Find("DashParticle").particleEmitter.emit);

		level.SpawnItem(ItemType.Bom, PlayerAt, 1);
		Run("wait 0.1");
		Assert.True(Util.Invencivel);
		Assert.True(Find("ShieldParticle").particleEmitter.emit);
		Run("wait 5");
		Assert.False(Util.Invencivel);
		// Variant 1 shields the player through Util.Invencivel for about 5 s.
		Assert.False(Find("ShieldParticle").particleEmitter.emit);

		level.SpawnItem(ItemType.Ruim, new Vector3(2.3f, -4.4f), 1);
		var obstacle = ((List<ItemScript>)Field(level, "itemsSpawned")).First(item => item.transform.position.x == 2.3f);
		Run("wait 0.1");
		Assert.False(obstacle.gameObject.activeSelf);
		// The obstacle is found by its exact x. It goes inactive within 0.1 s while still above
		// -4.8.
		Assert.True(obstacle.transform.position.y > -4.8f);
	}

	[Fact]
	public void TouchingTheWaveOrARoomRunningOutOfTimeEndsTheRun()
	{
		BestScore.SaveFrutas(10).MoveNext();
		var level = StartGame(false);
		level.SpawnItem(ItemType.Fruta, PlayerAt, 0);
		// Swiping down for 1.5 s reaches the wave, and the further 1.5 s lets the game over
		// settle.
		Run("swipe down 1.5", "wait 1.5");
		Assert.True(Util.GameOver);
		Assert.Equal(Util.distanciaPercorrida, PlayerPrefs.GetFloat("bestRun"));
		// The run becomes the best run on empty prefs, and its one fruit is added to the saved 10,
		// giving 11.
		Assert.Equal(11, BestScore.RecoverFrutas());
		var text = log.ToString();
		// The score posted is the distance times 100, rounded: 0.123 km would post 12.
		Assert.Contains("FB.API: POST local-user/scores?score=" + Mathf.RoundToInt(Util.distanciaPercorrida * 100), text);
		Assert.Contains("Ad service: show banner", text);
		Assert.Contains("Handheld.Vibrate", text);
		Assert.Contains("GA design event: GameOver:Fruits = 1", text);
		Assert.Contains(Find("MusicManager").GetComponentsInChildren<SoundEffect>(), sfx => sfx.Clip.name == "afogando");
		Assert.Equal(0f, Find("Wave").transform.position.y);
		Assert.True(Find("GameOver").activeSelf);
		Assert.False(Find("PauseButton").activeSelf);

		level = StartGame(false);
		Run("wait 15", "move Player 0 3.5", "wait 9");
		Assert.False(Util.GameOver);
		Run("wait 2");
		// With the player at y 3.5, the run is still alive at 24.1 s and over by 26.1 s, with
		// MortoNoDesafio set.
		Assert.True(Util.GameOver && level.MortoNoDesafio);
		Assert.Contains("GA design event: GameOver:DiedOnChallenge:" + level.DesafioAtual.ChallengeName, log.ToString());
	}

	[Fact]
	public void GameOverScreenSharesTheDistanceAndLeavesThroughTheWave()
	{
		PlayerPrefs.SetFloat("bestRun", 99);
		StartGame(false);
		Run("wait 2", "swipe down 1.5", "wait 1.5");
		// A best of 99 makes this run no record, and Share must still be interactable.
		Assert.True(Get<Button>("Share").interactable);
		Run("click Share");
		var text = log.ToString();
		Assert.Contains("FB.Login: local-user", text);
		Assert.Contains("by " + Util.distanciaPercorrida.ToString("0.00") + " kilometers", text);
		Assert.Contains("Ad service: hide banner", text);
		Run("key escape", "wait 1.1");
		// Escape on the game over screen leaves for the menu within 1.1 s.
		Assert.Equal("menu", Application.loadedLevelName);

		StartGame(false);
		Run("swipe down 1.5", "wait 1.5", "click GameOverRestart", "wait 1.1");
		Assert.Equal("game", Application.loadedLevelName);
		Assert.False(Util.GameOver);
		// Restarting from game over reloads the scene with Util.GameOver cleared.
		Assert.False(Find("GameOver").activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndSoundWithTheSavedSettingsUntilLeft()
	{
		ApplicationModel.MusicVolume = 0.6f;
		StartGame(false);
		Run("key escape");
		Assert.True(Find("PauseScreen").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// Pausing sets the time scale to 0 and pauses all audio.
		Assert.True(AudioListener.pause);
		Assert.False(Find("PauseButton").activeSelf);
		Assert.Equal(0.6f, Get<Slider>("MusicVolume").value, 3);
		var distance = Util.distanciaPercorrida;
		Run("wait 1", "slider SfxVolume 0.2", "toggle Vibrate off");
		// The wait adds no distance while time is stopped. Settings changed on the pause screen
		// are saved to prefs at once.
		Assert.Equal(distance, Util.distanciaPercorrida);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("SfxVolume"), 3);
		Assert.Equal(0, PlayerPrefs.GetInt("Vibration"));

		Run("click Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.True(Find("PauseButton").activeSelf);
		Run("click PauseButton", "key escape");
		// Escape closes the pause screen as well as opening it.
		Assert.False(Find("PauseScreen").activeSelf);
		Run("focus off");
		// Losing focus opens the pause screen.
		Assert.True(Find("PauseScreen").activeSelf);
		Run("click PauseRestart", "wait 1.1");
		Assert.Equal("game", Application.loadedLevelName);
		// Restarting from pause gives back a time scale of 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("PauseScreen").activeSelf);
		Run("click PauseButton", "click PauseMenu", "wait 1.1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialShowsMovementThenTheFirstLeverAndTurnsItselfOff()
	{
		StartGame(true);
		Run("wait 1.8");
		Assert.False(Find("MovementTutorial").activeSelf);
		Run("wait 0.2");
		// The movement tutorial appears between 1.9 and 2.1 s into the run and stops time until
		// MovementOk.
		Assert.True(Find("MovementTutorial").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Run("click MovementOk");
		Assert.Equal(1f, Time.timeScale);
		Run("wait 15");
		var gate = Assert.IsType<GateChallenge>(Get<LevelGenerator>("Level").DesafioAtual);
		Assert.True(Find("ClickTutorial").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// The click tutorial points at the gate's first active lever.
		Assert.Equal(gate.LeverList.First(lever => lever.gameObject.activeSelf).transform.position, Find("ClickPointer").transform.position);
		// Showing it saves the tutorial as off.
		Assert.Equal(0, PlayerPrefs.GetInt("ShowTutorial"));
		Run("click ClickOk");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TutorialTurnedOffInPlayPointsAtNoLeverOfAnotherRoom()
	{
		var level = StartGame(true);
		// Only wall rooms are left, so the room that comes has no lever.
		SetField(level, "challengePrefabs", ((Challenge[])Field(level, "challengePrefabs")).OfType<WallChallenge>().ToArray());
		// The run dismisses the movement tutorial, then turns the tutorial off from the pause
		// screen before the room arrives.
		Run("wait 2", "click MovementOk", "key escape", "wait 0.1", "toggle ShowTutorial off", "key escape", "wait 15");
		Assert.IsType<WallChallenge>(level.DesafioAtual);
		Assert.False(level.DesafioResolvido);
		Assert.False(Find("ClickTutorial").activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheSpawnerDropsAPowerUpOrObstacleEveryFewSecondsAfterFive()
	{
		StartGame(false);
		// Instantiated copies get "(Clone)" after their prefab names.
		var names = new[] { "Velocidade(Clone)", "Escudo(Clone)", "Tronco(Clone)", "Pedra(Clone)" };
		Run("wait 4.8");
		Assert.Equal(0, Engine.scene.Count(go => names.Contains(go.name)));
		Run("wait 0.2");
		Assert.Equal(1, Engine.scene.Count(go => names.Contains(go.name)));
		Run("wait 5");
		// None is there at 4.9 s, one at 5.1 s, and two at 10.1 s.
		Assert.Equal(2, Engine.scene.Count(go => names.Contains(go.name)));
	}

	[Fact]
	public void QuittingLogsWhetherTheRunWasInPlayOrOver()
	{
		StartGame(false);
		Run("quit");
		Assert.Contains("GA design event: Quit:Gameplay", log.ToString());
		StartGame(false);
		Run("swipe down 1.5", "wait 1.5", "quit");
		// The quit event names whether the run was in play or over.
		Assert.Contains("GA design event: Quit:GameOver", log.ToString());
	}
}
