/*
 * Checks saved settings, the best run, the fruit total, bought characters, the MD5 helper, touch
 * reading and item pickups. Each test starts from the emptied prefs file and the restart that
 * Harness gives it. Restart(null) stands for a new start of the program, so any value asserted
 * after it must have come back from the prefs file. KeyReader samples VirtualInput once per frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Test-only script: records what VirtualInput reads in each frame.</summary>
public class KeyReader : MonoBehaviour
{
	/// <summary>
	/// Gets one entry per Update, so after Clear its indexes line up with the frames that follow.
	/// </summary>
	public readonly List<teclas> read = new List<teclas>();

	void Update() { read.Add(VirtualInput.TeclasPressionadas()); }
}

public class BuildTests : Harness
{
	[Fact]
	public void ApplicationModelSavesEachSettingAndLoadsItBack()
	{
		ApplicationModel.MusicVolume = 0.25f;
		ApplicationModel.SfxVolume = 0.5f;
		ApplicationModel.Vibrate = false;
		Restart(null);
		ApplicationModel.Load();
		Assert.Equal(0.25f, ApplicationModel.MusicVolume);
		Assert.Equal(0.5f, ApplicationModel.SfxVolume);
		Assert.False(ApplicationModel.Vibrate);
		// ShowTutorial was never set on this emptied prefs file, yet Load gives it as true.
		Assert.True(ApplicationModel.ShowTutorial);

		ApplicationModel.ShowTutorial = false;
		Restart(null);
		ApplicationModel.Load();
		Assert.False(ApplicationModel.ShowTutorial);
	}

	[Fact]
	public void BestScoreKeepsOnlyALongerRunAndTheFruitTotal()
	{
		// Only a strictly longer run is kept: 1.5 is new, 1.2 is shorter, and a second 1.5 is not
		// longer.
		Assert.True(BestScore.SaveKM(1.5f));
		Assert.False(BestScore.SaveKM(1.2f));
		Assert.False(BestScore.SaveKM(1.5f));
		// SaveFrutas gives an enumerator, and one MoveNext runs it to its first yield; the total
		// must be stored by then.
		BestScore.SaveFrutas(42).MoveNext();
		Restart(null);
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("bestRun"));
		Assert.Equal(42, BestScore.RecoverFrutas());
	}

	[Fact]
	public void PurchasesKeepTheFreeCharactersUpperCasedWithoutDuplicates()
	{
		Assert.Contains("AGUIRI", Util.GetPlayersComprados());
		Assert.Contains("IAÇA", Util.GetPlayersComprados());
		Assert.DoesNotContain("RAONI", Util.GetPlayersComprados());
		Util.AddPlayerComprado("Raoni");
		Util.AddPlayerComprado("raoni");
		Util.AddPlayerComprado("Aguiri");
		var owned = Util.GetPlayersComprados();
		// Names are stored upper-cased, so two spellings of Raoni give one RAONI, and buying the
		// free Aguiri adds no second AGUIRI.
		Assert.Equal(1, owned.Count(name => name == "RAONI"));
		Assert.Equal(1, owned.Count(name => name == "AGUIRI"));
	}

	[Fact]
	public void Md5SumGivesTheKnownDigestWithLeadingZeros()
	{
		// The digest keeps each byte as two hex digits, so bytes such as 0b and 09 keep their
		// zero.
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
	}

	[Fact]
	public void VirtualInputTurnsSwipesIntoDirectionsAndOnlyATapIntoFire()
	{
		KeyReader reader = null;
		Engine.Build(() => reader = new GameObject("Reader", typeof(KeyReader)).GetComponent<KeyReader>());
		Engine.Frame();
		// The first frame's reading comes from before any touch, so it is dropped.
		reader.read.Clear();
		var touches = new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Moved, TouchPhase.Moved, TouchPhase.Moved, TouchPhase.Ended, TouchPhase.Began, TouchPhase.Ended };
		var moves = new[] { 0, 10, -10, 0, 1, 0, 0, 0 };
		for (int i = 0; i < touches.Length; i++)
			Engine.Frame(null, new Touch { phase = touches[i], deltaPosition = new Vector2(moves[i], moves[i]) });
		// Traced frame by frame: Began reads nothing. A move of (10, 10) reads Up|Right, and (-10,
		// -10) reads Down|Left. A move of (0, 0) still reads Down|Left, while (1, 1) reads
		// nothing. Ended after moving reads nothing, and only an Ended straight after Began reads
		// Fire.
		Assert.Equal(new[] { teclas.Nenhuma, teclas.Up | teclas.Right, teclas.Down | teclas.Left, teclas.Down | teclas.Left, teclas.Nenhuma, teclas.Nenhuma, teclas.Nenhuma, teclas.Fire }, reader.read);
	}

	[Fact]
	public void ItemsActOnThePlayerAndGoBackToThePool()
	{
		var level = StartGame(false);
		var player = Find("Player");
		// Spawning on the player's position makes the pickup happen on the next frame.
		level.SpawnItem(ItemType.Fruta, player.transform.position, 0);
		Engine.Frame();
		Assert.Equal("1", Get<Text>("Fruits").text);

		var wave = (float)Field(level, "pororocaValue");
		Util.Invencivel = true;
		level.SpawnItem(ItemType.Ruim, player.transform.position, 0);
		Engine.Frames(0.1f);
		// While invincible, a Ruim item leaves the wave value and the player's green channel
		// untouched. Without it, both drop.
		Assert.Equal(wave, (float)Field(level, "pororocaValue"));
		Assert.Equal(1f, player.GetComponent<SpriteRenderer>().color.g);
		Util.Invencivel = false;
		level.SpawnItem(ItemType.Ruim, player.transform.position, 0);
		Engine.Frames(0.1f);
		Assert.True((float)Field(level, "pororocaValue") < wave);
		Assert.True(player.GetComponent<SpriteRenderer>().color.g < 0.5f);

		level.SpawnItem(ItemType.Fruta, new Vector3(2, -5.2f), 1);
		Engine.Frame();
		// The last argument picks the item within its type. Placed at y -5.2, this fruit goes
		// inactive within one frame without the player touching it.
		Assert.False(Find("Cupuacu").activeSelf);

		level.SpawnItem(ItemType.Bom, player.transform.position, 0);
		Engine.Frame();
		var speedUp = Find("Velocidade");
		Assert.False(speedUp.GetComponent<Renderer>().enabled);
		Engine.Frames(5);
		Assert.False(speedUp.activeSelf);
		level.SpawnItem(ItemType.Bom, new Vector3(1, 3), 0);
		// A picked Bom first hides its renderer and goes inactive after 5 s. The next spawn of
		// that item reuses the same object with renderer and collider on again.
		Assert.Same(speedUp, Find("Velocidade"));
		Assert.True(speedUp.activeSelf && speedUp.GetComponent<Renderer>().enabled && speedUp.GetComponent<Collider2D>().enabled);
	}
}
