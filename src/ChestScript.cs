using UnityEngine;

/// <summary>
/// Chest script.
/// </summary>
public class ChestScript : MonoBehaviour
{
    /// <summary>
    /// The is open.
    /// </summary>
    public bool isOpen = false;

    /// <summary>
    /// The open sprite.
    /// </summary>
    [SerializeField]
    private Sprite openSprite;

    /// <summary>
    /// The drop item.
    /// </summary>
    [SerializeField]
    public GrabableItemScript dropItem;

    /// <summary>
    /// The sprite renderer.
    /// </summary>
    private SpriteRenderer sRenderer;
    
    [SerializeField] private ChestChallenge chestChallenge;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        // Assumes the renderer is a SpriteRenderer; if it is not, the cast gives null and doOpen
        // fails.
        sRenderer = renderer as SpriteRenderer;
    }

    /// <summary>
    /// Do the open.
    /// </summary>
    private void doOpen()
    {
        // Guarded so that a second fire press cannot open the chest or play the drop again.
        if (!isOpen)
        {
            sRenderer.sprite = openSprite;
            isOpen = true;

            chestChallenge.OpenChest(this);

            if(dropItem != null)
            {
				chestChallenge.FoundKey();
                // Moves the key to the chest in case it was moved after it was hidden.
                dropItem.transform.position = transform.position;
                dropItem.transform.rotation = transform.rotation;
                dropItem.gameObject.GetComponentInChildren<Collider2D>().enabled = true;
				dropItem.gameObject.GetComponentInChildren<SpriteRenderer>().enabled = true;
            }
        }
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

            // Subscribes while the player is in range; the matching exit removes the handler.
            // Entering twice adds it twice.
            colidedPlayer.HasFired += this.doOpen;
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

            colidedPlayer.HasFired -= this.doOpen;
        }
    }
}
