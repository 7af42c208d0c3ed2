/*
 * On a collision with an object tagged Player, ends the run once by setting Util.GameOver, then
 * starts coroutines that show the ad banner, save the fruit total and animate the wave. It posts
 * the score through FacebookScript when BestScore.SaveKM returns true, and plays the drowning
 * sound. The animation coroutine moves this object to the camera collider's vertical center over
 * about one second, then sends analytics events and toggles the game over screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DeathZoneScript : MonoBehaviour {

	/// CACHED VARIABLES
	[SerializeField]
	private LevelGenerator levelGenerator;
	[SerializeField]
	private GameOverScreen gameOverScreen;
	[SerializeField]
	private Animation gameoverAnimation;
	
	// SYSTEM VARIABLES
	private bool isGameOverAnimating;
	public GameObject botaoPause;

	[SerializeField]
	private AudioClip somAfogando;
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Player") {
			Logger.Log("a pororoca te pegou!");

			// Util.GameOver stays true after the first hit, so later collisions only log.
			if(!Util.GameOver)
			{
				Util.GameOver = true;

				StartCoroutine(ShowAd());

				// The score is posted only when SaveKM returns true; if the scene has no
				// FacebookScript, nothing is posted.
				if(BestScore.SaveKM(Util.distanciaPercorrida)) {
					var facebook = (FacebookScript)FindObjectOfType(typeof(FacebookScript));
					if(facebook)
					{
						StartCoroutine(facebook.PostScore());
					}
				}


				//*********SALVANDO O VALOR DE FRUTAS RECOLHIDAS***************
				int quantidade = BestScore.RecoverFrutas() + Util.quantidadeFrutas;
				
				// The run's fruit count is added to the stored total before saving; for example,
				// 12 stored plus 5 collected saves 17.
				StartCoroutine(BestScore.SaveFrutas(quantidade));

				StartCoroutine(AnimWaveGameOver());

				levelGenerator.MusicManager.PlaySfx(somAfogando);
			}
		}
	}

	public IEnumerator ShowAd()
	{
		// Any exception here, such as no GoogleAdMob in the scene, is swallowed so the game over
		// steps still run.
		try{
			GoogleAdMob adMob = (GoogleAdMob)FindObjectOfType(typeof(GoogleAdMob));
			adMob.bannerView.Show();
		}catch{

		}
		yield return null;
	}
	
	public void HideAd()
	{
		try{
			GoogleAdMob adMob = (GoogleAdMob)FindObjectOfType(typeof(GoogleAdMob));
			adMob.bannerView.Hide();
		}catch{  }
		return;
	}
	
	#region GameOverAnim
	public IEnumerator AnimWaveGameOver()
	{
		// Nothing here resets isGameOverAnimating, so this animation runs at most once per
		// instance.
		if(!isGameOverAnimating)
		{
			isGameOverAnimating = true;
			
			//oculta o botao Pause
			if(botaoPause != null)
				botaoPause.SetActive(false);
			
			// Set to false before this coroutine moves the object itself.
			levelGenerator.UpdateWavePosition = false;
			
			float time = 0f;
			float totalTime = 1f;
			float finalY = levelGenerator.CameraCollider.bounds.center.y;
			float beginY = this.transform.position.y;
			
			while(time < totalTime)
			{
				time += Time.deltaTime;
				
				Vector3 position = this.transform.position;
				// On the last frame time / totalTime can exceed 1, but Mathf.Lerp clamps it, so
				// the object ends at finalY; at time 0.5 it sits halfway between beginY and
				// finalY.
				position.y = Mathf.Lerp(beginY, finalY, time / totalTime);
				this.transform.position = position;
				
				// When vibration is on, the device vibrates on every frame of the move.
				if(ApplicationModel.Vibrate)
				{
					Handheld.Vibrate();
				}
				
				yield return null;
			}
			
			
			if(gameoverAnimation != null)
				gameoverAnimation.Play();
			
			//------------DESIGN EVENTS - ANALYTICS
			GA.API.Design.NewEvent("GameOver:Distance", Util.distanciaPercorrida);
			GA.API.Design.NewEvent("GameOver:Challenges", levelGenerator.DesafiosResolvidos);
			GA.API.Design.NewEvent("GameOver:Fruits", Util.quantidadeFrutas);
			if(levelGenerator.MortoNoDesafio)
			{
				GA.API.Design.NewEvent("GameOver:DiedOnChallenge:" + levelGenerator.DesafioAtual.ChallengeName);
			}
			GA.API.Design.NewEvent("GameOver:Dificulty" , levelGenerator.Dificuldade);
			//------------/DESIGN EVENTS - ANALYTICS
			
			gameOverScreen.gameObject.SetActive(!gameOverScreen.gameObject.activeSelf);
			
			yield return new WaitForSeconds(4);
		}
	}
	#endregion
}
