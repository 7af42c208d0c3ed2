using UnityEngine;

/// <summary>
/// Grabable item script.
/// </summary>
public class GrabableItemScript : MonoBehaviour
{
    /// <summary>
    /// The colided player.
    /// </summary>
    private PlayerScript colidedPlayer;

    /// <summary>
    /// Raises the trigger enter2 d event.
    /// </summary>
    /// <param name="other">Other.</param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && colidedPlayer == null)
        {
            // This local hides the field; the next line copies it into the field, which blocks any
            // later pickup.
            PlayerScript colidedPlayer = other.GetComponentInChildren<PlayerScript>();

            this.colidedPlayer = colidedPlayer;

            transform.position = colidedPlayer.transform.position;
            // Subtracting -0.8 moves the item 0.8 units above the player.
            transform.position -= new Vector3(0.0f, -0.8f, 0.0f);
            transform.parent = colidedPlayer.gameObject.transform;
        }
    }
}
