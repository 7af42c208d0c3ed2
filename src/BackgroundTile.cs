using UnityEngine;

/// <summary>
/// Start and Update are empty, so this adds no behaviour.
/// </summary>
public class BackgroundTile : MonoBehaviour 
{
	#region MonoBehaviour Functions

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	#endregion
}
