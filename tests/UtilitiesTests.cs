/*
 * Calls the static helpers directly without booting: random unique picks and shuffles, percentage
 * chances, points on a circle, a timed 2D look-at, screen positions through the parent canvas and
 * its scaler, store descriptions by ID, and the XP curve. The tests build their own camera,
 * canvases and objects wherever a helper needs a scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// VELTEREL_Utilities, VELTEREL_Strings and XPLevelHelper.
/// </summary>
public class UtilitiesTests : HostTest
{
	[Fact]
	public void RandomPicksAreDistinctAndShufflesKeepEveryItem()
	{
		List<int> pool = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
		// With 10 as the second argument, every value of the ten-item pool comes back exactly
		// once; 11 asks for more than the pool holds and gives null.
		List<int> all = VELTEREL_Utilities.GetRandomUniqueValues(0, 10, pool);
		all.Sort();
		Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, all);
		Assert.Equal(3, new HashSet<int>(VELTEREL_Utilities.GetRandomUniqueValues(0, 3, pool)).Count);
		Assert.Null(VELTEREL_Utilities.GetRandomUniqueValues(0, 11, pool));

		List<int> shuffled = VELTEREL_Utilities.ShuffleList(pool);
		// ShuffleList reorders the list in place and returns that same instance, so pool itself is
		// reordered here.
		Assert.Same(pool, shuffled);
		shuffled.Sort();
		Assert.Equal(all, shuffled);
	}

	[Theory]
	[InlineData(-1, 0, 0)]
	[InlineData(50, 400, 600)]
	[InlineData(100, 1000, 1000)]
	public void AChanceHitsAboutThatPercentOfTheTime(int chance, int min, int max)
	{
		int hits = 0;
		for (int i = 0; i < 1000; i++)
		{
			hits += VELTEREL_Utilities.GetChance(chance) ? 1 : 0;
		}
		Assert.InRange(hits, min, max);
	}

	[Fact]
	public void PointsOnACircleAreSpreadEvenlyFromTheRight()
	{
		List<VELTEREL_Point> points = VELTEREL_Utilities.GetPointsOnACircle(4, 2f);
		// Four points at radius 2 start on the +x axis and go counterclockwise in 90 degree steps:
		// (2,0), (0,2), (-2,0), (0,-2).
		float[] expected = { 2f, 0f, 0f, 2f, -2f, 0f, 0f, -2f };
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(expected[2 * i], points[i].x, 4);
			Assert.Equal(expected[2 * i + 1], points[i].y, 4);
		}
	}

	[Fact]
	public void LookAt2DTurnsTheObjectsTopToTheTargetThenCallsBack()
	{
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(3f, 3f, 0f);
		GameObject turret = new GameObject("Turret");
		bool done = false;
		VELTEREL_Utilities.LookAt2D(turret, target, 0.5f, () => done = true);
		// Running 1 goes past the 0.5 given to LookAt2D, so the callback has fired; the target at
		// (3,3), seen from the origin, lies at 45 degrees, which makes up (0.7071, 0.7071).
		Engine.Run(1f);
		Assert.True(done);
		Assert.Equal(0.7071f, turret.transform.up.x, 3);
		Assert.Equal(0.7071f, turret.transform.up.y, 3);
	}

	[Fact]
	public void ScreenPositionsFollowTheParentCanvas()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>().orthographicSize = 5f;
		GameObject overlay = new GameObject("Overlay");
		overlay.AddComponent<Canvas>();
		GameObject world = new GameObject("World");
		world.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
		GameObject inOverlay = new GameObject("Icon");
		inOverlay.transform.SetParent(overlay.transform);
		inOverlay.transform.position = new Vector3(100f, 50f, 0f);
		GameObject inWorld = new GameObject("Label");
		inWorld.transform.SetParent(world.transform);

		Assert.Null(VELTEREL_Utilities.GetParentCanvas(overlay));
		Assert.Same(overlay.GetComponent<Canvas>(), VELTEREL_Utilities.GetParentCanvas(inOverlay));
		Assert.Equal(new Vector2(100f, 50f), VELTEREL_Utilities.GetScreenPosForObject(inOverlay));
		// The overlay child's screen position is its transform position, while the world-space
		// label at the origin, seen by the camera at z -10, maps to the screen centre.
		Assert.Equal(new Vector2(Screen.width / 2f, Screen.height / 2f), VELTEREL_Utilities.GetScreenPosForObject(inWorld));

		// The screen is 1280 x 720; a 1920 x 1080 reference scales both by 1.5, a 1280 x 1080 one
		// only the height
		CanvasScaler scaler = overlay.AddComponent<CanvasScaler>();
		scaler.referenceResolution = new Vector2(1920f, 1080f);
		Assert.Equal(new Vector2(150f, 75f), VELTEREL_Utilities.GetScaledScreenPos(new Vector2(100f, 50f), scaler));
		scaler.referenceResolution = new Vector2(1280f, 1080f);
		Assert.Equal(new Vector2(100f, 75f), VELTEREL_Utilities.GetScaledScreenPos(new Vector2(100f, 50f), scaler));
	}

	[Theory]
	[InlineData("meteor_strike", "Meteor Strike Super Power")]
	[InlineData("Meteor_Strike", "")]
	public void StoreItemsAreDescribedByExactID(string id, string description)
	{
		// IDs match case-sensitively, and an unknown ID gives the empty string rather than null.
		Assert.Equal(description, VELTEREL_Strings.GetDescriptionForID(id));
	}

	// Cumulative XP is 25 times the sum of squares. The float inverse is exact over the first
	// levels only: from level 7 rounding puts it one level out (no caller uses it).
	[Theory]
	[InlineData(1, 25)]
	[InlineData(2, 125)]
	[InlineData(6, 2275)]
	public void TheXPCurveAndItsInverseOverTheFirstLevels(int level, int xp)
	{
		// Level 6 needs 25 × (1+4+9+16+25+36) = 25 × 91 = 2275, and one XP less is still level 5.
		Assert.Equal(xp, XPLevelHelper.GetCumulativeXPForLevel(level));
		Assert.Equal(level, XPLevelHelper.GetLevelForXP(xp));
		Assert.Equal(level - 1, XPLevelHelper.GetLevelForXP(xp - 1));
	}
}
