/*
 * Runs the game-over panel's buttons. Awake finds or spawns a WaveTransition once and starts a
 * one-shot check that enables the Facebook button. Each exit button sends the run's distance, the
 * challenges solved, a died-in-challenge event when it applies, and the difficulty as design
 * events, then starts the transition toward "menu" or "game". The click sound goes through the
 * MusicManager found in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour {
	WaveTransition transicaoOnda;
	[SerializeField] private LevelGenerator levelGenerator;
	[SerializeField] private AudioClip clickSound;
	MusicManager musicManager;
	[SerializeField] private GameObject btnFacebook;

	private void Awake()
	{
		this.musicManager = FindObjectOfType<MusicManager>();
		this.transicaoOnda = FindObjectOfType<WaveTransition>();
		// A missing Unity object tests as false, so a scene without a WaveTransition gets one
		// instantiated from the Resources prefab.
		if (!this.transicaoOnda)
			this.transicaoOnda = Instantiate(Resources.Load<WaveTransition>("Prefabs/Onda")) as WaveTransition;
		StartCoroutine(checkConnection());
	}


	IEnumerator checkConnection()
	{
		if (btnFacebook != null) {
			Button button = btnFacebook.GetComponent<Button> ();
			// The button starts disabled and is re-enabled only when CheckFacebookConnection
			// returns true. The check runs once, before the coroutine's single yield.
			button.interactable = false;
			if (FacebookScript.CheckFacebookConnection ()) {
				button.interactable = true;
			}
		}
		yield return null;
	}

	public void GoToMainMenu()
	{
		GA.API.Design.NewEvent("GameOver:Distance", Util.distanciaPercorrida);
		GA.API.Design.NewEvent("GameOver:Challenges", levelGenerator.DesafiosResolvidos);
		if (levelGenerator.MortoNoDesafio) GA.API.Design.NewEvent("GameOver:DiedOnChallenge:");
		GA.API.Design.NewEvent("GameOver:Dificulty", levelGenerator.Dificuldade); 

		if (this.transicaoOnda != null)
			this.transicaoOnda.StartAnimation("menu");
	}
	
	public void RestartGame()
	{
		GA.API.Design.NewEvent("GameOver:Distance", Util.distanciaPercorrida);
		GA.API.Design.NewEvent("GameOver:Challenges", levelGenerator.DesafiosResolvidos);
		if (levelGenerator.MortoNoDesafio) GA.API.Design.NewEvent("GameOver:DiedOnChallenge:");
		GA.API.Design.NewEvent("GameOver:Dificulty", levelGenerator.Dificuldade); 

		if (this.transicaoOnda != null)
			this.transicaoOnda.StartAnimation("game");
	}
	
	public void ClickSound () 
	{
		this.musicManager.PlaySfx(this.clickSound);
	}
}
