/*
 * Lets the single player standing in the trigger toggle a crouch through the fire event. A press
 * disables both the wall collider and the player's collider and starts the crouch animation.
 * Pressing again, or an outside call to doRelease, restores them. Once isCompleted is set, presses
 * do nothing.
 */
using UnityEngine;

public class CrouchScript : MonoBehaviour
{
    public bool IsPressed;

    public PlayerScript colidedPlayer;

    [SerializeField]
    private Collider2D gateCollider;

    public bool isCompleted;

    private void Start()
    {
        gateCollider.enabled = true;
    }

    private void Update()
    {
    }

    private void doPress()
    {
        if (!isCompleted)
        {
            if (!IsPressed)
            {
                Logger.Log("The wall is passable!");
                gateCollider.enabled = false;

                colidedPlayer.GetComponentInChildren<Animator>().SetBool("IsCrouching", true);
                // The player's own collider is turned off too, so it can pass through the wall.
                colidedPlayer.collider2D.enabled = false;

                IsPressed = true;
            }
            else
            {
				doRelease();
            }
        }
    }
	
	/// <summary>
	/// Public so WallChallenge can force the player out of the crouch when the wall opens.
	/// </summary>
	public void doRelease()
	{
		colidedPlayer.GetComponentInChildren<Animator>().SetBool("IsCrouching", false);
		gateCollider.enabled = true;
		colidedPlayer.collider2D.enabled = true;
		IsPressed = false;
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the first player to enter is captured. Others are ignored until that player leaves.
        if (other.gameObject.tag == "Player" && colidedPlayer == null)
        {
            PlayerScript player = other.GetComponentInChildren<PlayerScript>();

            this.colidedPlayer = player;

            player.HasFired += this.doPress;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && colidedPlayer.gameObject == other.gameObject)
        {
            PlayerScript player = other.GetComponentInChildren<PlayerScript>();

            // Clearing the field lets the next player who enters be captured.
            this.colidedPlayer = null;

            player.HasFired -= this.doPress;
        }
    }
}
