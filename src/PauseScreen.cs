/*
 * The pause panel's own lifetime drives the pause. Enabling it flags the game paused, stops time,
 * pauses all audio, reloads settings from ApplicationModel into the sliders and toggles, and hides
 * the in-game pause button. Disabling it reverses those steps. The setting controls write straight
 * back to ApplicationModel through listeners wired in OnEnable. The exit buttons send the same
 * design events as the game-over panel, resume time with true, and then start the wave transition.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreen : MonoBehaviour {
	WaveTransition transicaoOnda;
	[SerializeField] private LevelGenerator levelGenerator;
	[SerializeField] private AudioClip clickSound;
	PowerUpInvencivel[] powerUps;
	MusicManager musicManager;
	[SerializeField] private Slider musicVolume;
	[SerializeField] private Slider sfxVolume;
	[SerializeField] private Toggle vibrate;
	[SerializeField] private Toggle showTutorial;
	[SerializeField] private Sprite toggleOn;
	[SerializeField] private Sprite toggleOff;
	[SerializeField] private Button gameplayPauseButton;


	private void Awake()
	{
		this.musicManager = FindObjectOfType<MusicManager>();
		this.transicaoOnda = FindObjectOfType<WaveTransition>();
		if (!this.transicaoOnda)
			this.transicaoOnda = Instantiate(Resources.Load<WaveTransition>("Prefabs/Onda")) as WaveTransition;
	}
	
	void OnEnable()
	{
		Util.GamePaused = true;
		Util.StopTime();
		this.musicManager.PauseAll();
		// Load runs before the controls are filled, so each control shows the stored setting
		// rather than a value left from an earlier opening.
		ApplicationModel.Load();
		this.sfxVolume.value = ApplicationModel.SfxVolume;
		this.musicVolume.value = ApplicationModel.MusicVolume;
		this.vibrate.isOn = ApplicationModel.Vibrate;
		// Each listener is removed before it is added, so every opening keeps one of each.
		this.vibrate.onValueChanged.RemoveListener(this.SetVibration);
		this.vibrate.onValueChanged.AddListener(this.SetVibration);
		// The toggle's own image is swapped by hand to show its state, both here and in each
		// setter, so the sprite and isOn must be kept in step together.
		this.vibrate.image.sprite = ApplicationModel.Vibrate ? toggleOn : toggleOff;
		this.showTutorial.isOn = ApplicationModel.ShowTutorial;
		this.showTutorial.onValueChanged.RemoveListener(this.SetShowTutorial);
		this.showTutorial.onValueChanged.AddListener(this.SetShowTutorial);
		this.showTutorial.image.sprite = ApplicationModel.ShowTutorial ? toggleOn : toggleOff;
		this.sfxVolume.onValueChanged.RemoveListener(this.SetSfxVolume);
		this.sfxVolume.onValueChanged.AddListener(this.SetSfxVolume);
		this.musicVolume.onValueChanged.RemoveListener(this.SetMusicVolume);
		this.musicVolume.onValueChanged.AddListener(this.SetMusicVolume);
		// The pause button stays hidden while this panel is open and comes back in OnDisable, so
		// the button cannot be pressed again until the panel closes.
		this.gameplayPauseButton.gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
		Util.GamePaused = false;
		Util.ResumeTime(false);
		this.musicManager.UnPauseAll();
		this.gameplayPauseButton.gameObject.SetActive(true);
	}
	
	public void GoToMainMenu()
	{
		GA.API.Design.NewEvent("GameOver:Distance", Util.distanciaPercorrida);
		GA.API.Design.NewEvent("GameOver:Challenges", levelGenerator.DesafiosResolvidos);
		if (levelGenerator.MortoNoDesafio) GA.API.Design.NewEvent("GameOver:DiedOnChallenge:");
		GA.API.Design.NewEvent("GameOver:Dificulty", levelGenerator.Dificuldade); 
		// Time is resumed here with true, unlike OnDisable's false, before the transition starts.
		// If the panel is disabled later, OnDisable still runs its own resume.
		Util.ResumeTime(true);
		if (this.transicaoOnda != null)
			this.transicaoOnda.StartAnimation("menu");
	}
	
	public void RestartGame()
	{
		GA.API.Design.NewEvent("GameOver:Distance", Util.distanciaPercorrida);
		GA.API.Design.NewEvent("GameOver:Challenges", levelGenerator.DesafiosResolvidos);
		if (levelGenerator.MortoNoDesafio) GA.API.Design.NewEvent("GameOver:DiedOnChallenge:");
		GA.API.Design.NewEvent("GameOver:Dificulty", levelGenerator.Dificuldade); 
		Util.ResumeTime(true);
		if (this.transicaoOnda != null)
			this.transicaoOnda.StartAnimation("game");
	}
	
	public void ClickSound () 
	{
		this.musicManager.PlaySfx(this.clickSound);
	}

	public void SetVibration(bool isVibrating)
	{
		ApplicationModel.Vibrate = isVibrating;
		this.vibrate.image.sprite = isVibrating ? toggleOn : toggleOff;

		// Turning vibration on vibrates the device once at that moment. Turning it off triggers
		// nothing beyond the stored value and the sprite.
		if (ApplicationModel.Vibrate)
			Handheld.Vibrate();
	}

	public void SetShowTutorial(bool isShowing)
	{
		ApplicationModel.ShowTutorial = isShowing;
		this.showTutorial.image.sprite = isShowing ? toggleOn : toggleOff;
	}

	public void SetSfxVolume(float value)
	{
		// Only the stored value changes for sound effects. Music volume, by contrast, is also
		// pushed to MusicManager at once in SetMusicVolume.
		ApplicationModel.SfxVolume = value;
	}

	public void SetMusicVolume(float value)
	{
		ApplicationModel.MusicVolume = value;
		this.musicManager.UpdateMusicVolume();
	}
}
