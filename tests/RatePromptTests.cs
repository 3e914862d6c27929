using UnityEngine;
using Xunit;

/// <summary>
/// The rate prompt is answered by a tap on the device's dialog.
/// </summary>
public class RatePromptTests : HostTest
{
	[Fact]
	public void ATapOnRemindAnswersThePromptAndPutsItOffToBootSix()
	{
		PlayerPrefs.SetInt("BootUpCount", 2);
		Boot();
		Run("click MainMenu/Play", "run 2", "click SystemSelect/Back", "run 2", "click AndroidRateUsPopUp/REMIND", "run 0.1");
		Assert.Equal(6, PlayerPrefs.GetInt("BootCountToRate", 3));
		Assert.Null(Find("AndroidRateUsPopUp"));
	}
}
