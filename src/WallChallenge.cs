/*
 * Links a lever to the crouch wall. When the lever is pressed, the gate opens once, any crouch is
 * released, and the CrouchScript is marked complete so it stops toggling.
 */
using UnityEngine;

public class WallChallenge : Challenge
{
    [SerializeField] private LeverScript lever1;

    [SerializeField] private Collider2D gateCollider;

    [SerializeField] private CrouchScript wallCollider;
	
	private bool completed;

    /// <summary>
    /// Runs the challenge.
    /// </summary>
    protected override void OnEnable()
    {
		ChallengeName = "Wall";
		
		base.OnEnable();
    }
    private void Start()
    {
        gateCollider.enabled = true;
        gateCollider.GetComponentInChildren<SpriteRenderer>().enabled = true;
    }

    protected override void Update()
    {
        base.Update();
        this.VerifyButtons();
    }

    private void VerifyButtons()
    {
        // The completed flag makes OpenGate run only once, even though this check runs every
        // frame.
        if (lever1.IsPressed && !completed) {
            this.OpenGate();
        }
    }

    private void OpenGate()
    {
        // The release happens before isCompleted is set, so the player's collider and animation
        // are restored first.
        wallCollider.doRelease();
        Logger.Log("The gates are open!");

        this.gateCollider.enabled = false;
		completed = true;
        wallCollider.isCompleted = true;
        gateCollider.GetComponentInChildren<SpriteRenderer>().enabled = false;

    }
}
