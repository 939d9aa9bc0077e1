/*
 * Animates the score and distance labels upward over duration seconds when the object starts, then
 * sets them to their final values. The score counts to the inspector value counter and the
 * distance to a fixed 90 m, while the speed label shows 90.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreUpdate : MonoBehaviour {

    //set the score
    private int score,distance;
    private  float Speed;
    public int counter;
    public Text ScoreText,DistanceText,SpeedText;

   public float duration = 0.5F;

    private static float tempSpeed;

    private bool check;
    private int dist;

    private int targetDistance = 90;

	// Use this for initialization
	void Start () {

        Count(counter);
        tempSpeed = 0;
        dist =0;
    }
	
	// Update is called once per frame
	void Update () {
    }

    void Count(int target) {
        StartCoroutine("CountTo",target);
	} 

	IEnumerator CountTo(int target) {
        int start = this.score;
			// The loop advances by Time.deltaTime, which is 0 while timeScale is 0, so the count
			// holds still when the game is frozen.
			for (float timer = 0; timer < duration; timer += Time.deltaTime) {
            float progress = timer / duration;
            score = (int)Mathf.Lerp(start, target, progress);
            // Distance starts from the score's starting value. For example, halfway through with
            // counter 200 from 0, the score shows 100 and the distance 45.
            distance = (int)Mathf.Lerp(start, targetDistance, progress);
            ScoreText.text = "" +score;
            DistanceText.text = "" + distance + " m.";
            SpeedText.text = "" + 90;
            yield return null;

        }

		this.score = target;
        ScoreText.text = "" + score;
        DistanceText.text = "" + targetDistance + " m.";

		
	} 

}
