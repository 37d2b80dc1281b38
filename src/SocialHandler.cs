using UnityEngine;
using UnityEngine.UI;

using System;

using UnityEngine.SocialPlatforms;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

// Configure the AchievementData and GoogleLeaderboardID in inspector.


public class SocialHandler : MonoBehaviour 
{
    public static SocialHandler Instance;

    [SerializeField]
    string GoogleLeaderboardID; // Google Play leaderboards use app-specific IDs. To get the ID for a leaderboard in your game, log in to the Google Play Developer Console, click Services, locate the leaderboard, and click Get resources. You need to copy this ID into the configuration string.

    [SerializeField]
    string AppleLeaderboardID;

    /// <summary>
    /// Leaderboard reports always use the Google ID.
    /// </summary>
    string LeaderboardID { get { return GoogleLeaderboardID; } }

    public AchievementData[] Achievements;

    // Use these to activate the buttons to open the achievements and leaderboards
    public Button LeaderboardButton;
    public Button AchievementsButton;

    bool authenticated = false;

	void Awake() 
    {
        // The last SocialHandler to wake becomes the shared instance.
        Instance = this;

        // Both buttons stay hidden until sign-in succeeds, so a signed-out player cannot open
        // either UI.
        LeaderboardButton.gameObject.SetActive            (false);
        AchievementsButton.gameObject.SetActive           (false);

        LeaderboardButton.onClick.AddListener             (() => Social.ShowLeaderboardUI       ());
        AchievementsButton.onClick.AddListener            (() => Social.ShowAchievementsUI      ());

        // Play Games must become the Social platform before Authenticate, or the Social calls
        // below use the default platform.
        PlayGamesPlatform.Activate();

        // The result arrives in a callback. On failure the buttons stay hidden and finishedLevel
        // reports nothing.
        Social.localUser.Authenticate(success => 
        {
            print("Authenticated: " + success);

            authenticated = success;

            LeaderboardButton.gameObject.SetActive            (authenticated); // Activate all the buttons
            AchievementsButton.gameObject.SetActive           (authenticated);
        });
	}

    /// <summary>
    /// Does nothing until sign-in succeeds. Then every achievement tied to thisLevel is reported at
    /// 100% progress and the score is sent. Report results are ignored.
    /// </summary>
    public void finishedLevel (int thisLevel, int score) 
	{
        if(!authenticated)
            return;

        foreach (var achievement in Achievements)
        {
            if (achievement.Level != thisLevel)
                continue;

            Social.ReportProgress (achievement.ID, 100, res => { });
        }
	    
        Social.ReportScore (score, LeaderboardID, res => { });
	}
}

[Serializable]
public class AchievementData 
{
    public string Name;
    public int Level;
    [SerializeField] string GoogleID;
    [SerializeField] string AppleID;
    /// <summary>
    /// Always the Google ID.
    /// </summary>
    public string ID { get { return GoogleID; } }
}
