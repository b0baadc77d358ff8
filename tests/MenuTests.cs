/*
 * Exercises the main menu's innerFollow manager, the ad manager and the music object by calling
 * their methods through clicks. It then checks PlayerPrefs, which objects are shown, panel alphas
 * and the captured output. Ad availability is switched through the static Advertisement and
 * AdColony fields between steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest
{
	static innerFollow Menu => Get<innerFollow>("MenuManager");

	[Fact]
	public void FirstLaunchGrantsCashOnceAndTheMenuGlidesToTheSavedBus()
	{
		// The first frame saves 10000 cash. After a restart with 500 saved, the grant is not
		// repeated, and the menu targets saved bus 3, moving toward it over a second.
		Type("wait 0.1");
		Assert.Equal(10000, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("$ 10000", Get<UILabel>("cash").text);

		PlayerPrefs.SetInt("Cash", 500);
		PlayerPrefs.SetInt("SelectedBus", 3);
		Restart();
		Type("wait 1");
		Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
		Assert.Same(Menu.target3, Menu.target);
		Assert.Equal(3, HelperClass.vehicleIndex);
		Assert.InRange(Menu.transform.position.x, 20f, 29f);
	}

	[Fact]
	public void VehicleSelectCyclesThroughEveryBusAndShowsOnlyItsBars()
	{
		Type("click MenuManager menuIndexTwo", "wait 1");
		Assert.Equal(1f, Get<UIPanel>("vehicleSelect").alpha);
		Assert.Equal(0f, Get<UIPanel>("mainMenu").alpha);
		// Next cycles through buses 2 to 5 and wraps to 1. For each bus, exactly three bars are
		// shown across all five buses. Every bus except 1 shows an unlock note, and only bus 1
		// shows the select button.
		foreach (string bus in new[] { "2", "3", "4", "5", "1" })
		{
			Type("click MenuManager next");
			Assert.Equal("target" + bus, Menu.target.gameObject.name);
			Assert.All(new[] { "speed0", "handling0", "grip0" }, bar => Assert.True(Shown(bar + bus)));
			Assert.Equal(3, Enumerable.Range(1, 5).Sum(i => new[] { "speed0", "handling0", "grip0" }.Count(bar => Shown(bar + i))));
			Assert.Equal(bus != "1", Shown("unlockNote" + bus));
			Assert.Equal(bus == "1", Shown("selectBtn"));
		}
		// Previous from bus 1 wraps back to bus 5.
		Type("click MenuManager previous");
		Assert.Same(Menu.target5, Menu.target);
	}

	[Fact]
	public void BuyingTakesThePriceOrShowsTheError()
	{
		// The starting 10000 cash cannot buy bus 2, so the error shows and nothing is charged.
		Type("click MenuManager menuIndexTwo", "click MenuManager next", "click MenuManager BuyBus2");
		Assert.True(Shown("errorMessage"));
		Assert.Equal(10000, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("bus2"));
		Type("click MenuManager hideError");
		Assert.False(Shown("errorMessage"));

		// Each price plus 7 leaves 7 after buying; for bus 2, 35007 minus 35000 gives 7. The
		// bought bus loses its unlock note and shows the select button.
		foreach (var (bus, price) in new[] { (2, 35000), (3, 50000), (4, 75000), (5, 100000) })
		{
			PlayerPrefs.SetInt("Cash", price + 7);
			Type("click MenuManager BuyBus" + bus);
			Assert.Equal(7, PlayerPrefs.GetInt("Cash"));
			Assert.Equal(1, PlayerPrefs.GetInt("bus" + bus));
			Assert.False(Shown("unlockNote" + bus));
			Assert.True(Shown("selectBtn"));
			Type("click MenuManager next");
		}
		// Exactly 35000 is enough for bus 2, which leaves 0 cash.
		PlayerPrefs.SetInt("Cash", 35000);
		Type("click MenuManager previous", "click MenuManager previous", "click MenuManager previous", "click MenuManager BuyBus2");
		Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void SelectSavesOnlyAnOwnedBus()
	{
		// Select on the unowned bus 2 saves nothing and stays on menu index 2. Once bus2 is 1,
		// Select saves 2, sets the vehicle index and returns to index 1.
		Type("click MenuManager menuIndexTwo", "click MenuManager next", "click MenuManager Select");
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedBus"));
		Assert.Equal(1, HelperClass.vehicleIndex);
		Assert.Equal(2, Menu.menuIndex);

		PlayerPrefs.SetInt("bus2", 1);
		Type("click MenuManager Select");
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedBus"));
		Assert.Equal(2, HelperClass.vehicleIndex);
		Assert.Equal(1, Menu.menuIndex);
	}

	[Fact]
	public void LevelSelectShowsEachLevelPlayableOrLocked()
	{
		PlayerPrefs.SetInt("lvl2", 1);
		PlayerPrefs.SetInt("lvl5", 1);
		Type("click MenuManager menuIndexThree", "wait 1");
		Assert.Equal(1f, Get<UIPanel>("levelSelect").alpha);
		// Only levels with a saved lvl key show their playable button; the rest show the variant
		// ending in L.
		for (int i = 2; i <= 7; i++)
		{
			Assert.Equal(i == 2 || i == 5, Shown("lvl" + i));
			Assert.Equal(i != 2 && i != 5, Shown("lvl" + i + "L"));
		}
	}

	[Fact]
	public void StartingALevelShowsAnInterstitialThenLoadsIt()
	{
		// Starting level 4 shows one interstitial before loading, and two interstitial loads are
		// logged. moreGames then opens the store page once, and Quit sets Engine.quit.
		Type("click MenuManager load04");
		Assert.Equal("4", Application.loadedLevelName);
		Assert.Equal(1, Count("AdMob: showing the interstitial"));
		Assert.Equal(2, Count("AdMob: interstitial loaded"));

		Type("load MainMenu", "click MenuManager moreGames", "click MenuManager Quit");
		Assert.Equal(1, Count("OpenURL: https://play.google.com/store/apps/developer?id=Sample+Games"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OneAdShowsTwoSecondsAfterStartFromWhicheverNetworkIsReady()
	{
		// No ad shows before two seconds and one shows by 2.1 s. With both flags off, the
		// interstitial is used.
		Type("wait 1.9");
		Assert.Equal(0, Count("showing"));
		Type("wait 0.2");
		Assert.Equal(1, Count("showing"));

		Advertisement.ready = AdColony.available = false;
		Restart();
		Type("wait 2.1");
		Assert.Equal(1, Count("AdMob: showing the interstitial"));
	}

	[Fact]
	public void RewardedAdPaysOnlyForAWatchedVideo()
	{
		// A finished video raises cash from 10000 to 15000, and skipped or failed videos pay
		// nothing. With Advertisement not ready, AdColony pays 5000 more. With neither network
		// available, nothing is paid and one message is logged.
		Type("click AdManager ShowRewardedAd");
		Assert.Equal(15000, PlayerPrefs.GetInt("Cash"));
		Advertisement.result = ShowResult.Skipped;
		Type("click AdManager ShowRewardedAd");
		Advertisement.result = ShowResult.Failed;
		Type("click AdManager ShowRewardedAd");
		Assert.Equal(15000, PlayerPrefs.GetInt("Cash"));

		Advertisement.ready = false;
		Type("click AdManager ShowRewardedAd");
		Assert.Equal(20000, PlayerPrefs.GetInt("Cash"));
		AdColony.available = false;
		Type("click AdManager ShowRewardedAd");
		Assert.Equal(20000, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(1, Count("V4VC Ad Not Available"));
	}

	[Fact]
	public void RewardButtonShowsWhileARewardedAdCanPlayOutsideTheLevelPanel()
	{
		// The button stays while either network can play and hides when neither can. It also hides
		// while the rewarded zone is loading, and opening the level panel hides it.
		Assert.True(Shown("freeCash"));
		Advertisement.ready = false;
		Type("wait 0.1");
		Assert.True(Shown("freeCash"));
		AdColony.available = false;
		Type("wait 0.1");
		Assert.False(Shown("freeCash"));
		Advertisement.ready = true;
		Advertisement.loading.Add("rewardedVideoZone");
		Type("wait 0.1");
		Assert.False(Shown("freeCash"));
		Advertisement.loading.Clear();
		Type("wait 0.1");
		Assert.True(Shown("freeCash"));
		Type("click MenuManager menuIndexThree");
		Assert.False(Shown("freeCash"));
	}

	[Fact]
	public void MusicOutlivesALevelAndStaysSingle()
	{
		// Music survives loading a level and returning to the menu as the same single instance.
		MusicManager music = Get<MusicManager>("Music");
		Type("click MenuManager load01");
		Assert.Same(music, Get<MusicManager>("Music"));
		Type("click GamePlay menuClicked");
		Assert.Single(Engine.objects, obj => obj.name == "Music");
		Assert.Same(music, Get<MusicManager>("Music"));
	}
}
