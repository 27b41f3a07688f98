/*
 * Runs a 600-second countdown that is saved to PlayerPrefs every frame and drawn as a fill on img.
 * Once it reaches zero, collect_coins adds 50 coins; before that, collect_coins shows coin_popup
 * for 2.5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class freeCoins : MonoBehaviour {
	public Image img;
    public bool collectCoins = false;
    public GameObject coin_popup;
    public float timeRemaining = 600;
	

	// Use this for initialization
	void Start () {
		timeRemaining = PlayerPrefs.GetFloat("timeRemaining", 600);
	}
	
	// Update is called once per frame
	void Update () {
		// At 450 seconds left, the fill is 1 - 450/600 = 0.25, and it grows toward 1 as time runs
		// out.
		if(timeRemaining > 0)
		{
			//COIN GIVEN TIME LIMIT
            img.fillAmount = 1F - timeRemaining / 600;
			timeRemaining-= Time.deltaTime;
			PlayerPrefs.SetFloat("timeRemaining", timeRemaining);
		}
		else{
            collectCoins = true;
		}
	}


    public void collect_coins()
    {
        if (collectCoins)
        {
            timeRemaining = 600F;
            string str = PlayerPrefs.GetString("Coins");
            // Requires the Coins preference to hold an integer string.
            long coins = long.Parse(str);
            coins += 50L;
            PlayerPrefs.SetString("Coins", coins.ToString());
            collectCoins = false;
        }
        else
        {
            coin_popup.SetActive(true);
            StartCoroutine(Wait());
        }
    }

    private IEnumerator Wait() {
        yield return new WaitForSeconds(2.5f);
        coin_popup.SetActive(false);
    }
    
}
