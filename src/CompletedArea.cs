using System;
using UnityEngine;

/// <summary>
/// Completed area.
/// </summary>
public class CompletedArea : MonoBehaviour
{
	/// <summary>
	/// Once true it is never reset; the exit handler also sets true, so the area stays complete.
	/// </summary>
	public Boolean playerInside;

	/// <summary>
	/// Raises the trigger enter2 d event.
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
			playerInside = true;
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
			playerInside = true;
        }
    }
}
