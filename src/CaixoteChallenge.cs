using UnityEngine;

/// <summary>
/// Box challenge.
/// </summary>
public class CaixoteChallenge : Challenge
{
	/// <summary>
	/// The name is set before base.OnEnable so the analytics event reports "Boxes".
	/// </summary>
	protected override void OnEnable()
	{
		ChallengeName = "Boxes";
		
		base.OnEnable();
	}
}
