/*
 * Keeps the coin total and best score in PlayerPrefs behind static methods, and raises the static
 * updateMoney and updateScore events after each change so displays can refresh. The instance side
 * handles menu switching with tweens, rewarded video coins, exit and leaderboard buttons, and
 * sign-in results. It subscribes its callbacks in OnEnable and removes them in OnDisable. Start
 * seeds the stored keys, broadcasts the current values and starts sign-in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityMegaIntegration;

public class UIManager : MonoBehaviour
{
    public delegate void onMoneyUpdate(int value);

    public delegate void onScoreUpdate(int value);

    public GameObject leaderBoardData;
    public Image localPlayerIcon;
    public Text localPlayerName;
    public CanvasGroup[] MenuesCG;

    public int rewardValueForWatchVideo = 20;

    public static event onMoneyUpdate updateMoney;

    public static event onScoreUpdate updateScore;


    public void WatchVideo(){
        if (AdsManager.Instance && AdsManager.Instance.isAvailable_RewardedVideoAds())
        {
            // OnCompleteVideo removes itself on its first call, so each show grants at most one
            // reward.
            AdsManager.rewardedVideoCallBack += OnCompleteVideo;
            AdsManager.Instance.ShowRewardedVideo(RewardType.Coin, rewardValueForWatchVideo);
        }
    }
    //-------------------------------------------------------
    void OnCompleteVideo(RewardType typeOfReward, RewardedVideoResult _result, int value)
    {
        AdsManager.rewardedVideoCallBack -= OnCompleteVideo;
        // Coins are granted only when the reward type is Coin and the video finished; any other
        // result just drops the subscription.
        if (typeOfReward == RewardType.Coin && _result == RewardedVideoResult.Finished)
        {
            string msg = "You have been rewarded " + value + " Coins  successfully";
            DialogueManager.Instance.ShowDialogueBox("Reward", msg, "OK", "Accept");
            addTotalMoney(value);
        }
    }
    //-------------------------------------------------------
    public void ExitGameAds(){
        if(AdsManager.Instance){
            AdsManager.Instance.ShowUnity_SkipableVideo();
        }
    }
    //-------------------------------------------------------
    public void ExitGame(){
        Analytics.CustomEvent("GameExit");
        Application.Quit();
    }
    //-------------------------------------------------------
    public void MoreGames(){
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }
    //-------------------------------------------------------
    public void OpenMenu(string menu)
    { 
        foreach(CanvasGroup item in MenuesCG)
        {
            // Menus are matched by GameObject name, so the string passed in must equal the canvas
            // group's object name exactly.
            if (item.name == menu)
            {
                // The opening menu starts invisible, non-interactive and at zero scale, and only
                // takes input once its fade-in completes after 0.25 seconds.
                item.alpha = 0;
                item.interactable = false;
                item.blocksRaycasts = false;
                item.transform.localScale = Vector3.zero;
                SoundsController.Instance.playDialogueFx();
                LeanTween.scale(item.gameObject, Vector3.one, 0.25f).setEaseInBounce();
                LeanTween.alphaCanvas(item, 1, 0.25f).setEaseInBounce().setOnComplete(()=>{ 
                item.interactable = true;
                item.blocksRaycasts = true;
            });
            }
            else
            {
                // Every other menu fades and shrinks over 0.2 seconds and stops taking input when
                // the fade ends.
                LeanTween.alphaCanvas(item, 0, 0.2f).setEaseInBounce().setOnComplete(()=>{
                    item.interactable = false;
                    item.blocksRaycasts = false;
                });
                LeanTween.scale(item.gameObject, Vector3.zero, 0.2f).setEaseInOutBounce();
           }
        }
    }
    //-------------------------------------------------------
    public void PlayGame(){
			GameControler.instance.StartGame ();
    }
    //-------------------------------------------------------
    void OnEnable()
    {
        // These subscriptions are mirrored in OnDisable, so a disabled manager receives no sign-in
        // or score callbacks.
        PlayGamesManager.loadingScoreCallBack += ScoreLoaded;
        PlayGamesManager.signedInCallBack += SignedIn;
    }
    //-------------------------------------------------------
    void OnDisable()
    {
        PlayGamesManager.loadingScoreCallBack -= ScoreLoaded;
        PlayGamesManager.signedInCallBack -= SignedIn;
    }
    //-------------------------------------------------------
    void ScoreLoaded(int scoreValue)
    {
        // A loaded score larger than the stored best replaces it; a smaller one leaves it
        // unchanged but still triggers a broadcast of the stored best.
        updateTotalScore(scoreValue);
    }
    //-------------------------------------------------------
    public void Showleaderboard()
    {
        PlayGamesManager.Instance.ShowSpecificLeaderboardUI();
    }
    //-------------------------------------------------------
    void SignedIn(bool success, string playerName, Sprite playerIcon)
    {
        // called after player logged into google play services sucessfully
        // here you get player name, icon, and sign in success
        leaderBoardData.SetActive(success);
        if (success)
        {
            localPlayerIcon.overrideSprite = playerIcon;
            localPlayerName.text = playerName;
        }
    }
    //-------------------------------------------------------
    // Use this for initialization
    void Start()
    {
        if (DialogueManager.Instance)
        {
            DialogueManager.Instance.setCanvas(gameObject);
        }
        if (!PlayerPrefs.HasKey("totalMoney"))
        {
            PlayerPrefs.SetInt("totalMoney", 0);
        }
        if (!PlayerPrefs.HasKey("totalScore"))
        {
            PlayerPrefs.SetInt("totalScore", 0);
        }

        // Passing 0 changes neither value but fires both events, so listeners get the stored
        // totals at startup.
        updateTotalMoney(0);
        updateTotalScore(0);
        PlayGamesManager.Instance.SignIn();


    }
    //-------------------------------------------------------
    public static int getTotalMoney()
    {
        return PlayerPrefs.GetInt("totalMoney", 0);
    }
    //-------------------------------------------------------
    public static int getLastScore()
    {
        return PlayerPrefs.GetInt("totalScore", 0);
    }
    //-------------------------------------------------------
    public static void updateTotalMoney(int value)
    {
        // This subtracts rather than adds, with no floor, so a caller must check getTotalMoney
        // first, as purchaseTheme does; 120 minus 100 stores 20.
        int val = PlayerPrefs.GetInt("totalMoney", 0) - value;
        PlayerPrefs.SetInt("totalMoney", val);
        if (updateMoney != null)
        {
            updateMoney(PlayerPrefs.GetInt("totalMoney", 0));
        }
    }
    //-------------------------------------------------------
    public static void addTotalMoney(int value){
        int val = PlayerPrefs.GetInt("totalMoney", 0) + value;
		PlayerPrefs.SetInt("totalMoney", val);
        if (updateMoney != null)
        {
            updateMoney(PlayerPrefs.GetInt("totalMoney", 0));
        }
    }
    //-------------------------------------------------------
    public static void updateTotalScore(int value)
    {
        // Only a higher value replaces the stored best: 80 against a best of 120 keeps 120, and
        // the event then reports 120.
        if (value > PlayerPrefs.GetInt("totalScore", 0))
        {
            PlayerPrefs.SetInt("totalScore", value);
        }
        if (updateScore != null)
        {
            updateScore(PlayerPrefs.GetInt("totalScore", 0));
        }
        // A PlayservicesChallenge in the scene, if any, is asked to add the current player's
        // score.
        if (FindObjectOfType<PlayservicesChallenge>())
        {
            FindObjectOfType<PlayservicesChallenge>().AddCurrentPlayerScore();
        }
        if (PlayGamesManager.Instance.isAuthenticated()){
            // The raw value is submitted here, not the stored best, so a lower run is still sent.
            PlayGamesManager.Instance.UpdateScore(value);
        }
    }
}
