using UnityEngine;

/// <summary>
/// Stops time while the tutorial shows and resumes on close.
/// </summary>
public class TutorialScreen : MonoBehaviour {
	void OnEnable()
	{
		Util.ShowingTutorial = true;
		Util.StopTime();
	}

	void OnDisable()
	{
		Util.ShowingTutorial = false;
		Util.ResumeTime(false);
	}
}
