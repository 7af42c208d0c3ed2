using System;
using UnityEngine;

/// <summary>
/// Over button.
/// </summary>
public class OverButton : MonoBehaviour
{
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
	/// The sprite renderer.
	/// </summary>
    private SpriteRenderer sRenderer;
	
	public AudioClip Som;

	/// <summary>
	/// The setter always plays the sound and swaps the sprite, even when the value has not changed.
	/// </summary>
	public bool IsPressed{
		get { return isPressed; }
		set 
		{ 
			isPressed = value;
			challenge.MusicManager.PlaySfx(Som, 0.5f);
        	sRenderer.sprite = value ? onSprite : offSprite; 

		}
	}

	private bool isPressed;
	
	/// <summary>
	/// Called with Index on each player entry; RiverChallenge uses it to check the order.
	/// </summary>
	public Action<int> HasPressed;

	public int Index;

	[SerializeField]
	private Challenge challenge;

	private void Awake()
	{
	    sRenderer = GetComponent<SpriteRenderer>();
	}

	private void OnEnable()
	{
		sRenderer.enabled = true;
	}

	/// <summary>
	/// Raises the trigger enter2 d event.
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
			IsPressed = true;

            if (HasPressed != null)
            {
                HasPressed(Index);
            }
         }
    }

	private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
        }
    }
}
