/*
 * Registers builders for the Splash and MainMenu scenes; loading a scene by name calls its
 * builder, which creates objects with Node and Make and sets each script's fields. Splash fills
 * the splash screen's images and texts under the splash screen's own object. MainMenu builds the
 * menus, theme buttons, sounds, camera, player, magnet, wave spawner and markers, then links
 * GameControler to the parts it drives. The engine runs a builder with its building flag set and
 * refreshes the root objects only after the builder returns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityMegaIntegration;
using SplashScreen;

/// <summary>
/// The game's two scenes, built as their scene files would hold them: every field that a script reads
/// is set as the Inspector would set it. Art is blank and sounds are empty clips.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names are the ones passed to LoadScene, as Host does with "Splash".
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Splash"] = Splash;
        Engine.scenes["MainMenu"] = MainMenu;
    }
    //-------------------------------------------------------
    static GameObject Node(string name, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        // Parenting goes through the transform, so children move and show with their parent's
        // object.
        if (parent != null) obj.transform.parent = parent.transform;
        return obj;
    }
    //-------------------------------------------------------
    static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        // Each component gets a fresh object of its own, created under the given parent.
        return Node(name, parent).AddComponent<T>();
    }
    //-------------------------------------------------------
    static void Splash()
    {
        SplashScreem splash = Make<SplashScreem>("SplashScreen");
        // The splash screen's own object is the parent of all its parts.
        GameObject canvas = splash.gameObject;
        splash.bgLogo = Make<Image>("BgLogo", canvas);
        splash.logoTxt = Make<Image>("LogoText", canvas);
        splash.copyRightTxt = Make<Text>("CopyRight", canvas);
        splash.websiteTxt = Make<Text>("Website", canvas);
        splash.privacyPolicyTxt = Make<Text>("PrivacyPolicy", canvas);
        splash.progressBar = Make<Image>("ProgressBar", canvas);
        splash.progressValue = Make<Text>("ProgressValue", canvas);
        splash.progressLoading = Make<Text>("Loading", canvas);
        // Only the loading label starts with text; the other texts start empty.
        splash.progressLoading.text = "Loading";
    }
    //-------------------------------------------------------
    static void MainMenu()
    {
        UIManager ui = Make<UIManager>("UIManager");
        // The array's order fixes each menu's index: 0 MainMenu, 1 Themes, 2 GamePlay, 3 GameOver.
        // The lines below rely on indexes 1 and 2.
        ui.MenuesCG = new[] { "MainMenu", "Themes", "GamePlay", "GameOver" }.Select(n => Make<CanvasGroup>(n, ui.gameObject)).ToArray();
        // Skip(1) leaves only MainMenu visible. The others get alpha 0, take no input and are
        // scaled to zero.
        foreach (CanvasGroup menu in ui.MenuesCG.Skip(1))
        {
            menu.alpha = 0;
            menu.interactable = menu.blocksRaycasts = false;
            menu.transform.localScale = Vector3.zero;
        }
        ui.leaderBoardData = Node("LeaderBoard", ui.gameObject);
        ui.localPlayerIcon = Make<Image>("PlayerIcon", ui.leaderBoardData);
        ui.localPlayerName = Make<Text>("PlayerName", ui.leaderBoardData);

        ThemeSelection themes = Make<ThemeSelection>("ThemeSelection", ui.MenuesCG[1].gameObject);
        // Three themes cost 100 * i, so 0, 100 and 200. Each button has a lock object and a label
        // as children.
        themes.totalThemes = Enumerable.Range(0, 3).Select(i =>
        {
            Button button = Make<Button>("Theme" + i, themes.gameObject);
            GameObject locked = Node("Theme" + i + "Lock", button.gameObject);
            return new ThemeSelection.Theme { name = "Theme" + i, buyingCost = 100 * i, actionButton = button, lockedImage = locked, buttonTxt = Make<Text>("Theme" + i + "Label", button.gameObject) };
        }).ToArray();
        themes.sorryPanel = Node("SorryPanel", ui.MenuesCG[1].gameObject);
        // The sorry panel starts hidden.
        themes.sorryPanel.SetActive(false);
        themes.effect = Make<ParticleSystem>("ThemeEffect");

        SoundsController sounds = Make<SoundsController>("SoundsController");
        sounds.musicSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.fxSource = sounds.gameObject.AddComponent<AudioSource>();
        // One clip per theme. UpdateMusic indexes this array by theme ID, so it needs as many
        // entries as there are themes.
        sounds.themeMusic = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        sounds.buttonFx = new AudioClip();
        sounds.dialogueFx = new AudioClip();
        Make<AdsManager>("AdsManager");
        Make<PlayGamesManager>("PlayGamesManager");
        Make<DialogueManager>("DialogueManager");

        CameraShake shake = Make<CameraShake>("MainCamera");
        // Places the camera 10 up and 16 back from the origin.
        shake.transform.position = new Vector3(0, 10, -16);
        shake.shakeDuration = 0.5f;

        PlayerController player = Make<PlayerController>("Player");
        player.gameObject.AddComponent<PlayerControls>();
        player.gameObject.AddComponent<CharacterController>();
        player.gameObject.AddComponent<AudioSource>();
        // An empty child, created only as a point under the player.
        Node("GroundCheck", player.gameObject);
        Animation model = Make<Animation>("Model", player.gameObject);
        player.effect = Make<ParticleSystem>("DeathEffect", player.gameObject);
        player.coinseffect = Make<ParticleSystem>("CoinEffect", player.gameObject);
        player.runingFx = new AudioClip();
        player.deathFx = new AudioClip();
        player.speed = 10;
        player.smoothness = 5;
        MagnetEffect magnet = Make<MagnetEffect>("MagnetField", player.gameObject);
        // With radius 4 against a pickup's 0.5, the overlap test counts a contact once the two
        // centres are less than 4.5 apart.
        magnet.gameObject.AddComponent<SphereCollider>().radius = 4;
        // The magnet's timer is placed under the GamePlay menu, index 2.
        magnet.magnetUI = Node("MagnetUI", ui.MenuesCG[2].gameObject);
        magnet.timeTxt = Make<Text>("MagnetTime", magnet.magnetUI);
        magnet.timeFiller = Make<Image>("MagnetFill", magnet.magnetUI);

        WaveManager waves = Make<WaveManager>("WaveManager");
        // Stays off until GameControler.StartGame enables it.
        waves.enabled = false;
        waves.generateLimitsX = new Vector2(-3, 3);
        GameObject prefabs = Node("HurdlePrefabs");
        // The parent is made inactive, so the three hurdle templates aren't active objects
        // themselves.
        prefabs.SetActive(false);
        waves.hurdles = Enumerable.Range(0, 3).Select(i =>
        {
            SphereCollider hurdle = Make<SphereCollider>("Hurdle", prefabs);
            // Every hurdle carries the tag "Finish".
            hurdle.gameObject.tag = "Finish";
            hurdle.transform.position = new Vector3(0, 0, -2);
            return hurdle.gameObject;
        }).ToArray();

        GameControler game = Make<GameControler>("GameControler");
        game.player = player;
        // This is the PlayerUIControls that Host finds for "down", "up" and "tap".
        game.controlPad = Make<PlayerUIControls>("ControlPad");
        game.waves = waves;
        game.cameraShake = shake;
        game.uiManager = ui;
        // Three looks, one per theme, placed under the model. OnChangeLook turns on only the look
        // for the given index.
        game.looks = Enumerable.Range(0, 3).Select(i => Node("Look" + i, model.gameObject)).ToArray();

        GizmoDraw marker = Make<GizmoDraw>("Marker");
        marker.transform.position = new Vector3(0, 0, -8);
        // A red marker at z = -8, with alpha 1.
        marker.gizmoColor = new Color(1, 0, 0, 1);
    }
}
