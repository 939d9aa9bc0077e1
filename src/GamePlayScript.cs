/*
 * Runs one level. Awake spawns the desert or city environment from the stored level's parity.
 * Start freezes time, sets the kill target and moves the player to that level's spawn object. A
 * once-per-second countdown shows the fail dialogue when it reaches zero. OkButtonClicked on the
 * objective dialogue resumes time. ShowGameComplete saves level progress, cash and bus unlocks,
 * then shows the complete dialogue after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class GamePlayScript : MonoBehaviour {

    public GameObject[] Levels;
    public GameObject[] Particles;
    int selectedVehicle;
    public GameObject[] Players;
    public GameObject ActivePlayer;

    int currentLevel;

    public static int Target_No_Enemy;
    public static int Killed_Enemy;

    // count down for bus


    public float Timer;
  
 
    public Text TimeText;



    IEnumerator coroutine;
    IEnumerator coroutineDialogue;



    public static bool isGameStarted = false;

    public GameObject TimeBar;
    public GameObject GameCompleteDialogue, GameFailDialogue, ObjectiveDialogue;

    public static bool isBus2Unlocked = false;
    public static bool isBus3Unlocked = false;
    public static bool isBus4Unlocked = false;
    public static bool isBus5Unlocked = false;
    public static bool isBus6Unlocked = false;

    private void Awake()
    {
        int level = PlayerPrefs.GetInt("CurrentLevel", 1);

        // Even levels use the desert environment and odd levels the city, the same split
        // GameCompleteScript uses when choosing the scene.
        if (level % 2 == 0)
        {
            Instantiate(Resources.Load("DesertEnv"));

        }
        else
        {
            Instantiate(Resources.Load("ENV_CITY"));

        }
    }

    // Use this for initialization
    void Start () {

        Time.timeScale = 0;


        Killed_Enemy = 0;

        currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        
        // The target is the level number capped at 5: level 3 needs 3 kills, while level 8 needs
        // 5.
        if (currentLevel > 5)
            Target_No_Enemy = 5;
        else
            Target_No_Enemy = currentLevel;

        print("target no of enemy" + Target_No_Enemy);

        // Levels is indexed by the level number itself, so it needs at least currentLevel + 1
        // entries and index 0 is never used.
        ActivePlayer.transform.position = Levels[currentLevel].transform.position;

        print(currentLevel);

        // Invoke timing follows scaled time, so with timeScale at 0 the countdown does not tick
        // until OkButtonClicked sets it back to 1.
        InvokeRepeating("Countdown", 1, 1);
    }

    public void EnemyKilledParticle(Vector3 position)
    {
        // The integer Random.Range excludes its maximum, so any particle index from 0 to Length -
        // 1 can be picked.
        GameObject GO = Instantiate(Particles[Random.Range(0,Particles.Length)], position, Quaternion.identity);
        // The field is overwritten on each kill; coroutines already started keep running, so every
        // particle is still destroyed after one second.
        coroutine = DestroyParticle(GO);
        StartCoroutine(coroutine);

    }

    IEnumerator DestroyParticle(GameObject GO)
    {
        yield return new WaitForSeconds(1.0f);
        Destroy(GO);
    }
    // Update is called once per frame
    void Update() {


        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is also the Android back button; the pause dialogue opens only on Android or
            // in the Windows editor.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
                FindObjectOfType<PauseDialogueHandler>().PauseButtonClicked();
        }
       

    }

    /// <summary>
    /// Runs once per second through the InvokeRepeating in Start. It stops itself and shows the
    /// fail dialogue when Timer reaches exactly 0. For example, Timer = 75 displays "01:15".
    /// </summary>
    void Countdown()
    {
       // Timer is decremented before the test. The display code below still runs on the final
       // tick, showing "00:00".
       if((Timer -= 1)==0)
       {
            CancelInvoke("Countdown");
                GameOverAD();
            
        }

        if (Timer >= 60)
        {
            // The int cast drops the fractional part, leaving whole minutes only.
            float minutes = (int)(Timer / 60);
            TimeText.text = minutes.ToString("00") + ":" + (Timer % 60).ToString("00");
        }
        else if (Timer < 60)
        {
            TimeText.text = "00:" + (Timer % 60).ToString("00");
        }

    }


    public void OkButtonClicked()
    {
        Time.timeScale = 1;
       
        ObjectiveDialogue.SetActive(false);
    }


    public void ShowGameComplete()
    {
        

        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        // "totalLocks" (default 1) rises only when the level just beaten equals it. For example,
        // beating level 2 with totalLocks 2 stores 3, while replaying level 1 changes nothing.
        int totalLock = PlayerPrefs.GetInt("totalLocks", 1);

        if (currentLevel == totalLock)
        {
            totalLock = totalLock + 1;
            PlayerPrefs.SetInt("totalLocks", totalLock);
        }

        // The reward scales with the level: level 4 adds 2000.
        UserCash(500 * currentLevel);
        // UnlockBus tests the currentLevel field set in Start, not the local variable declared
        // above.
        UnlockBus();


        // After 3.5 scaled seconds the dialogue appears, and GameCompleteAD then freezes time
        // again.
        Invoke("GameCompleteAD", 3.5f);
    }

    public void GameCompleteAD()
    {
        GameCompleteDialogue.SetActive(true);
        Time.timeScale = 0;
        TimeBar.SetActive(false);
       
       FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        print("complete ad");

    }

    public void GameOverAD()
    {
        GameFailDialogue.SetActive(true);
         FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        TimeBar.SetActive(false);
        print("over ad");
    }

   public void showChartboost()
    {
    }

    void UserCash(int Reward)
    {
        // A missing key reads as 0, so the first reward starts the total from zero.
        int currentcash = PlayerPrefs.GetInt("UserCash");
        currentcash = currentcash + Reward;
        PlayerPrefs.SetInt("UserCash", currentcash);
    }


    public void UnlockBus()
    {
        // Levels 3, 5 and 7 each unlock one bus, and at most one branch runs per call. The static
        // flags hold the unlock for the session, while PlayerPrefs keeps it across runs.
        if (isBus2Unlocked == false && currentLevel == 3)
        {
            isBus2Unlocked = true;
            PlayerPrefs.SetInt("Bus2UnLocked", 1);
        }

        else if (isBus3Unlocked == false && currentLevel == 5)
        {
            isBus3Unlocked = true;

            PlayerPrefs.SetInt("Bus3UnLocked", 1);
        }
        else if (isBus4Unlocked == false && currentLevel == 7)
        {
            isBus4Unlocked = true;

            PlayerPrefs.SetInt("Bus4UnLocked", 1);
        }
    }

}
