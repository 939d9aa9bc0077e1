/*
 * Handles the level-complete screen's buttons. Next either loads the next level's scene or goes
 * back to the main menu, and Home shows an interstitial ad. The level number lives in PlayerPrefs
 * under "CurrentLevel" (default 1), and GamePlayScript reads that same key, so the number saved
 * here decides which level the next scene sets up. UnlockBus records bus unlocks in static flags
 * and PlayerPrefs, based on the level read in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCompleteScript : MonoBehaviour {
    private bool iscomp;

    int currentLevel;

    int totalBusLocks, currentUnlockBus;

    int totalLock, SelectedVehicle;
    public Text  Reward;

   	// Use this for initialization
	void Start () {
        iscomp = true;

        currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
    }

    public void NextButtonClicked()
    {
        // Reads the stored level when the button is clicked rather than using the value cached in
        // Start.
        currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        currentLevel = currentLevel + 1;
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);

        // Levels up to 9 alternate scenes by parity: even loads the desert scene and odd loads the
        // city. For example, finishing level 4 stores 5 and loads "GamePlay_City". Above 9 it goes
        // to the main menu instead.
        if (currentLevel <= 9)
        {
            if (currentLevel % 2 == 0)
            {
                 Application.LoadLevel("GamePlay_Desert");             
            }
            else Application.LoadLevel("GamePlay_City");
        }
        else
            HomeButtonClicked();
    }

	public void HomeButtonClicked()
	{
        Application.LoadLevel("MainMenu");
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
    }

    public static bool isBus2Unlocked=false;
    public static bool isBus3Unlocked=false;
    public static bool isBus4Unlocked = false;
    public static bool isBus5Unlocked = false;
    public static bool isBus6Unlocked = false;

    public void UnlockBus()
    {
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
