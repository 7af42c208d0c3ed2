/*
 * Controls the main menu. Each time it is enabled, it loads settings from ApplicationModel into
 * the volume sliders and toggles and re-attaches their handlers, which write changes back. Screen
 * changes go through a WaveTransition, found in the scene or instantiated from Resources in Awake.
 * Credits and options set the screens to close and open before starting the animation, while play
 * and store pass a name instead. Escape closes whichever sub-screen is open, or quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MenuScript : MonoBehaviour
{
    //classe responsável pelo controle das ações do menu
    [SerializeField] Button creditsClose;
    [SerializeField] Button optionsClose;
    [SerializeField] Slider musicVolume;
    [SerializeField] Slider sfxVolume;
    [SerializeField] Toggle vibrate;
    [SerializeField] Toggle showTutorial;
    [SerializeField] Sprite toggleOn;
    [SerializeField] Sprite toggleOff;
    [SerializeField] MusicManager musicManager;
    private WaveTransition transicaoOnda;
	[SerializeField] GameObject mainMenuScreen;
	[SerializeField] GameObject creditsScreen;
	[SerializeField] GameObject optionsScreen;

    #region METODOS ABSTRATOS
    void Awake()
    {
        this.transicaoOnda = GameObject.FindObjectOfType<WaveTransition>();
        if (!this.transicaoOnda)
        {
            this.transicaoOnda = (Instantiate(Resources.Load<WaveTransition>("Prefabs/Onda"))) as WaveTransition;
        }
    }

	void Start()
	{
		// The first menu run skips the opening animation and clears the flag, so later returns to
		// the menu play it.
		if(!Util.primeiraExecucaoMenu)
		{
			if(this.transicaoOnda)
			{
				this.transicaoOnda.AnimarOndaParaBaixo();
			}
		}
		else
		{
			Util.primeiraExecucaoMenu = false;
		}
	}

	void OnEnable()
	{
        // Settings are reloaded before widgets are filled, so the widgets reflect stored values
        // rather than the last session's UI state.
        ApplicationModel.Load();
		sfxVolume.value=ApplicationModel.SfxVolume;
		musicVolume.value=ApplicationModel.MusicVolume;

		vibrate.isOn = ApplicationModel.Vibrate;
        // Each listener is removed before it is added, so repeated enables keep one of each.
        vibrate.onValueChanged.RemoveListener(SetVibration);
        vibrate.onValueChanged.AddListener(SetVibration);
        vibrate.image.sprite = ApplicationModel.Vibrate ? toggleOn : toggleOff;

        showTutorial.isOn = ApplicationModel.ShowTutorial;
        showTutorial.onValueChanged.RemoveListener(SetShowTutorial);
        showTutorial.onValueChanged.AddListener(SetShowTutorial);
        showTutorial.image.sprite = ApplicationModel.ShowTutorial ? toggleOn : toggleOff;

        sfxVolume.onValueChanged.RemoveListener(SetSfxVolume);
        sfxVolume.onValueChanged.AddListener(SetSfxVolume);
        musicVolume.onValueChanged.RemoveListener(SetMusicVolume);
        musicVolume.onValueChanged.AddListener(SetMusicVolume);
    }

	public void MudarTela(string tela)
	{
        Logger.Log(string.Format("Mudar tela para {0}.", tela));
        Application.LoadLevel(tela);
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Priority is credits, then options, then quitting the application, each closed
			// through a simulated click on its close button.
			if(creditsClose.gameObject.activeInHierarchy)
				creditsClose.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
			else if (optionsClose.gameObject.activeInHierarchy)
				optionsClose.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
			else
				Sair();
		}
	}

	void OnApplicationQuit()
	{
		GA.API.Design.NewEvent("Quit:Menu");
	}

	public void Sair()
	{
        Application.Quit();
	}

    public void SetVibration(bool isVibrating)
	{
        ApplicationModel.Vibrate = isVibrating;

        vibrate.image.sprite = isVibrating ? toggleOn : toggleOff;
        // Reads back the stored value, and the device vibrates once when vibration is switched on.
        if (ApplicationModel.Vibrate)
        {
            Handheld.Vibrate();
        }
    }

    public void SetShowTutorial(bool isShowing)
    {
        ApplicationModel.ShowTutorial = isShowing;

        showTutorial.image.sprite = isShowing ? toggleOn : toggleOff;
    }
    
	public void SetSfxVolume(float value)
	{
		ApplicationModel.SfxVolume = value;
    }

    public void SetMusicVolume(float value)
    {
        ApplicationModel.MusicVolume = value;
        // Music volume is applied immediately through the music manager. SFX volume is only
        // stored.
        this.musicManager.UpdateMusicVolume();
    }

	public void OpenUrl(string url)
	{
		Application.OpenURL(url);
	}

	public void Store_Clicked()
	{
		this.transicaoOnda.StartAnimation("store");
	}

	public void Play_Clicked()
	{
        this.transicaoOnda.StartAnimation("game");
    }

	public void Credits_Clicked()
	{
        // Both screens must be assigned before StartAnimation for the transition to swap them.
        this.transicaoOnda.ScreenToClose = this.mainMenuScreen;
		this.transicaoOnda.ScreenToOpen = this.creditsScreen;
		this.transicaoOnda.StartAnimation();
	}

	public void Options_Clicked()
	{
        this.transicaoOnda.ScreenToClose = this.mainMenuScreen;
		this.transicaoOnda.ScreenToOpen = this.optionsScreen;
		this.transicaoOnda.StartAnimation();
	}

	public void Back_Credits_Clicked()
	{
        this.transicaoOnda.ScreenToClose = this.creditsScreen;
		this.transicaoOnda.ScreenToOpen = this.mainMenuScreen;
		this.transicaoOnda.StartAnimation();
	}

	public void Back_Options_Clicked()
	{
        this.transicaoOnda.ScreenToClose = this.optionsScreen;
		this.transicaoOnda.ScreenToOpen = this.mainMenuScreen;
		this.transicaoOnda.StartAnimation();
	}
	#endregion
}
