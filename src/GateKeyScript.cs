/*
 * Opens a gate when an object whose name equals the assigned key's name enters its trigger. It
 * shows the opened sprite, plays the sound, parents and hides the key, then deactivates itself.
 * OnEnable resets it to closed.
 */
using UnityEngine;

public class GateKeyScript : MonoBehaviour
{
    [SerializeField]
    public GrabableItemScript Key;

    public bool isOpen;

    public SpriteRenderer openedSprite;
	
	public AudioClip openClip;

	public MusicManager musicManager;
    
	private void OnEnable()
	{
		musicManager = FindObjectOfType<MusicManager>();

		if(openedSprite != null)
		{
			openedSprite.gameObject.SetActive(false);
		}

		isOpen = false;
	}
	
    private void OnTriggerEnter2D(Collider2D other)
    {
		// The match is by name, which ChestChallenge makes random for each key.
		if (other.gameObject.name == Key.name)
		{
            Logger.Log("The gates are open!");

			if(openedSprite != null)
			{
				openedSprite.gameObject.SetActive(true);
			}
			musicManager.PlaySfx(openClip);  
			
			Key.transform.parent = transform;
            Key.gameObject.GetComponentInChildren<SpriteRenderer>().enabled = false;
            Key.gameObject.GetComponentInChildren<Collider2D>().enabled = false;
            Key.enabled = false;

            isOpen = true;
            // Deactivating the gate removes its blocking collider. A later re-enable resets it
            // through OnEnable.
            gameObject.SetActive(false);
        }
    }
}
