using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// River challenge.
/// </summary>
public class RiverChallenge : Challenge
{
	[SerializeField] private OverButton[] buttons;

	[SerializeField] private Collider2D bridgeCollider;
	[SerializeField] private Transform[] possiblePositions;

	private int activeButtons = 5;

    /// <summary>
    /// Run this instance.
    /// </summary>
    protected override void OnEnable()
	{
		ChallengeName = "Buttons";
		
		base.OnEnable();

		// At most 5 buttons and at least 2; the loops below assume buttons holds at least 5
		// entries.
		activeButtons = Mathf.Min(5, 2 + Mathf.Min(levelGenerator.ButtonsChallenges, levelGenerator.GetDificulty(4)));
		levelGenerator.ButtonsChallenges++;
							   
		int[] previousList = new int[activeButtons];
		for (int i = 0; i < activeButtons; ++i)
		{
			int index = -1;
			
			do
			{
				index = UnityEngine.Random.Range(0, possiblePositions.Length);
			}
			while (previousList.Take(i).Contains(index));
			
			previousList[i] = index;
			// The handler is taken off before it is added, so re-enabling before the bridge lowers
			// leaves one handler per button.
			buttons[i].HasPressed -= this.VerifyButtons;
			buttons[i].HasPressed += this.VerifyButtons;
			buttons[i].transform.position = possiblePositions[previousList[i]].position;
			buttons[i].gameObject.SetActive(true);
		}
		
		for (int i = activeButtons; i < 5; ++i)
		{
			buttons[i].gameObject.SetActive(false);
		}
		
		bridgeCollider.enabled = true;
		var renderers = bridgeCollider.GetComponentsInChildren<SpriteRenderer>();
		foreach (var renderer in renderers)
		{
			renderer.enabled = false;
		}
	}

    /// <summary>
    /// Verify if the buttons are all pressed in the right order.
    /// </summary>
    /// <param name="index">Index.</param>
    private void VerifyButtons(int index)
    {
        // Pressing button 0 never resets. Pressing button i resets everything unless button i-1 is
        // already down, and the bridge lowers only when the last active button is reached in
        // order. Index must equal the button's position in the array.
        if (index > 0)
        {
            if (buttons[index - 1].IsPressed)
            {
                if (activeButtons - 1 == index)
                {
                    this.ActivateBridge();
                }
            }
            else
            {
                this.ResetButtons();
            }
        }
    }

    /// <summary>
    /// Reset all the buttons.
    /// </summary>
    private void ResetButtons()
    {
        for (int i = 0; i < activeButtons; ++i)
        {
            buttons[i].IsPressed = false;
        }
    }

    /// <summary>
    /// Activates the bridge.
    /// </summary>
    private void ActivateBridge()
    {
        Logger.Log("Bridge lowered");
        this.bridgeCollider.enabled = false;
		
		for (int i = 0; i < buttons.Length; ++i)
		{
			buttons[i].HasPressed -= this.VerifyButtons;
		}
        var renderers = bridgeCollider.GetComponentsInChildren<SpriteRenderer>();
		foreach (var renderer in renderers)
		{
			renderer.enabled = true;
		}
    }
}
