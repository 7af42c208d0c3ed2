/*
 * Holds four game settings in static fields, and each property setter writes its change to
 * PlayerPrefs and saves at once. Load reads back only the keys that exist, through those same
 * setters, so each found value is written and saved again. Until then the getters return the
 * defaults: full volumes, vibration on and tutorial shown.
 */
using UnityEngine;

public class ApplicationModel
{
	#region VARIÁVEIS

	private static float musicVolume = 1;
	private static float sfxVolume = 1;
	private static bool vibrate = true;
	private static bool showTutorial = true;

	#endregion

	#region Properties

	public static float MusicVolume
	{
		get { return musicVolume; }
		set 
		{
			musicVolume = value;

			PlayerPrefs.SetFloat ("MusicVolume", value);
			PlayerPrefs.Save ();
		}
	}

	public static float SfxVolume
	{
		get { return sfxVolume; }
		set 
		{
			sfxVolume = value;

			PlayerPrefs.SetFloat ("SfxVolume", value);
			PlayerPrefs.Save ();
		}
	}

	public static bool Vibrate
	{
		get { return vibrate; }
		set
		{ 
			vibrate = value;

			// Booleans are stored as the int 1 or 0, and Load treats only 1 as true.
			PlayerPrefs.SetInt ("Vibration", (value ? 1 : 0));
			PlayerPrefs.Save ();
		}
	}

	public static bool ShowTutorial 
	{
		get { return showTutorial; }
		set
		{ 
			showTutorial = value;

			PlayerPrefs.SetInt ("ShowTutorial", (value ? 1 : 0));
			PlayerPrefs.Save ();
		}
	}

	#endregion

	#region Functions

	/// <summary>
	/// Loads the saved settings.
	/// </summary>
	public static void Load()
	{
		// A missing key leaves that field at its default.
		if (PlayerPrefs.HasKey ("Vibration"))
			Vibrate = PlayerPrefs.GetInt ("Vibration") == 1;

		if (PlayerPrefs.HasKey ("SfxVolume"))
			SfxVolume = PlayerPrefs.GetFloat ("SfxVolume");

		if (PlayerPrefs.HasKey ("MusicVolume"))
			MusicVolume = PlayerPrefs.GetFloat ("MusicVolume");

		if (PlayerPrefs.HasKey ("ShowTutorial"))
			ShowTutorial = PlayerPrefs.GetInt ("ShowTutorial") == 1;
	}

	#endregion
}
