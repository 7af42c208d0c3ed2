using UnityEngine;

/// <summary>
/// Challenge.
/// </summary>
public class Challenge : MonoBehaviour
{
	/// <summary>
	/// The level generator.
	/// </summary>
	[SerializeField] protected LevelGenerator levelGenerator;
	
	/// <summary>
	/// The completed area.
	/// </summary>
	[SerializeField] private CompletedArea completedArea;
	
	/// <summary>
	/// The completed checked.
	/// </summary>
	bool completedChecked;

    /// <summary>
    /// Public tuning value; nothing in this class reads it.
    /// </summary>
    public float ondeParar;

	protected string challengeName = "Unamed";
    
	public float tempoParaDesafio = 10;
	
	public AudioClip Musica;

	public string ChallengeName
	{
		get { return challengeName; }
		protected set { challengeName = value; }
	}

	public MusicManager MusicManager{ get; protected set; }

    bool foiVisto;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
    protected virtual void OnEnable()
	{
		// References are looked up again on every enable, so the inspector value of levelGenerator
		// is replaced.
		levelGenerator = FindObjectOfType<LevelGenerator>();
		MusicManager = FindObjectOfType<MusicManager>();
		// Resetting here lets a re-enabled challenge report completion once more.
		completedChecked = false;
		
		GA.API.Design.NewEvent("Challenge:" + ChallengeName);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	protected virtual void Update()
	{
		// The completion check runs only once per enable, so ChallengeClear is called a single
		// time.
		if (!completedChecked && completedArea.playerInside)
		{
			completedChecked = true;
			UnlockChallenge();
		}
        
      if(renderer.isVisible){
         foiVisto = true;
      }

      // The challenge is destroyed only after it has been on screen once and then left it, so
      // challenges spawned off-screen are not removed early.
      if( foiVisto &&(renderer.isVisible == false)){
         Destroy(gameObject);
      }
	}
	
	/// <summary>
	/// Unlock challenge.
	/// </summary>
	protected virtual void UnlockChallenge()
	{
		levelGenerator.ChallengeClear();
	}
}
