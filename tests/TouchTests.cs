using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A swipe (UITouchControl.uiSwipe) collects a production module's stock; a bouncing body
/// (VELTEREL_BallBounce2D) reflects off colliders with the listed tags, as the rebound shell off ships.
/// </summary>
public class TouchTests : HostTest
{
	const string Slot = "GameCanvas/SlotsRight/CrystalSlot";
	const string Pods = "WorldCanvas/Pods/";

	static int Crystals
	{
		get { return Singleton<ResourceManager>.Instance.CP; }
	}

	[Fact]
	public void ASwipeOverAProducingCrystalModuleCollectsItsStock()
	{
		OpenTestLevel();
		// A swipe with no module anywhere goes nowhere
		Assert.DoesNotContain("error", Run("drag GameCanvas/SwipeArea " + Pods + "ModulePod1"));

		Pick("Turret", "LaserTurret", "FireCannon", "EMPCannon");
		Run("click GeneralPool/UnitSelectMenu/Defend", "run 1",
			"down " + Slot, "exit " + Slot, "up " + Slot + " " + Pods + "ModulePod1", "run 10.5");
		int before = Crystals;
		Run("drag GameCanvas/SwipeArea " + Pods + "WeaponPod1");
		Assert.Equal(before, Crystals);
		Run("drag GameCanvas/SwipeArea " + Pods + "ModulePod1");
		Assert.Equal(before + 20, Crystals);
		Run("drag GameCanvas/SwipeArea " + Pods + "ModulePod1");
		Assert.Equal(before + 20, Crystals);
	}

	[Theory]
	[InlineData("Enemy", -5f)]
	[InlineData("Weapon", 3f)]
	public void ABallBouncesOffCollidersWithTheListedTagsOnly(string wallTag, float velocityX)
	{
		GameObject wall = new GameObject("Wall");
		wall.tag = wallTag;
		wall.transform.position = new Vector3(2f, 0f, 0f);
		wall.AddComponent<CircleCollider2D>().radius = 0.5f;

		GameObject ball = new GameObject("Ball");
		ball.SetActive(false);
		ball.AddComponent<CircleCollider2D>().radius = 0.5f;
		Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
		body.velocity = new Vector2(3f, 0f);
		VELTEREL_BallBounce2D bounce = ball.AddComponent<VELTEREL_BallBounce2D>();
		bounce.Target = ball;
		bounce.collisionTags = new List<Tags.GameTags> { Tags.GameTags.Pest, Tags.GameTags.Enemy };
		ball.SetActive(true);

		Engine.Run(1f);
		Assert.Equal(velocityX, body.velocity.x, 3);
		Assert.Equal(0f, body.velocity.y, 3);
	}

	/// <summary>
	/// A rebound turret's shell bounces off the ship it hits in its lane and on to a ship in the next
	/// lane, which no weapon sees.
	/// </summary>
	[Fact]
	public void AReboundShellBouncesOffTheShipItHitsOnToASecondShip()
	{
		OpenTestLevel();
		WeaponTests.Place("ReboundTurret", 2);
		WeaponTests.Spawn("Scout", 2, 2f);
		Enemy second = WeaponTests.Spawn("Scout", 3, 0f);
		Assert.Contains("reflecting", Run("run 3"));
		Assert.Equal(35, second.Defense.Health);
	}
}
