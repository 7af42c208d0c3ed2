/*
 * Posts the player's distance to Facebook in two ways. Postar disables this component while
 * FB.Init is pending, and SetInit re-enables it. SetInit then logs in or goes straight to
 * OnLoggedIn, which sends a feed message with the distance. PostScore, started by DeathZoneScript,
 * tries to log in up to three times one second apart, then posts the distance as a whole-number
 * score. CheckFacebookConnection reports whether a request to the site has no error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookScript : MonoBehaviour {
		
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Awake()
	{
	}
	
	public void Postar()
	{
		if(FB.IsInitialized)
			SetInit();
		else{
			this.enabled = false;
			FB.Init(SetInit, OnHideUnity, null);
		}
	}
	
	void LoginCallback(FBResult result){
		Logger.Log("LoginCallback");
		OnLoggedIn();
	}
	
	void OnLoggedIn(){
				
		Logger.Log("Logged in. ID: " + FB.UserId);
		
		// The distance is shown with two decimals; for example, 3.456 becomes "3.46".
		string mensagem = string.Format("I avoided the Pororoca by {0} kilometers! Can you go further?", Util.distanciaPercorrida.ToString("0.00"));
		
		if(FB.IsLoggedIn){
			FB.Feed("", "https://www.facebook.com/pages/Pororoca-Nightmare/628908380577077", "Pororoca Nightmare", mensagem, mensagem, "http://www.studio.example/pororoca/icons/pororoca_icon.png","", "", "", "");
		}
	}

	void SetInit(){
		Logger.Log("SetInit");
		enabled = true; // "enabled" is a property inherited from MonoBehaviour
		if (FB.IsLoggedIn) {
			Logger.Log("Already logged in");
			OnLoggedIn();
		}
		else
			FB.Login("basic_info,email,public_profile,user_friends,publish_actions", LoginCallback );
	}
	
	/// <summary>
	/// Time is stopped while the game is hidden and resumed once it is shown again.
	/// </summary>
	void OnHideUnity(bool isGameShown){
		Logger.Log("OnHideUnity");
		if (!isGameShown){
			Util.StopTime();
		} else {
			Util.ResumeTime(false);
		}
	}
	
	public IEnumerator PostScore(){
		if(!FB.IsInitialized)
			FB.Init(this.Initialized);
		
		int seconds = 0;
		// The loop ends after three one-second waits even if no login has happened.
		while(!FB.IsLoggedIn && seconds < 3)
		{		
			FB.Login("basic_info,email,public_profile,user_friends,publish_actions", null);
			yield return new WaitForSeconds(1);
			seconds++;
		}
		
		// The distance is scaled by 100 and rounded, so 3.5 km posts a score of 350.
		if(FB.IsLoggedIn)
			FB.API(string.Format("{0}/scores?score={1}", FB.UserId, Mathf.RoundToInt(Util.distanciaPercorrida * 100)), Facebook.HttpMethod.POST, null);
	}
	
	void Initialized(){
	}
	
	public static bool CheckFacebookConnection()
	{
		bool isConnected = false;
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			WWW tempWWW = new WWW("http://www.facebook.com");
			
			if (tempWWW.error != null) {
				Logger.Log(tempWWW.error);
			}
			else
			{
				isConnected = true;
			}
			tempWWW.Dispose();
			
		}
		return isConnected;
		
	}
}
