using UnityEngine;

/// <summary>
/// Lever script.
/// </summary>
public class LeverScript : MonoBehaviour
{
    /// <summary>
    /// The is pressed.
    /// </summary>
    public bool IsPressed;
	
	public float holdTime = 1.5f;
	
	public bool WillDeactivate = true;

    /// <summary>
    /// The on sprite.
    /// </summary>
    [SerializeField]
    private Sprite onSprite;

    /// <summary>
    /// The off sprite.
    /// </summary>
    [SerializeField]
    private Sprite offSprite;
    
    /// <summary>
    /// The time to deactivate.
    /// </summary>
    private float timeToDeactivate;

    /// <summary>
    /// The sprite renderer.
    /// </summary>
    private SpriteRenderer sRenderer;
	
	public AudioClip Som;
	
	[SerializeField]
	private Challenge challenge;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        sRenderer = renderer as SpriteRenderer;
    }
	
	/// <summary>
	/// Each enable restores the countdown, undoing the lock set by GateChallenge on success.
	/// </summary>
	private void OnEnable()
	{
		WillDeactivate = true;
	}

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        if (WillDeactivate)
        {
			if(IsPressed){
				timeToDeactivate -= Time.deltaTime;
	
				if (timeToDeactivate <= 0.0f)
				{
					doRelease();
				}
			}			
		}
    }

    /// <summary>
    /// Do the press.
    /// </summary>
    private void doPress()
    {
		challenge.MusicManager.PlaySfx(Som, 0.5f);
        sRenderer.sprite = onSprite;
        // Each press restarts the full hold time; pressing again while held adds no time.
        timeToDeactivate = holdTime;
        IsPressed = true;
    }

    /// <summary>
    /// Do the release.
    /// </summary>
    private void doRelease()
    {
		challenge.MusicManager.PlaySfx(Som, 0.5f);
        sRenderer.sprite = offSprite;
        IsPressed = false;
    }

    /// <summary>
    /// Raises the trigger enter2 d event.
    /// </summary>
    /// <param name="other">Other.</param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerScript colidedPlayer = other.GetComponentInChildren<PlayerScript>();

            colidedPlayer.HasFired += this.doPress;
        }
    }

    /// <summary>
    /// Raises the trigger exit2 d event.
    /// </summary>
    /// <param name="other">Other.</param>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerScript colidedPlayer = other.GetComponentInChildren<PlayerScript>();

            colidedPlayer.HasFired -= this.doPress;
        }
    }
}
