/*
 * Runs a menu scene. The object this sits on moves toward one of five vehicle transforms, and
 * three panels fade in and out through their TweenAlpha components. Vehicle purchases, the chosen
 * vehicle and the level unlock flags live in PlayerPrefs. The shared field target ties the class
 * together: Start picks it from the saved SelectedBus, next and previous rotate it, and Update,
 * SetCamTarget and Select all read it or branch on it. Each purchase subtracts from the Cash key
 * and sets a busN flag, which SetCamTarget and Select then check; the lvlN flags are only read
 * here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class innerFollow : MonoBehaviour {

    public UIPanel mainMenu;
    public UIPanel vehicleSelect;
    public UIPanel levelSelect;

    public GameObject lvl1;
    public GameObject lvl2;
    public GameObject lvl3;
    public GameObject lvl4;
    public GameObject lvl5;
    public GameObject lvl6;
    public GameObject lvl7;

    /// <summary>
    /// Locked versions of levels 2 to 7. menuIndexThree keeps exactly one object of each lvlN/lvlNL
    /// pair active. Level 1 has no locked version and is never toggled.
    /// </summary>
    public GameObject lvl2L;
    public GameObject lvl3L;
    public GameObject lvl4L;
    public GameObject lvl5L;
    public GameObject lvl6L;
    public GameObject lvl7L;

    /// <summary>
    /// Stat bars for the five vehicles. In each of the speed, handling and grip sets, SetCamTarget
    /// activates only the bar whose number matches the vehicle in view.
    /// </summary>
    public GameObject speed01;
    public GameObject speed02;
    public GameObject speed03;
    public GameObject speed04;
    public GameObject speed05;

    public GameObject handling01;
    public GameObject handling02;
    public GameObject handling03;
    public GameObject handling04;
    public GameObject handling05;

    public GameObject grip01;
    public GameObject grip02;
    public GameObject grip03;
    public GameObject grip04;
    public GameObject grip05;

    /// <summary>
    /// Purchase prompts for vehicles 2 to 5. Vehicle 1 has none because nothing in this class ever
    /// locks it.
    /// </summary>
    public GameObject unlockNote2;
    public GameObject unlockNote3;
    public GameObject unlockNote4;
    public GameObject unlockNote5;

    public GameObject freeCash;

    public GameObject selectBtn;

    public GameObject errorMessage;

    /// <summary>
    /// The transform this object moves toward. Start sets it from the saved choice, and next and
    /// previous cycle it among target1 to target5. Every branch in SetCamTarget and Select is
    /// chosen by comparing it against those five.
    /// </summary>
    public Transform target;
    public Transform target1;
    public Transform target2;
    public Transform target3;
    public Transform target4;
    public Transform target5;

    public UILabel cash;

    /// <summary>
    /// When true, the object eases toward target and the cash label refreshes each frame. When
    /// false, it snaps to target each frame. Start opens the main menu only when this is true.
    /// </summary>
    public bool select;
    public int menuIndex;

    public bool error;
    public float errorTimer;


    void Start()
    {
        // GetInt returns 0 for a missing key, so the first launch grants 10000 cash and then sets
        // the flag, which stops the grant from repeating. 10000 is below the cheapest price,
        // 35000, so no vehicle can be bought at first.
        if (PlayerPrefs.GetInt("First") != 1)
        {
            PlayerPrefs.SetInt("Cash", 10000);
            PlayerPrefs.SetInt("First", 1);
        }

        // Restores the saved vehicle and keeps target and the static vehicleIndex in step. A
        // missing key reads as 0 and matches no branch, so target keeps its assigned value.
        if (PlayerPrefs.GetInt("SelectedBus") == 1)
        {
            target = target1;
            HelperClass.vehicleIndex = 1;
        }
        else if (PlayerPrefs.GetInt("SelectedBus") == 2)
        {
            target = target2;
            HelperClass.vehicleIndex = 2;
        }
        else if (PlayerPrefs.GetInt("SelectedBus") == 3)
        {
            target = target3;
            HelperClass.vehicleIndex = 3;
        }
        else if (PlayerPrefs.GetInt("SelectedBus") == 4)
        {
            target = target4;
            HelperClass.vehicleIndex = 4;
        }
        else if (PlayerPrefs.GetInt("SelectedBus") == 5)
        {
            target = target5;
            HelperClass.vehicleIndex = 5;
        }

        // Sets time to normal speed. The Slerp in Update scales with Time.deltaTime, which stays 0
        // at a time scale of 0.
        Time.timeScale = 1;

        if (select)
        {
            menuIndexOne();
        }


        
        
    }

    // Update is called once per frame
    void Update () {


        if (select)
        {
            // A fixed factor of 0.05 covers 5% of the remaining distance each frame. For example,
            // a gap of 10 units shrinks to 9.5 after one frame. The approach slows near the
            // target, and its overall speed depends on the frame rate.
            transform.position = Vector3.Lerp(transform.position, target.position, 0.05f);

            // The label is re-read every frame, so a purchase shows the new balance without any
            // extra call.
            cash.text = "$ " + PlayerPrefs.GetInt("Cash");
        }
        else if (!select){
            transform.position = target.position;
        }
        // Runs in both modes. The factor t is 2 * deltaTime, about 0.033 at 60 frames per second,
        // so rotation eases by a fraction that scales with frame time.
        transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, 2 * Time.deltaTime);

    }

    /// <summary>
    /// Plays the main menu's alpha tween forward and the other two in reverse, and records the
    /// screen in menuIndex. Each panel must carry a TweenAlpha, because GetComponent returns null
    /// otherwise and the call would throw.
    /// </summary>
    public void menuIndexOne()
    {
        menuIndex = 1;
        mainMenu.GetComponent<TweenAlpha>().PlayForward();
        vehicleSelect.GetComponent<TweenAlpha>().PlayReverse();
        levelSelect.GetComponent<TweenAlpha>().PlayReverse();
    }

    /// <summary>
    /// After the panels switch, SetCamTarget syncs the stat bars and the lock state to the vehicle
    /// already in view.
    /// </summary>
    public void menuIndexTwo()
    {
        menuIndex = 2;
        mainMenu.GetComponent<TweenAlpha>().PlayReverse();
        vehicleSelect.GetComponent<TweenAlpha>().PlayForward();
        levelSelect.GetComponent<TweenAlpha>().PlayReverse();

        SetCamTarget();

    }

    /// <summary>
    /// Refreshes the screen for the current target. Vehicle 1 always shows the select button. For
    /// vehicles 2 to 5, a busN value of 1 shows the select button; any other value shows that
    /// vehicle's unlock note and hides the button. Notes for the other vehicles are hidden in every
    /// branch. If target matches none of the five, nothing changes.
    /// </summary>
    public void SetCamTarget()
    {
        if (target == target1)
        {
            speed01.SetActive(true);
            speed02.SetActive(false);
            speed03.SetActive(false);
            speed04.SetActive(false);
            speed05.SetActive(false);

            handling01.SetActive(true);
            handling02.SetActive(false);
            handling03.SetActive(false);
            handling04.SetActive(false);
            handling05.SetActive(false);

            grip01.SetActive(true);
            grip02.SetActive(false);
            grip03.SetActive(false);
            grip04.SetActive(false);
            grip05.SetActive(false);

            unlockNote2.SetActive(false);
            unlockNote3.SetActive(false);
            unlockNote4.SetActive(false);
            unlockNote5.SetActive(false);

            selectBtn.SetActive(true);

        }
        else if (target == target2)
        {
            speed01.SetActive(false);
            speed02.SetActive(true);
            speed03.SetActive(false);
            speed04.SetActive(false);
            speed05.SetActive(false);

            handling01.SetActive(false);
            handling02.SetActive(true);
            handling03.SetActive(false);
            handling04.SetActive(false);
            handling05.SetActive(false);

            grip01.SetActive(false);
            grip02.SetActive(true);
            grip03.SetActive(false);
            grip04.SetActive(false);
            grip05.SetActive(false);

            unlockNote3.SetActive(false);
            unlockNote4.SetActive(false);
            unlockNote5.SetActive(false);

            if (PlayerPrefs.GetInt("bus2") != 1)
            {
                unlockNote2.SetActive(true);
                selectBtn.SetActive(false);
            }
            else
            {
                unlockNote2.SetActive(false);
                selectBtn.SetActive(true);
            }
        }
        else if (target == target3)
        {
            speed01.SetActive(false);
            speed03.SetActive(true);
            speed02.SetActive(false);
            speed04.SetActive(false);
            speed05.SetActive(false);

            handling01.SetActive(false);
            handling03.SetActive(true);
            handling02.SetActive(false);
            handling04.SetActive(false);
            handling05.SetActive(false);

            grip01.SetActive(false);
            grip03.SetActive(true);
            grip02.SetActive(false);
            grip04.SetActive(false);
            grip05.SetActive(false);

            unlockNote2.SetActive(false);
            unlockNote4.SetActive(false);
            unlockNote5.SetActive(false);

            if (PlayerPrefs.GetInt("bus3") != 1)
            {
                unlockNote3.SetActive(true);
                selectBtn.SetActive(false);
            }
            else
            {
                unlockNote3.SetActive(false);
                selectBtn.SetActive(true);
            }
        }
        else if (target == target4)
        {
            speed01.SetActive(false);
            speed03.SetActive(false);
            speed02.SetActive(false);
            speed04.SetActive(true);
            speed05.SetActive(false);

            handling01.SetActive(false);
            handling03.SetActive(false);
            handling02.SetActive(false);
            handling04.SetActive(true);
            handling05.SetActive(false);

            grip01.SetActive(false);
            grip03.SetActive(false);
            grip02.SetActive(false);
            grip04.SetActive(true);
            grip05.SetActive(false);

            unlockNote2.SetActive(false);
            unlockNote3.SetActive(false);
            unlockNote5.SetActive(false);

            if (PlayerPrefs.GetInt("bus4") != 1)
            {
                unlockNote4.SetActive(true);
                selectBtn.SetActive(false);

            }
            else
            {
                unlockNote4.SetActive(false);
                selectBtn.SetActive(true);
            }
        }
        else if (target == target5)
        {
            speed01.SetActive(false);
            speed03.SetActive(false);
            speed02.SetActive(false);
            speed04.SetActive(false);
            speed05.SetActive(true);

            handling01.SetActive(false);
            handling03.SetActive(false);
            handling02.SetActive(false);
            handling04.SetActive(false);
            handling05.SetActive(true);

            grip01.SetActive(false);
            grip03.SetActive(false);
            grip02.SetActive(false);
            grip04.SetActive(false);
            grip05.SetActive(true);

            unlockNote2.SetActive(false);
            unlockNote3.SetActive(false);
            unlockNote4.SetActive(false);

            if (PlayerPrefs.GetInt("bus5") != 1)
            {
                unlockNote5.SetActive(true);
                selectBtn.SetActive(false);
            }
            else
            {
                unlockNote5.SetActive(false);
                selectBtn.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Shows level select. For each level N from 2 to 7, a stored lvlN of 1 activates the playable
    /// object; anything else, including a missing key, activates the locked one.
    /// </summary>
    public void menuIndexThree()
    {
        menuIndex = 3;
        mainMenu.GetComponent<TweenAlpha>().PlayReverse();
        vehicleSelect.GetComponent<TweenAlpha>().PlayReverse();
        levelSelect.GetComponent<TweenAlpha>().PlayForward();
        if (PlayerPrefs.GetInt("lvl2") == 1)
        {
            lvl2.SetActive(true);
            lvl2L.SetActive(false);
        }
        else
        {
            lvl2L.SetActive(true);
            lvl2.SetActive(false);
        }

        if (PlayerPrefs.GetInt("lvl3") == 1)
        {
            lvl3.SetActive(true);
            lvl3L.SetActive(false);
        }
        else
        {
            lvl3L.SetActive(true);
            lvl3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("lvl4") == 1)
        {
            lvl4.SetActive(true);
            lvl4L.SetActive(false);
        }
        else
        {
            lvl4L.SetActive(true);
            lvl4.SetActive(false);
        }

        if (PlayerPrefs.GetInt("lvl5") == 1)
        {
            lvl5.SetActive(true);
            lvl5L.SetActive(false);
        }
        else
        {
            lvl5L.SetActive(true);
            lvl5.SetActive(false);
        }

        if (PlayerPrefs.GetInt("lvl6") == 1)
        {
            lvl6.SetActive(true);
            lvl6L.SetActive(false);
        }
        else
        {
            lvl6L.SetActive(true);
            lvl6.SetActive(false);
        }

        if (PlayerPrefs.GetInt("lvl7") == 1)
        {
            lvl7.SetActive(true);
            lvl7L.SetActive(false);
        }
        else
        {
            lvl7L.SetActive(true);
            lvl7.SetActive(false);
        }


    }

    /// <summary>
    /// Called separately from showError; the buy methods only show the message and never hide it.
    /// </summary>
    public void hideError()
    {
        errorMessage.SetActive(false);
    }

    public void showError()
    {
        errorMessage.SetActive(true);
    }

    /// <summary>
    /// Deducts the price only when cash covers it; a price exactly equal to cash is accepted and
    /// leaves 0. For example, 40000 cash sets bus2, stores 5000, and SetCamTarget swaps the note
    /// for the select button. With 30000 cash nothing is stored and the error appears.
    /// </summary>
    public void BuyBus2()
    {
        int t_numOfCash = PlayerPrefs.GetInt("Cash");
        int t_price = 35000;

        if (t_price <= t_numOfCash)
        {

            PlayerPrefs.SetInt("bus2", 1);

            t_numOfCash -= t_price;

            PlayerPrefs.SetInt("Cash", t_numOfCash);

            SetCamTarget();
        }
        else
        {
            showError();
        }

    }

    /// <summary>
    /// Same flow as BuyBus2, at a price of 50000, setting bus3.
    /// </summary>
    public void BuyBus3()
    {
        int t_numOfCash = PlayerPrefs.GetInt("Cash");
        int t_price = 50000;

        if (t_price <= t_numOfCash)
        {

            PlayerPrefs.SetInt("bus3", 1);

            t_numOfCash -= t_price;

            PlayerPrefs.SetInt("Cash", t_numOfCash);

            SetCamTarget();
        }
        else
        {
            showError();
        }
    }

    /// <summary>
    /// Same flow as BuyBus2, at a price of 75000, setting bus4.
    /// </summary>
    public void BuyBus4()
    {
        int t_numOfCash = PlayerPrefs.GetInt("Cash");
        int t_price = 75000;

        if (t_price <= t_numOfCash)
        {

            PlayerPrefs.SetInt("bus4", 1);

            t_numOfCash -= t_price;

            PlayerPrefs.SetInt("Cash", t_numOfCash);

            SetCamTarget();
        }
        else
        {
            showError();
        }
    }

    /// <summary>
    /// Same flow as BuyBus2, at a price of 100000, setting bus5.
    /// </summary>
    public void BuyBus5()
    {
        int t_numOfCash = PlayerPrefs.GetInt("Cash");
        int t_price = 100000;

        if (t_price <= t_numOfCash)
        {

            PlayerPrefs.SetInt("bus5", 1);

            t_numOfCash -= t_price;

            PlayerPrefs.SetInt("Cash", t_numOfCash);

            SetCamTarget();
        }
        else
        {
            showError();
        }
    }

    /// <summary>
    /// Cycles 1, 2, 3, 4, 5 and back to 1. The else-if chain moves exactly one step per call, then
    /// the screen is refreshed.
    /// </summary>
    public void next()
    {
        if (target == target1)
        {
            target = target2;
        }
        else if (target == target2)
        {
            target = target3;
        }
        else if (target == target3)
        {
            target = target4;
        }
        else if (target == target4)
        {
            target = target5;
        }
        else if (target == target5)
        {
            target = target1;
        }

        SetCamTarget();
    }

    /// <summary>
    /// Reverse of next: 5, 4, 3, 2, 1 and back to 5.
    /// </summary>
    public void previous()
    {
        if (target == target5)
        {
            target = target4;
        }
        else if (target == target4)
        {
            target = target3;
        }
        else if (target == target3)
        {
            target = target2;
        }
        else if (target == target2)
        {
            target = target1;
        }
        else if (target == target1)
        {
            target = target5;
        }
        SetCamTarget();
    }

    /// <summary>
    /// Saves the vehicle in view and returns to the main menu, but only if it is unlocked. A locked
    /// vehicle changes nothing and shows no message. The saved SelectedBus is what Start restores
    /// on the next load.
    /// </summary>
    public void Select()
    {
        if (target == target1)
        {
            PlayerPrefs.SetInt("SelectedBus", 1);
            HelperClass.vehicleIndex = 1;
            menuIndexOne();
        }
        else if (target == target2)
        {
            if(PlayerPrefs.GetInt("bus2") == 1)
            {
                PlayerPrefs.SetInt("SelectedBus", 2);
                HelperClass.vehicleIndex = 2;
                menuIndexOne();
            }
        }
        else if (target == target3)
        {
            if (PlayerPrefs.GetInt("bus3") == 1)
            {
                PlayerPrefs.SetInt("SelectedBus", 3);
                HelperClass.vehicleIndex = 3;
                menuIndexOne();
            }
        }
        else if (target == target4)
        {
            if (PlayerPrefs.GetInt("bus4") == 1)
            {
                PlayerPrefs.SetInt("SelectedBus", 4);
                HelperClass.vehicleIndex = 4;
                menuIndexOne();
            }
        }
        else if (target == target5)
        {
            if (PlayerPrefs.GetInt("bus5") == 1)
            {
                PlayerPrefs.SetInt("SelectedBus", 5);
                HelperClass.vehicleIndex = 5;
                menuIndexOne();
            }
        }
    }

    /// <summary>
    /// Shows an interstitial, requests another one, then loads the scene named "1". load02 to
    /// load07 repeat this for scenes "2" to "7".
    /// </summary>
    public void load01()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("1");
    }

    public void load02()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("2");
    }

    public void load03()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("3");
    }

    public void load04()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("4");
    }

    public void load05()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("5");
    }

    public void load06()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("6");
    }

    public void load07()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        Application.LoadLevel("7");
    }

    public void moreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games");
    }

    public void Quit()
    {
        // Has no effect inside the Unity Editor.
        Application.Quit();
    }

} // class innerFollow
