using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level's meteor strike button, confirmed, strikes the enemies with one meteor strike
/// held, or opens the store on the power-ups when none is.
/// </summary>
public class MeteorStrikeTests : HostTest
{
	const string Button = "GameCanvas/MeteorStrike";

	// The test level's five scouts are all out 10 s after "Defend", its mothership not yet
	void StartTestLevelWithItsEnemiesOut()
	{
		BeginTestLevel();
		Run("run 10");
	}

	string CallAndConfirm()
	{
		// The confirm popup comes up with play paused a frame later
		return Run("click " + Button, "run 0.1", "click GeneralPool/PopUpConfirm/Yes");
	}

	[Fact]
	public void AMeteorStrikeHeldIsTakenAndStrikesTheEnemiesAndTheButtonComesBackAfterTenSeconds()
	{
		StartTestLevelWithItsEnemiesOut();
		StoreInventory.GiveItem("meteor_strike", 2);
		Assert.Equal(5, SpawnManager.CurrentAliveEnemies.Count);

		Assert.Contains("Notification: Warning Meteor Strike!", CallAndConfirm());
		Assert.Contains("MeteorStrike (disabled)\n  Count \"1\"", Run("show " + Button).Replace("\r", ""));
		Run("run 4");
		Assert.Empty(SpawnManager.CurrentAliveEnemies);
		Run("run 6");
		Assert.True(Find(Button).GetComponent<Button>().interactable);
	}

	[Fact]
	public void WithNoneHeldTheStoreOpensOnThePowerUpsAndPlayPauses()
	{
		StartTestLevelWithItsEnemiesOut();
		CallAndConfirm();
		Run("run 0.1");
		Assert.Equal(0f, Time.timeScale);
		string tabs = Run("show GeneralPool/StoreCanvas");
		Assert.Contains("Weapons (disabled)", tabs);
		Assert.Contains("Description \"Meteor Strike Super Power\"", tabs);
		Assert.Equal(5, SpawnManager.CurrentAliveEnemies.Count);
		Assert.True(Find(Button).GetComponent<Button>().interactable);
	}

	/// <summary>
	/// No more than ten enemies are struck at once, the first ten alive.
	/// </summary>
	[Fact]
	public void AtMostTenEnemiesAreStruck()
	{
		StartTestLevelWithItsEnemiesOut();
		for (int i = 0; i < 7; i++)
		{
			GameObject scout = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.Enemy, "Scout");
			scout.transform.position = new Vector3(0, 3, 0);
			SpawnManager.CurrentAliveEnemies.Add(scout);
		}
		GameObject eleventh = SpawnManager.CurrentAliveEnemies[10], twelfth = SpawnManager.CurrentAliveEnemies[11];
		StoreInventory.GiveItem("meteor_strike", 1);
		CallAndConfirm();
		Run("run 5");
		Assert.Equal(new[] { eleventh, twelfth }, SpawnManager.CurrentAliveEnemies);
	}
}
