/*
 * Moves the object vertically by Util.Velocidade per second. Once its y reaches finalPosition.y
 * from above, it snaps to initialPosition and keeps its z.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour {
	public Vector2 initialPosition = Vector2.zero;
	public Vector2 finalPosition = Vector2.zero;

	void Update () {
		this.transform.position += new Vector3(0f, Util.Velocidade * Time.deltaTime, 0f);
		if (this.transform.position.y <= finalPosition.y) {
			this.transform.position = new Vector3(initialPosition.x, initialPosition.y, this.transform.position.z);
		}
	}
}
