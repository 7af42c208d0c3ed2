/*
 * Checks that a half-second right swipe moves the player about one unit and then stops, and that
 * two quick taps fire once until 0.5 s has passed.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Harness
{
	[Fact]
	public void SwipesSteerThePlayerAndTapsFireAtMostOncePerTimeToFire()
	{
		StartGame(false);
		var player = Find("Player");
		var x = player.transform.position.x;
		Run("swipe right 0.5");
		Assert.InRange(player.transform.position.x, x + 0.9f, x + 1.1f);
		x = player.transform.position.x;
		Run("wait 0.5");
		Assert.Equal(x, player.transform.position.x);

		var fired = 0;
		player.GetComponent<PlayerScript>().HasFired += () => fired++;
		Run("tap", "tap");
		Assert.Equal(1, fired);
		Run("wait 0.5", "tap");
		Assert.Equal(2, fired);
	}
}
