/*
 * Each test drives the game through Game's helpers with host command lines (send, wait, put,
 * click, down, up, tap), then checks scene objects, saved prefs and captured console text. All
 * start at the main menu that Game's constructor loads, and the splash test then loads Splash
 * itself. A Restart inside a test reloads the scene while prefs and the stub's static leaderboard
 * carry over, so persistence can be checked. Waits add up, so each check's moment is the sum of
 * the waits before it.
 */
using System.Linq;
using SplashScreen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityMegaIntegration;
using Xunit;

// One test for each thing a player does, in the order a player comes to them.
public class Jobs : Game
{
    [Fact]
    public void SplashTypesItsLinesThenLoadsTheMainMenu()
    {
        SceneManager.LoadScene("Splash");
        SplashScreem splash = Find<SplashScreem>();
        Run("wait 0.02");
        // Precision 1 compares to one decimal place: 0.02 s in, the logo is still scaled about 5
        // and its text hidden.
        Assert.Equal(5f, splash.bgLogo.transform.localScale.x, 1);
        Assert.False(splash.logoTxt.enabled);
        // By 1.12 s the logo has shrunk exactly to scale one and its text is shown.
        Run("wait 1.1");
        Assert.Equal(Vector3.one, splash.bgLogo.transform.localScale);
        Assert.True(splash.logoTxt.enabled);
        Run("wait 0.6");
        Assert.Equal(Vector3.one, splash.logoTxt.transform.localScale);
        string typed = splash.copyRightTxt.text;
        Assert.True(typed.Length > 2 && typed.EndsWith("_") && splash.copyRights.StartsWith(typed.TrimEnd('_')), typed);
        Until(() => splash.progressLoading.enabled);
        // Once the loading label shows, all three lines are fully typed and no cursor remains.
        Assert.Equal(splash.copyRights + splash.website + splash.privacyPolicy, splash.copyRightTxt.text + splash.websiteTxt.text + splash.privacyPolicyTxt.text);
        Run("wait 1.2");
        Assert.Equal("Loading...", splash.progressLoading.text);
        Assert.True(splash.progressBar.fillAmount > 0);
        // The number shows what is left: a fill of 0.37 gives 63, formatted "63", and 0.97 gives
        // "03".
        Assert.Equal(Mathf.Round((1f - splash.progressBar.fillAmount) * 100).ToString("00"), splash.progressValue.text);
        Run("wait 0.3");
        Assert.Equal("Loading", splash.progressLoading.text);
        Until(() => Find<UIManager>() != null);
        // The splash object is destroyed by the time UIManager exists, so it tests false.
        Assert.False(splash);
    }
    //-------------------------------------------------------
    [Fact]
    public void OpenMenuShowsOneMenuAndHidesTheOthers()
    {
        // Themes is menu 1; 0.1 s after the call it does not take input yet.
        Run("send UIManager OpenMenu Themes", "wait 0.1");
        CanvasGroup[] menus = Find<UIManager>().MenuesCG;
        Assert.False(menus[1].interactable);
        Run("wait 0.2");
        // By 0.3 s only Themes is fully shown and takes input; the other three are hidden and
        // blocked.
        Assert.Equal(new[] { 0f, 1f, 0f, 0f }, menus.Select(m => m.alpha));
        Assert.Equal(new[] { false, true, false, false }, menus.Select(m => m.interactable && m.blocksRaycasts));
        Assert.Equal(Vector3.one, menus[1].transform.localScale);
        SoundsController sounds = Find<SoundsController>();
        Assert.Same(sounds.dialogueFx, sounds.fxSource.clip);
        // A name that matches no menu hides every one.
        Run("send UIManager OpenMenu Nothing", "wait 0.3");
        Assert.All(menus, m => Assert.Equal(0f, m.alpha));
    }
    //-------------------------------------------------------
    [Fact]
    public void CoinsAndBestScoreAreKeptAndAnnounced()
    {
        // Both totals read 0 rather than -1, so the game has saved them by the time the menu is
        // up.
        Assert.Equal(0, Money);
        Assert.Equal(0, Best);
        int announcedMoney = -1, announcedScore = -1;
        UIManager.onMoneyUpdate money = v => announcedMoney = v;
        UIManager.onScoreUpdate score = v => announcedScore = v;
        UIManager.updateMoney += money;
        UIManager.updateScore += score;
        PlayAndDie(2);
        UIManager.updateMoney -= money;
        UIManager.updateScore -= score;
        // After two coins and the hurdle, the money and score events last carried 2 and 2.
        Assert.Equal((2, 2), (announcedMoney, announcedScore));
        Restart();
        PlayAndDie(1);
        // Money adds across runs (2 + 1 = 3), while Best keeps the higher score, 2 over 1.
        Assert.Equal((3, 2), (Money, Best));
    }
    //-------------------------------------------------------
    [Fact]
    public void AFinishedVideoPaysOnceAndASkippedOneNothing()
    {
        // The stub runs the callback inside ShowRewardedVideo, so Money is checked with no wait: a
        // skipped video pays 0, a finished one 20.
        AdsManager.Instance.result = RewardedVideoResult.Skipped;
        Run("send UIManager WatchVideo");
        Assert.Equal(0, Money);
        AdsManager.Instance.result = RewardedVideoResult.Finished;
        Run("send UIManager WatchVideo");
        Assert.Equal(20, Money);
        Assert.Contains("Reward: You have been rewarded 20 Coins", output.ToString());
    }
    //-------------------------------------------------------
    [Fact]
    public void ExitAdsAndMoreGamesReachTheirServices()
    {
        bool quit = false;
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        Run("send UIManager ExitGameAds", "send UIManager MoreGames", "send UIManager ExitGame");
        Application.quitting -= quitting;
        Assert.True(quit);
        // (?s) lets .* cross lines, so the skippable line, the Play Store URL and the GameExit
        // event must appear in that order.
        Assert.Matches("(?s)skippable.*OpenURL: https://play.google.com/.*CustomEvent: GameExit", output.ToString());
    }
    //-------------------------------------------------------
    [Fact]
    public void SignedInPlayersShareTheirBestScoreWithTheLeaderboard()
    {
        UIManager ui = Find<UIManager>();
        // With no player named, sign-in fails and the leaderboard panel stays hidden.
        Assert.False(ui.leaderBoardData.activeSelf);
        Run("send UIManager Showleaderboard");
        Assert.Contains("Leaderboard: not signed in", output.ToString());

        System.Environment.SetEnvironmentVariable("PLAYGAMES_PLAYER", "Ann");
        // Restart signs in again, now as Ann, who gets her name and an icon.
        Restart();
        ui = Find<UIManager>();
        Assert.True(ui.leaderBoardData.activeSelf);
        Assert.Equal("Ann", ui.localPlayerName.text);
        Assert.NotNull(ui.localPlayerIcon.overrideSprite);
        PlayAndDie(3);
        // After this Restart on empty prefs, Best 3 can only come from the stub's static
        // leaderboard, which sign-in reports through loadingScoreCallBack.
        System.Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", System.IO.Path.GetTempFileName());
        Restart();
        Assert.Equal(3, Best);
        Run("send UIManager Showleaderboard");
        Assert.Contains("Leaderboard: Ann 3", output.ToString());
    }
    //-------------------------------------------------------
    [Fact]
    public void ThemesAreBoughtWithEnoughCoinsAndApplied()
    {
        ThemeSelection.Theme[] themes = Find<ThemeSelection>().totalThemes;
        Assert.Equal(new[] { "Applied", "100 $", "200 $" }, themes.Select(t => t.buttonTxt.text));
        // 99 coins is one short of 100: the click leaves the theme locked, opens the sorry panel
        // and spends nothing.
        UIManager.addTotalMoney(99);
        Run("click Theme1");
        Assert.True(themes[1].lockedImage.activeSelf && Find<ThemeSelection>().sorryPanel.activeSelf);
        Assert.Equal((99, "100 $"), (Money, themes[1].buttonTxt.text));

        UIManager.addTotalMoney(1);
        // At exactly 100 the purchase goes through, leaving 0 coins and an Apply button.
        Run("click Theme1");
        Assert.Equal((0, "Apply"), (Money, themes[1].buttonTxt.text));
        Assert.False(themes[1].lockedImage.activeSelf);
        Run("click Theme1");
        Assert.True(Find<ThemeSelection>().effect.isPlaying);
        Restart();
        themes = Find<ThemeSelection>().totalThemes;
        // After a restart theme 1 is still applied, its look is the only one active and its music
        // loops.
        Assert.Equal(new[] { "Apply", "Applied", "200 $" }, themes.Select(t => t.buttonTxt.text));
        Assert.Equal(new[] { false, true, false }, Find<GameControler>().looks.Select(l => l.activeSelf));
        SoundsController sounds = Find<SoundsController>();
        Assert.True(sounds.musicSource.clip == sounds.themeMusic[1] && sounds.musicSource.loop);
    }
    //-------------------------------------------------------
    [Fact]
    public void PlayGameStartsARun()
    {
        Run("send UIManager PlayGame");
        GameControler game = Find<GameControler>();
        Assert.Same(Player, game.controlPad.playerControls);
        Assert.True(game.waves.enabled);
        Assert.Equal(0, game.coins);
        Assert.Same(Player.transform, game.getSelectedPlayerTransform());
    }
    //-------------------------------------------------------
    [Fact]
    public void DraggingSteersThePlayerOnlyDuringARun()
    {
        Run("down 1 0", "wait 0.5", "up");
        // Before a run, a drag leaves the player on its start spot, 0.2 above the ground.
        Assert.Equal(new Vector3(0, 0.2f, -8), Player.transform.position);
        Run("send UIManager PlayGame", "wait 0.5", "down 1 0", "wait 1");
        // A one-second drag to the right moves the player 2 to 5 units along x, keeps z at -8 and
        // turns it to face +x.
        Assert.InRange(Player.transform.position.x, 2f, 5f);
        Assert.Equal(-8f, Player.transform.position.z, 3);
        Assert.True(Player.transform.forward.x > 0.9f);
        Run("up", "wait 1");
        Vector3 stopped = Player.transform.position;
        // "20" reaches the numeric parameter through the stub's string conversion; with the drag
        // released the player stays put and faces +z.
        Run("send ControlPad UpdateSpeed 20", "wait 0.5");
        Assert.Equal(stopped, Player.transform.position);
        Assert.Equal(20f, Player.speed);
        Assert.True(Player.transform.forward.z > 0.99f);
    }
    //-------------------------------------------------------
    [Fact]
    public void ADoubleTapJumpsAboutTwoUnits()
    {
        Run("send UIManager PlayGame", "wait 0.5", "tap", "tap");
        Assert.Contains("Jumped", output.ToString());
        float top = 0;
        // The highest y is recorded, and waiting stops on the first frame below it, so top is the
        // peak, about 2.
        Until(() => (top = System.Math.Max(top, Player.transform.position.y)) > Player.transform.position.y);
        Assert.InRange(top, 1.9f, 2.1f);
        // A double tap on the way down: 0.1 s after landing the player is already above 0.3 again.
        Run("tap", "tap");
        Until(() => Player.transform.position.y == 0);
        Run("wait 0.1");
        Assert.True(Player.transform.position.y > 0.3f);
    }
    //-------------------------------------------------------
    [Fact]
    public void ACoinIsCollectedWithASparkle()
    {
        // The coin sits two units ahead of the start at z -6, and a drag of (0, 1) moves the
        // player into it.
        Run("send UIManager PlayGame", "wait 0.5", "put Coins 0 -6", "down 0 1");
        Until(() => Find<Coin>() == null);
        Assert.Equal((1, 1), (Find<GameControler>().coins, Money));
        // The sparkle is a root object named CoinEffect, at the coin's spot raised to y 1.
        ParticleSystem sparkle = UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Single(p => p.transform.parent == null && p.name == "CoinEffect");
        Assert.Equal(new Vector3(0, 1, -6), sparkle.transform.position);
        Assert.True(sparkle.isPlaying);
        // It lasts about 2 s: present at 1.9 s and destroyed by 2.1 s.
        Run("wait 1.9");
        Assert.True(sparkle);
        Run("wait 0.2");
        Assert.False(sparkle);
    }
    //-------------------------------------------------------
    [Fact]
    public void AMagnetPullsCoinsInForItsTime()
    {
        Run("send UIManager PlayGame", "wait 0.5", "put Magnet 0 -8", "wait 2");
        MagnetEffect magnet = Find<MagnetEffect>();
        Assert.True(magnet.magnetUI.activeSelf);
        // Two seconds in, the text shows 02 and the filler 0.6, the 3 of 5 seconds left; 05 shows
        // once it has run out.
        Assert.Equal("02", magnet.timeTxt.text);
        Assert.Equal(0.6f, magnet.timeFiller.fillAmount, 2);
        Run("put Coins 3 -8");
        Until(() => Find<Coin>() == null);
        Assert.Equal(1, Money);
        // About 5.1 s after pickup the magnet is over, and a new coin at x 3 stays where it was
        // put.
        Run("wait 3.1", "put Coins 3 -8", "wait 1");
        Assert.False(magnet.magnetUI.activeSelf);
        Assert.Equal("05", magnet.timeTxt.text);
        Assert.Equal(new Vector3(3, 0, -8), Find<Coin>().transform.position);
    }
    //-------------------------------------------------------
    [Fact]
    public void APickupSlowsTheGameForAWhile()
    {
        Run("send UIManager PlayGame", "wait 0.5", "put Slower 0 -8", "wait 0.1");
        Assert.Null(GameObject.Find("Slower"));
        Assert.Equal(0.5f, Time.timeScale);
        // Half speed holds through 9.9 s of waits and is back to normal by 10.3 s.
        Run("wait 9.8");
        Assert.Equal(0.5f, Time.timeScale);
        Run("wait 0.4");
        Assert.Equal(1f, Time.timeScale);
    }
    //-------------------------------------------------------
    [Fact]
    public void AHurdleEndsTheRun()
    {
        // One coin, then two hurdles at the same spot; Best ends at 1.
        Run("send UIManager PlayGame", "wait 0.5", "put Coins 0 -8", "wait 0.1", "put Finish 0 -8", "put Finish 0 -8", "wait 0.1");
        PlayerController player = Player;
        Assert.Same(player.deathFx, player._audioManager.clip);
        Assert.True(player._audioManager.isPlaying && !player._audioManager.loop);
        Assert.Equal("Death", player._animationComponent.clipName);
        Assert.True(player.effect.isPlaying);
        GameControler game = Find<GameControler>();
        Assert.True(game.isGameOver);
        // The control pad drops the player, so the later drag leaves it at (0, 0, -8).
        Assert.Null(game.controlPad.playerControls);
        Assert.Equal(1, Best);
        Run("down 0 1", "wait 1");
        Assert.Equal(new Vector3(0, 0, -8), player.transform.position);
        // The camera is back at rest and menu 3 is fully shown.
        Assert.Equal(new Vector3(0, 10, -16), game.cameraShake.transform.position);
        Assert.Equal(1f, Find<UIManager>().MenuesCG[3].alpha);
    }
    //-------------------------------------------------------
    [Fact]
    public void WavesBringAHurdleEveryGapAndRemoveItLater()
    {
        Run("send UIManager PlayGame", "wait 1.9");
        // No hurdle in the first 1.9 s, exactly one by 2.9 s.
        Assert.Empty(Hurdles());
        Run("wait 1");
        GameObject first = Hurdles().Single();
        Run("wait 18.6");
        // By 21.5 s ten distinct x positions lie within -3..3, about one hurdle every 2 s; the
        // first is still there and is gone by 22.5 s.
        Assert.Equal(10, Hurdles().Select(h => h.transform.position.x).Where(x => x >= -3 && x <= 3).Distinct().Count());
        Assert.True(first);
        Run("wait 1");
        Assert.False(first);
    }
    static GameObject[] Hurdles()
    {
        return UnityEngine.Object.FindObjectsOfType<SphereCollider>().Where(c => c.tag == "Finish").Select(c => c.gameObject).ToArray();
    }
    //-------------------------------------------------------
    [Fact]
    public void TheCameraShakesAroundItsRestAndSettlesExactly()
    {
        Transform camera = Find<CameraShake>().transform;
        Vector3 rest = camera.position;
        for (int shake = 0; shake < 2; shake++)
        {
            Run("send MainCamera ShakeCamera", "wait 0.1");
            Assert.NotEqual(rest, camera.position);
            // At 0.1 s the camera is off its rest by under 0.7, and by 0.55 s it is back exactly,
            // each of the two times.
            Assert.InRange((camera.position - rest).magnitude, 0f, 0.7f);
            Run("wait 0.45");
            Assert.Equal(rest, camera.position);
        }
    }
    //-------------------------------------------------------
    [Fact]
    public void TheMarkerDrawsItsSphere()
    {
        Run("send Marker OnDrawGizmos");
        // The red sphere of radius 0.1 is drawn at the player's start spot, z -8.
        Assert.Contains("Gizmos.DrawSphere: center (0.00, 0.00, -8.00), radius 0.1, RGBA(1.000, 0.000, 0.000, 1.000)", output.ToString());
    }
    //-------------------------------------------------------
    [Fact]
    public void ThePlayerStartsOnItsSpotAndSettles()
    {
        // The player begins 0.2 above the ground and settles to y 0 within 0.5 s of the run
        // starting.
        Assert.Equal(new Vector3(0, 0.2f, -8), Player.transform.position);
        Run("send UIManager PlayGame", "wait 0.5");
        Assert.Equal(new Vector3(0, 0, -8), Player.transform.position);
    }
}
