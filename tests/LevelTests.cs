/*
 * Plays the bus levels by loading scenes, pressing GamePlay buttons, moving and speeding the bus
 * and advancing time. It then reads HUD labels, panel alphas, PlayerPrefs and the captured console
 * output. Every test starts from the base class state: main menu, fresh prefs, ads ready and a
 * finished ad result. The GamePlayManager on "GamePlay" holds the timer and the game-over state.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelTests : GameTest
{
	static GamePlayManager Play => Get<GamePlayManager>("GamePlay");

	static float Alpha(string panel) => Get<UIPanel>(panel).alpha;

	[Fact]
	public void TheChosenBusIsDrivenAndTheHudCountsDownAfterTheInstructions()
	{
		// SelectedBus is saved before the level loads, and the manager's bus is then expected to
		// be Bus02.
		PlayerPrefs.SetInt("SelectedBus", 2);
		Type("click MenuManager load01", "wait 1");
		Assert.Same(GameObject.Find("Bus02"), Play.bus);
		Assert.Equal(1f, Alpha("instPanel"));
		Assert.False(Shown("GamePlayGUI"));
		// The timer is still 120 after a one-second wait, so the countdown does not run while the
		// instructions panel is up.
		Assert.Equal(120f, Play.levelTimer);

		Type("click GamePlay gotIt");
		Assert.True(Shown("GamePlayGUI"));
		// At 120 seconds the label reads 02:00, and one second after gotIt it reads 01:59.
		Assert.Equal("Time: 02:00", Get<UILabel>("timeLabel").text);
		Type("wait 1");
		Assert.Equal("Time: 01:59", Get<UILabel>("timeLabel").text);
		Assert.Equal("$ 10000", Get<UILabel>("cashLabel").text);
		Assert.Equal("On Board: 0", Get<UILabel>("onBoardLabel").text);
		Assert.Equal(0f, Alpha("instPanel"));
	}

	[Fact]
	public void ANewPlayerWhoNeverPressedSelectDrivesBusOne()
	{
		// With no SelectedBus saved, both the manager and the camera must use bus 1, and no
		// exception may be logged.
		Type("click MenuManager load01");
		Assert.Equal(1, HelperClass.vehicleIndex);
		Assert.Same(GameObject.Find("Bus01"), Play.bus);
		Assert.Same(GameObject.Find("Bus01").transform, Get<RCCCarCamera>("MainCamera").playerCar);
		Assert.Equal(0, Count("Exception"));
	}

	[Fact]
	public void TheTimerShowsTheSecondsInTwoDigits()
	{
		Type("click MenuManager load01", "click GamePlay gotIt");
		// Each pair gives minutes and two-digit seconds: 125 gives 02:05, 65 gives 01:05, 9 gives
		// 00:09 and 190 gives 03:10. The 0.04 s wait lets the label refresh.
		foreach (var (left, text) in new[] { (125f, "Time: 02:05"), (65f, "Time: 01:05"), (9f, "Time: 00:09"), (190f, "Time: 03:10") })
		{
			Play.levelTimer = left;
			Type("wait 0.04");
			Assert.Equal(text, Get<UILabel>("timeLabel").text);
		}
	}

	[Fact]
	public void TimeOutEndsTheRunWithOneAd()
	{
		Type("click MenuManager load01", "click GamePlay gotIt");
		// Half a second left runs out within the two-second wait. The over panel then shows, along
		// with one ad.
		Play.levelTimer = 0.5f;
		Type("wait 2");
		Assert.Equal(1f, Alpha("over"));
		Assert.False(Shown("GamePlayGUI"));
		Assert.Equal(1, Count("Unity Ads: showing"));

		// With the first network not ready, the second game over uses the interstitial. The
		// expected count of two includes the interstitial shown when the menu started the level.
		Advertisement.ready = false;
		Type("click GamePlay restartClicked", "click GamePlay gotIt");
		Play.levelTimer = 0.5f;
		Type("wait 2");
		Assert.Equal(1f, Alpha("over"));
		Assert.Equal(2, Count("AdMob: showing the interstitial"));
	}

	[Fact]
	public void PauseStopsTimeAndTheButtonsLoadTheirScenes()
	{
		// Pausing sets timeScale to 0 and adds a second interstitial to the one from starting the
		// level. The timer then stays frozen through a further wait.
		Type("click MenuManager load01", "click GamePlay gotIt", "click GamePlay pauseClicked", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1f, Alpha("pause"));
		Assert.Equal(0f, Get<TweenAlpha>("pauseBtn").value);
		Assert.Equal(2, Count("AdMob: showing the interstitial"));
		float left = Play.levelTimer;
		Type("wait 1");
		Assert.Equal(left, Play.levelTimer);

		Type("click GamePlay resumeClicked", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, Alpha("pause"));
		// Restarting from pause reloads scene 1, sets time back to normal and raises the
		// instructions flag again.
		Type("click GamePlay pauseClicked", "click GamePlay restartClicked");
		Assert.Equal("1", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.instr);
		Type("click GamePlay nextLevel");
		Assert.Equal("2", Application.loadedLevelName);
		// In scene 7, nextLevel stays in the same scene and logs one error about build index 8.
		Type("load 7", "click GamePlay nextLevel");
		Assert.Equal("7", Application.loadedLevelName);
		Assert.Equal(1, Count("Error: Scene with build index 8"));
		Type("click GamePlay menuClicked");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SteeringModeIsKeptOnTheChosenBus()
	{
		// steerControl sets the flag on the bus and keeps reapplying it, so a flag flipped by hand
		// is restored after a short wait. The same holds in button mode.
		Type("click MenuManager load01", "click GamePlay steerControl");
		RCCCarControllerV2 car = Get<RCCCarControllerV2>("Bus01");
		Assert.True(car.steeringWheelControl);
		car.steeringWheelControl = false;
		Type("wait 0.04");
		Assert.True(car.steeringWheelControl);
		Type("click GamePlay buttonControl");
		car.steeringWheelControl = true;
		Type("wait 0.04");
		Assert.False(car.steeringWheelControl);
	}

	[Fact]
	public void TheFollowCameraTakesTheChosenBusAndTurnsIntoTheInnerView()
	{
		// Bus 2 expects distance 10 and height 0, and bus 4 expects 15 and 1. Only the chosen bus
		// has its busMap active and can be controlled.
		foreach (var (bus, distance, height) in new[] { (2, 10f, 0f), (4, 15f, 1f) })
		{
			PlayerPrefs.SetInt("SelectedBus", bus);
			Type("load 1");
			Assert.Equal("Bus0" + bus, Get<RCCCarCamera>("MainCamera").playerCar.gameObject.name);
			Assert.Equal(distance, Get<RCCCarCamera>("MainCamera").distance);
			Assert.Equal(height, Get<RCCCarCamera>("MainCamera").heightOffset);
			for (int i = 1; i <= 5; i++)
			{
				Assert.Equal(i == bus, GameObject.Find("Bus0" + i).transform.FindChild("busMap").gameObject.activeInHierarchy);
				Assert.Equal(i == bus, Get<RCCCarControllerV2>("Bus0" + i).canControl);
			}
		}
		// changeCam disables the follow camera and places the camera at the innerCam of Bus04, the
		// last bus loaded. A second click re-enables it at (6, 3, -15).
		Type("click MainCamera changeCam", "wait 1");
		Assert.False(Get<RCCCarCamera>("MainCamera").enabled);
		Assert.Equal(GameObject.Find("Bus04").transform.FindChild("innerCam").position, GameObject.Find("MainCamera").transform.position);
		Type("click MainCamera changeCam");
		Assert.True(Get<RCCCarCamera>("MainCamera").enabled);
		Assert.Equal(new Vector3(6f, 3f, -15f), GameObject.Find("MainCamera").transform.position);
	}

	[Fact]
	public void APassengerWalksToTheStoppedBusAndBoards()
	{
		// While the bus drives past Passenger1, "hit" output appears, but the passenger stays at z
		// 30.
		Type("click MenuManager load01", "click GamePlay gotIt", "move Bus01 -12 0 12", "speed 10", "wait 0.5");
		Transform passenger = GameObject.Find("Passenger1").transform;
		Assert.True(Count("hit") > 0);
		Assert.Equal(30f, passenger.position.z);

		// Once the bus stops, the passenger walks toward it. Moving again clears walk, and a long
		// stop lets the passenger board, disappear and raise the on-board count.
		Type("speed 0", "wait 1");
		Assert.InRange(passenger.position.z, 28f, 29f);
		Assert.Equal("walk=True", Get<Animator>("Passenger1").parameters);
		Type("speed 10", "wait 0.1");
		Assert.Equal("walk=False", Get<Animator>("Passenger1").parameters);
		Type("speed 0", "wait 10");
		Assert.False(Shown("Passenger1"));
		Assert.Equal("On Board: 1", Get<UILabel>("onBoardLabel").text);
	}

	[Fact]
	public void StoppingAtTheStopLetsPassengersOutForCashAndUnlocksTheNextLevel()
	{
		// Passing the stop at speed 20 does not count as arriving; stopping there does.
		Type("click MenuManager load01", "click GamePlay gotIt", "move Bus01 -12 0 92", "speed 20", "wait 1");
		busArrival stop = Get<busArrival>("BusStop");
		Assert.False(stop.arrived);

		Type("speed 0", "wait 0.5");
		Assert.True(stop.arrived);
		// Each second one passenger is dropped. Clone names count down 3, 2, 1, each drop pays 500
		// to 999 cash, plays the arrival sound and lands 0.1 to 1.5 ahead of instPoint in z.
		for (int i = 1; i <= 3; i++)
		{
			int cash = PlayerPrefs.GetInt("Cash");
			Type("wait 1");
			Assert.InRange(PlayerPrefs.GetInt("Cash") - cash, 500, 999);
			Assert.Equal(i, Count("Sound arrival"));
			Transform dropped = GameObject.Find("DropPassenger" + (4 - i) + "(Clone)").transform;
			Assert.InRange(dropped.position.z - stop.instPoint.position.z, 0.1f, 1.5f);
		}
		// Completion shows the panel and one ad at once, but lvl2 is saved only about two seconds
		// later, after the last dropped passenger is gone. Time is then stopped.
		Assert.Equal(1f, Alpha("complete"));
		Assert.Equal(1, Count("Unity Ads: showing"));
		Assert.Equal(0, PlayerPrefs.GetInt("lvl2"));
		Type("wait 1");
		Assert.False(Shown("DropPassenger3(Clone)"));
		Type("wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("lvl2"));
		Assert.Equal(0f, Time.timeScale);

		// Level 7 also completes, yet none of the keys lvl3 to lvl8 is set.
		Type("load 7", "click GamePlay gotIt", "move Bus01 -12 0 92", "wait 5");
		Assert.Equal(1f, Alpha("complete"));
		for (int i = 3; i <= 8; i++) Assert.Equal(0, PlayerPrefs.GetInt("lvl" + i));
	}

	[Fact]
	public void HittingTheRockOrEnteringTheBusCheckEndsTheRun()
	{
		// Starting from either x -25 or x 25 at z 47, speed 30 ends the run within 0.2 s, zeroes
		// the bus speed and removes control.
		foreach (string place in new[] { "-25 0 47", "25 0 47" })
		{
			Type("load 1", "click GamePlay gotIt", "move Bus01 " + place, "speed 30", "wait 0.2");
			Assert.True(GamePlayManager.isOver);
			Assert.Equal(1f, Alpha("over"));
			Assert.False(Get<RCCCarControllerV2>("Bus01").canControl);
			Assert.Equal(0f, Get<RCCCarControllerV2>("Bus01").speed);
		}
	}

	[Fact]
	public void TheSurfaceGetsItsOwnCopyOfTheRoadsMaterialWithItsOpacity()
	{
		Type("load 1");
		Material material = Get<MeshRenderer>("Surface").sharedMaterial;
		Assert.Equal("surfaceAlphaMaterial(Clone)", material.name);
		Assert.Equal(0.5f, material.color.a);

		// Scene 2 is loaded directly and the engine stepped by hand. Setting materialType to 0
		// switches the surface to its own copy of surfaceMaterial, still at alpha 0.5.
		Application.LoadLevel("2");
		Engine.Step(0.1f);
		Get<RoadScript>("Road").materialType = 0;
		Engine.Step(0.1f);
		Assert.Equal("surfaceMaterial(Clone)", Get<MeshRenderer>("Surface").sharedMaterial.name);
		Assert.Equal(0.5f, Get<MeshRenderer>("Surface").sharedMaterial.color.a);
	}
}
