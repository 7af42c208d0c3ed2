using UnityEngine;

/// <summary>
/// Box item.
/// </summary>
public class BoxItem : MonoBehaviour
{
    /// <summary>
    /// Raises the collision enter2 d event.
    /// </summary>
    /// <param name="coll">Coll.</param>
    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Only objects tagged "Wave" remove the box; it is deactivated rather than destroyed, so
        // it can be enabled again.
        if (coll.gameObject.tag == "Wave")
        {
			gameObject.SetActive(false);
        }
    }
}
