using UnityEngine;

/// <summary>
/// Start and Update are empty, so this adds no behaviour.
/// </summary>
public class BackgroundTile : MonoBehaviour 
{
	#region MonoBehaviour Fucntions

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
