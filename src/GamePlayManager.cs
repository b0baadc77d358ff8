/*
 * Runs one level's in-game UI. Start picks the bus object from HelperClass.vehicleIndex. Each
 * frame, Update refreshes the cash, on-board and countdown labels, then fades the pause, complete
 * and game-over panels with TweenAlpha according to the static flags isPaused, isComplete and
 * isOver. Those flags are static, so they keep their values across scene loads, which is why Start
 * clears them. Button handlers change Time.timeScale, the control mode and the loaded scene.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
		/// <summary>
		/// Faded by their TweenAlpha components in Update, except that complete and over are forced
		/// to alpha 1 directly when shown.
		/// </summary>
		public UIPanel pause;
		public UIPanel complete;
		public UIPanel over;
		public UIPanel instPanel;
		public GameObject pauseBtn;
		public GameObject GamePlayGUI;
		/// <summary>
		/// isOver is set here when the timer runs out and isPaused by the pause and resume
		/// handlers; isComplete is only cleared in this class.
		/// </summary>
		public static bool isComplete;
		public static bool isOver ;
		public static bool isPaused ;
		public UILabel timeLabel;
		public UILabel onBoardLabel;
		public UILabel cashLabel;
		float seconds;
		/// <summary>
		/// Limits each level end to one advertisement; cleared after the first show.
		/// </summary>
		public bool once;
		/// <summary>
		/// While true, the instructions panel is shown and the countdown does not run.
		/// </summary>
		public bool instr;
		public GameObject  bus;
		/// <summary>
		/// Static, so the chosen control mode carries into later scenes; Update copies it into the
		/// car controller every frame.
		/// </summary>
		public static bool steer;
		/// <summary>
		/// Seconds left, reduced by Time.deltaTime each frame.
		/// </summary>
		public  float levelTimer = 120;
	// Use this for initialization
		void Start ()
		{
				instr = true;
				UpdateCash (0);
				// Values 1 to 5 find Bus01 to Bus05; any other value leaves bus as set in the
				// Inspector.
				if (HelperClass.vehicleIndex == 1) {
						bus = GameObject.Find ("Bus01");
				} else if (HelperClass.vehicleIndex == 2) {
						bus = GameObject.Find ("Bus02");
				} else if (HelperClass.vehicleIndex == 3) {
						bus = GameObject.Find ("Bus03");
				} else if (HelperClass.vehicleIndex == 4) {
						bus = GameObject.Find ("Bus04");
				} else if (HelperClass.vehicleIndex == 5) {
						bus = GameObject.Find ("Bus05");
				}
				// Clears state left from a previous level, including a timeScale of 0 after
				// pausing.
				once = true;
				isPaused = false;
				isComplete = false;
				isOver = false;
				Time.timeScale = 1;

		}

		/// <summary>
		/// A missing Cash key reads as 0, so Start's call with 0 stores the current total; for
		/// example, 50 plus an add of 20 saves 70.
		/// </summary>
		public void UpdateCash (int add)
		{
				PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + add); 
		}

	// Update is called once per frame
		void Update ()
		{

				cashLabel.text = "$ " + PlayerPrefs.GetInt ("Cash").ToString ();
				// Needs bus to be found in Start, or these component lookups throw.
				onBoardLabel.text = "On Board: " + bus.GetComponent<onBoard> ().count;
				if (steer) {
						if (!bus.GetComponent<RCCCarControllerV2> ().steeringWheelControl) {
								bus.GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
						}
				} else if (!steer) {
						if (bus.GetComponent<RCCCarControllerV2> ().steeringWheelControl) {
								bus.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
						}
				}

				if (instr == true) {
						instPanel.GetComponent<TweenAlpha> ().PlayForward ();
						if (GamePlayGUI.activeInHierarchy) {
								GamePlayGUI.SetActive (false);
						}
				} else {
		
						// Whole seconds left. For example, 125 gives "Time:
						// 02:05", with the seconds in two digits.
						seconds = Mathf.RoundToInt (levelTimer);
						instPanel.GetComponent<TweenAlpha> ().PlayReverse ();
						if (seconds < 60) {
								timeLabel.text = "Time: 00:" + seconds.ToString ("00");
						} else if (seconds >= 60 && seconds < 120) {
								timeLabel.text = "Time: 01:" + (seconds - 60).ToString ("00");
						} else if (seconds >= 120 && seconds < 180) {
								timeLabel.text = "Time: 02:" + (seconds - 120).ToString ("00");
						} else if (seconds >= 180 && seconds < 240) {
								timeLabel.text = "Time: 03:" + (seconds - 180).ToString ("00");
						} else if (seconds >= 240 && seconds < 300) {
								timeLabel.text = "Time: 04:" + (seconds - 240).ToString ("00");
						} else if (seconds >= 300 && seconds < 360) {
								timeLabel.text = "Time: 05:" + (seconds - 300).ToString ("00");
						} else if (seconds >= 360) {
								timeLabel.text = "Time: 06:" + (seconds - 360).ToString ("00");
						}
		
						// Once levelTimer reaches zero or below, isOver is set on every later
						// frame.
						if (levelTimer > 0) { 
								levelTimer -= Time.deltaTime; 
						} else {
								isOver = true;
						}
				}

				if (isPaused == false && isComplete == false && isOver == false) {
			
						// The gameplay GUI comes back only after the instructions are dismissed.
						if (GamePlayGUI.activeInHierarchy == false && instr == false) {
								GamePlayGUI.SetActive (true);
						}
						pause.GetComponent<TweenAlpha> ().PlayReverse ();
						complete.GetComponent<TweenAlpha> ().PlayReverse ();
						over.GetComponent<TweenAlpha> ().PlayReverse ();
						pauseBtn.GetComponent<TweenAlpha> ().PlayForward ();
				} else {
						if (GamePlayGUI.activeInHierarchy == true) {
								GamePlayGUI.SetActive (false);
						}
						if (isPaused == true) {
								pauseBtn.GetComponent<TweenAlpha> ().PlayReverse ();
								pause.GetComponent<TweenAlpha> ().PlayForward ();
								complete.GetComponent<TweenAlpha> ().PlayReverse ();
								over.GetComponent<TweenAlpha> ().PlayReverse ();
						}
						// Requires isOver to be false, so the game-over panel takes precedence
						// when both are set.
						if (isComplete == true && isOver == false) {
								if (once == true) {

										// Shows the Advertisement ad if ready, otherwise the
										// AdmobAd interstitial, and preloads the next one.
										if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
												UnityEngine.Advertisements.Advertisement.Show ();
												once = false;
										} else {
												AdmobAd.Instance ().ShowInterstitialAd ();
												AdmobAd.Instance ().LoadInterstitialAd (true);
												once = false;
										}

								}
				
								pauseBtn.GetComponent<TweenAlpha> ().PlayReverse ();
								pause.GetComponent<TweenAlpha> ().PlayReverse ();
								complete.alpha = 1;
								over.GetComponent<TweenAlpha> ().PlayReverse ();
						}
						if (isOver == true) {
				
								if (once == true) {
										if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
												UnityEngine.Advertisements.Advertisement.Show ();
												once = false;
										} else {
												AdmobAd.Instance ().ShowInterstitialAd ();
												AdmobAd.Instance ().LoadInterstitialAd (true);
												once = false;
										}
								}

								pauseBtn.GetComponent<TweenAlpha> ().PlayReverse ();
								pause.GetComponent<TweenAlpha> ().PlayReverse ();
								complete.GetComponent<TweenAlpha> ().PlayReverse ();
								over.alpha = 1;
						}
				}
		}
		
		/// <summary>
		/// A timeScale of 0 makes Time.deltaTime zero, so the countdown in Update stops.
		/// </summary>
		public void pauseClicked ()
		{
			AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
				Time.timeScale = 0;
				isPaused = true;
		}

		public void resumeClicked ()
		{
				Time.timeScale = 1;
				isPaused = false;
		}

		/// <summary>
		/// Restores timeScale before reloading, since a paused level leaves it at 0.
		/// </summary>
		public void restartClicked ()
		{
				Time.timeScale = 1;
				Application.LoadLevel (Application.loadedLevel);
		}

		public void menuClicked ()
		{
				Time.timeScale = 1;
				Application.LoadLevel ("MainMenu");
		}

		public void nextLevel ()
		{
				// Loads the scene after the current one in build order.
				Application.LoadLevel (Application.loadedLevel + 1);
		}

		/// <summary>
		/// Update then fades the instructions out and starts the countdown.
		/// </summary>
		public void gotIt ()
		{
				instr = false;
				GamePlayGUI.SetActive (true);
		}

		/// <summary>
		/// Sets the controller at once as well as the flag that Update keeps in sync.
		/// </summary>
		public void steerControl ()
		{
				steer = true;
				bus.GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
		}

		public void buttonControl ()
		{
				steer = false;
				bus.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		}


}
