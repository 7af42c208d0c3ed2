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
            // Keeping the player in the field blocks any later pickup.
            colidedPlayer = other.GetComponentInChildren<PlayerScript>();

            transform.position = colidedPlayer.transform.position;
            // Subtracting -0.8 moves the item 0.8 units above the player.
            transform.position -= new Vector3(0.0f, -0.8f, 0.0f);
            transform.parent = colidedPlayer.gameObject.transform;
        }
    }
}
