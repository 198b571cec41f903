/*
 * Keeps one persistent instance. On its first Awake it resets several session flags, counts
 * launches, subscribes to Play Games sign-in and score events, and starts sign-in. openLeaderboard
 * submits the saved score when it beats the last submitted one, and otherwise shows the
 * leaderboards. If the player is not signed in, it flags the request and signs in, and the success
 * handler then makes the same choice. A successful submission records the score and then shows the
 * leaderboards.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using System;
using Firebase;
using Firebase.Analytics;
using Prime31;
using UnityEngine.SceneManagement;
public class Leaderboard : MonoBehaviour
{
    public string leaderboard_id;


    public static Leaderboard instance;

    bool show_leaderboard = false;

    public string error;

   public string scorepref = "Score";

    void Awake()
    {

        try
        {
            // A duplicate destroys its own object but still reaches the analytics call below.
            if (instance)
            {

                Destroy(this.gameObject);

            }
            else
            {
                instance = this;
                PlayerPrefs.SetInt("PlayRewardedGame", 0);
                PlayerPrefs.SetInt("GunUpgradeWave2", 0);
                PlayerPrefs.SetInt("LocationUnlockWave4", 0);
                PlayerPrefs.SetInt("WeaponUnlockWave4", 0);
                // "Played" rises by one per first Awake, giving a launch count.
                PlayerPrefs.SetInt("Played", PlayerPrefs.GetInt("Played") + 1);
                print("played " + PlayerPrefs.GetInt("Played"));
                GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
                GPGManager.authenticationFailedEvent += authenticationFailedEvent;
                GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
                GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
                PlayGameServices.authenticate();
                show_leaderboard = false;


                // last_leader_score defaults to 0, so any positive saved score is submitted on the
                // first open.
                if (!PlayerPrefs.HasKey("last_leader_score"))
                {
                    PlayerPrefs.SetInt("last_leader_score", 0);
                }
                DontDestroyOnLoad(this.gameObject);

            }



            FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        }
        catch (System.Exception)
        {
            // Any exception from the setup is swallowed, leaving only this marker, and
            // subscriptions made before the failure stay in place.
            error = " leaderboard";
        }


    }

    void nextscene()
    {


        SceneManager.LoadScene(1);
    }


    public void openLeaderboard()
    {
       

        if (PlayGameServices.isSignedIn())
        {

            if (PlayerPrefs.GetInt(scorepref) > PlayerPrefs.GetInt("last_leader_score"))
            {

                PlayGameServices.submitScore(leaderboard_id, PlayerPrefs.GetInt(scorepref), string.Empty);
            }
            else
            {

                PlayGameServices.showLeaderboards();
            }



        }
        else
        {
            show_leaderboard = true;
            PlayGameServices.authenticate();
        }
    }



    void authenticationSucceededEvent(string param)
    {
        if (show_leaderboard)
        {
            if (PlayerPrefs.GetInt(scorepref) > PlayerPrefs.GetInt("last_leader_score"))
            {

                PlayGameServices.submitScore(leaderboard_id, PlayerPrefs.GetInt(scorepref), string.Empty);
            }
            else
            {

                PlayGameServices.showLeaderboards();
            }



            show_leaderboard = false;
        }
    }



    /// <summary>
    /// A failed sign-in clears the pending request, so a later successful sign-in does not open the
    /// board.
    /// </summary>
    void authenticationFailedEvent(string error)
    {

        show_leaderboard = false;
    }



    /// <summary>
    /// Recording the submitted score stops the next open from resubmitting the same value.
    /// </summary>
    void submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReport)
    {
        Debug.Log("report Score Finished Event ");
       PlayerPrefs.SetInt("last_leader_score", PlayerPrefs.GetInt(scorepref));
        PlayGameServices.showLeaderboards();
    }

    void submitScoreFailedEvent(string leaderboardId, string error)
    {
        Debug.Log("report Score Failed Event: " + error);
    }
}
