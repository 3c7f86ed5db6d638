/*
 * Scores a goal when an object named Ball enters this trigger, and keeps the totals in
 * GlobalValues so they outlast the scene reload that follows each goal. The collider's own name
 * picks the scorer: GGoalCollider counts for red and RGoalCollider for green. A goal below five
 * reloads the scene after a slow-motion pause, and the fifth starts GameEnd, which shows the
 * result and the end menu. In the Single scene, once Update sees rewardedAdViewed, red loses a
 * point and the scene reloads so the match goes on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Goal : MonoBehaviour
{
    public GameObject GoalObject;
    public Text GoalText;
    public Text redScoreText, greenScoreText;

    public Text WinStatus;
    public GameObject EndMenu;
    public GameObject playUI;
    public GameObject rewardedAdGameObject;

    private Ads_Script adsManager;
    private bool isSingle;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;
        if (SceneManager.GetActiveScene().name == "Single")
        {
            // adsManager is assigned only in the Single scene, so onRewardAd depends on being used
            // there.
            adsManager = GameObject.Find("AdManager").GetComponent<Ads_Script>();
            rewardedAdGameObject.SetActive(true);
        }
        // Restores the totals on every scene load, because each reload rebuilds this component.
        redScoreText.text = GlobalValues.redScore.ToString();
        greenScoreText.text = GlobalValues.greenScore.ToString();
        GoalObject.SetActive(false);
        EndMenu.SetActive(true);
        playUI.SetActive(true);
    }

    IEnumerator GameEnd(int i)
    {
        Time.timeScale = 0.25f;
        // WaitForSeconds runs on scaled time, so at timeScale 0.25 this 0.25-second wait lasts
        // about one real second.
        yield return new WaitForSeconds(0.25f);
        if (i == 1)
        {
            // Components are given as 0–255 and divided by 255 for the colour, e.g. 245/255 ≈
            // 0.96.
            Vector4 RedColor = new Vector4(245, 70, 57, 255);
            WinStatus.color = RedColor / 255;
            if (SceneManager.GetActiveScene().name == "Single")
            {
                WinStatus.text = "You Lose!!!";
                rewardedAdGameObject.SetActive(true);
            }
            else
            {
                WinStatus.text = "Red Wins!!!";
            }
            playUI.SetActive(false);
            iTween.ScaleTo(EndMenu, Vector3.one, 0.5f);
        }
        else if (i == 2)
        {
            Vector4 GreenColor = new Vector4(00, 195, 139, 255);
            WinStatus.color = GreenColor / 255;
            if (SceneManager.GetActiveScene().name == "Single")
            {
                WinStatus.text = "You Win!!!";
                rewardedAdGameObject.SetActive(false);
            }
            else
            {
                WinStatus.text = "Green Wins!!!";
            }
            playUI.SetActive(false);
            iTween.ScaleTo(EndMenu, Vector3.one, 0.5f);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Equals("Ball"))
        {
            if (gameObject.name.Equals("GGoalCollider"))
            {
                // The < 5 guard ignores goals once the match is decided: red at 4 scores to 5 and
                // ends the game, and later triggers change nothing.
                if (GlobalValues.redScore < 5)
                {
                    GlobalValues.redScore += 1;
                    redScoreText.text = GlobalValues.redScore.ToString();
                    Vector4 RedColor = new Vector4(245, 70, 57, 255);
                    GoalText.color = RedColor / 255;
                    GoalObject.SetActive(true);
                    if (GlobalValues.redScore >= 5)
                    {
                        StartCoroutine(GameEnd(1));
                    }
                    else
                    {
                        StartCoroutine(justDelay());
                    }
                }
            }
            else if (gameObject.name.Equals("RGoalCollider"))
            {
                if (GlobalValues.greenScore < 5)
                {
                    GlobalValues.greenScore += 1;
                    greenScoreText.text = GlobalValues.greenScore.ToString();
                    Vector4 GreenColor = new Vector4(00, 195, 139, 255);
                    GoalText.color = GreenColor / 255;
                    GoalObject.SetActive(true);
                    if (GlobalValues.greenScore >= 5)
                    {
                        StartCoroutine(GameEnd(2));
                    }
                    else
                    {
                        StartCoroutine(justDelay());
                    }
                }
            }
        }
    }

    IEnumerator justDelay()
    {
        Time.timeScale = 0.25f;
        // isSingle is set only by justAdDelay. It halves the wait to 0.125 scaled seconds, about
        // half a real second, and is cleared so the next goal uses the normal wait.
        if (isSingle)
        {
            isSingle = false;
            yield return new WaitForSeconds(0.125f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void onRewardAd()
    {
        adsManager.Show_Reward_Ads();
    }

    private void Update()
    {
        if (GlobalValues.rewardedAdViewed)
        {
            // Cleared first so that one viewing causes only one reload.
            GlobalValues.rewardedAdViewed = false;
            StartCoroutine(justAdDelay());
        }
    }

    IEnumerator justAdDelay()
    {
        isSingle = true;
        // Takes back red's winning point, e.g. 5–3 becomes 4–3, so the reloaded scene continues
        // the match.
        GlobalValues.redScore -= 1;
        StartCoroutine(justDelay());
        yield return new WaitForSeconds(0.0f);
    }
}
