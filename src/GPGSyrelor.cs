using UnityEngine;

/// <summary>
/// The game's wrapper of Google Play Games: unlocks achievements and submits leaderboard scores
/// through the engine's social API. The ids are set in the scene.
/// </summary>
public class GPGSyrelor : MonoBehaviour
{
    public string AchCarrotHunter;
    public string AchRunner;
    public string AchMagneto;
    public string AchSuperBunny;
    public string AchChocoholic;
    public string AchBestFriends;
    public string AchBonbon;
    public string AchUpgrade;
    public string LeaderBoardDistance;
    public string LeaderBoardBonbons;
    public LoginStatus loginStatus = new LoginStatus();

    public void ReportAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, success => { });
    }

    public void SubmitDistanceLeaderBoard(long score)
    {
        Social.ReportScore(score, LeaderBoardDistance, success => { });
    }

    public void SubmitBonbonsLeaderBoard(long score)
    {
        Social.ReportScore(score, LeaderBoardBonbons, success => { });
    }

    public class LoginStatus
    {
        public int ADSCount;
    }
}
