/*
 * A click shows the pause dialogue and stops scaled time.
 */
using UnityEngine;

public class PauseDialogueHandler : MonoBehaviour {

    public GameObject PauseDialogue;

	public void PauseButtonClicked()
	{
        PauseDialogue.SetActive(true);
        Time.timeScale = 0;
    }
}
