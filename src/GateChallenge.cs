/*
 * On Start, picks a difficulty-scaled number of distinct levers at random, enables only those, and
 * gives each a hold time of 1.5 s per active lever. Each frame, VerifyButtons checks whether all
 * active levers are pressed at the same moment. When they are, it stops them timing out and opens
 * the gate by swapping the closed collider object for the open sprite.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Gate challenge.
/// </summary>
public class GateChallenge : Challenge
{
    [SerializeField] private LeverScript[] leverList;

    [SerializeField] private Collider2D gateCollider;

    [SerializeField] private SpriteRenderer gateOpened;
	
	private int[] positionsIndex;

    public LeverScript[] LeverList
    {
        get { return leverList; }
        set { leverList = value; }
    }

	protected override void OnEnable()
	{
		ChallengeName = "Lever";
		
		base.OnEnable();
	}

    /// <summary>
    /// Start runs after the first OnEnable, so levelGenerator has already been set by
    /// base.OnEnable.
    /// </summary>
    private void Start()
    {
        gateCollider.gameObject.SetActive(true);
        gateOpened.gameObject.SetActive(false);

        // With LeverChallenges = 2 and GetDificulty(4) = 1, this gives min(2, 1) + 1 = 2 levers,
        // capped at LeverList.Length.
        int total = Mathf.Min(LeverList.Length, Mathf.Min(levelGenerator.LeverChallenges, levelGenerator.GetDificulty(4)) + 1);
		positionsIndex = new int[total];

        levelGenerator.LeverChallenges++;

        // Only the slots drawn so far are checked, so index 0 is free until it is drawn. The draw
        // always ends because total ≤ LeverList.Length.
        for (int i = 0; i < positionsIndex.Length; ++i)
        {
            int index = -1;

            do
            {
                index = UnityEngine.Random.Range(0, LeverList.Length);
            }
            while (positionsIndex.Take(i).Contains(index));

			positionsIndex[i] = index;
        }
		
		// All levers are disabled first, so only the drawn ones end up active.
		for (int i = 0; i < LeverList.Length; ++i)
		{
			LeverList[i].gameObject.SetActive(false);
		}

        for (int i = 0; i < positionsIndex.Length; ++i)
        {
            LeverList[positionsIndex[i]].gameObject.SetActive(true);
            // With 3 active levers, each stays pressed for 4.5 s before releasing.
            LeverList[positionsIndex[i]].holdTime = positionsIndex.Length * 1.5f;
        }
    }

    protected override void Update()
    {
        base.Update();
        this.VerifyButtons();
    }

    private void VerifyButtons()
    {
        bool allPressed = true;

        for (int i = 0; i < LeverList.Length; ++i)
        {
            // Inactive levers are skipped, so only the drawn ones must be pressed.
            if (LeverList[i].gameObject.activeSelf && !LeverList[i].IsPressed)
            {
                allPressed = false;
            }
        }

        if (!allPressed)
        {
            return;
        }

        for (int i = 0; i < LeverList.Length; ++i)
        {
			if (LeverList[i].gameObject.activeSelf)
			{
            	// With WillDeactivate false, LeverScript stops counting down, so the levers stay
            	// pressed.
            	LeverList[i].WillDeactivate = false;
			}
        }

        this.OpenGate();
    }

    private void OpenGate()
    {
        Logger.Log("The gates are open!");

        // The closed gate's object is deactivated, removing its collider, and the open sprite is
        // shown.
        gateCollider.gameObject.SetActive(false);
        gateOpened.gameObject.SetActive(true);
    }
}
