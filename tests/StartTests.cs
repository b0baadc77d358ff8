/*
 * After startup the MainMenu scene is loaded, with only the main panel at full alpha.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartsOnMainMenuWithTheMainPanelFadedIn()
	{
		Type("wait 1.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Get<UIPanel>("mainMenu").alpha);
		Assert.Equal(0f, Get<UIPanel>("vehicleSelect").alpha);
		Assert.Equal(0f, Get<UIPanel>("levelSelect").alpha);
	}
}
