/*
 * Holds the state of one run and connects the scene's parts. StartGame clears the coin count,
 * hands the player to the control pad and enables the wave spawner; GameOver turns these back,
 * shakes the camera, stores the run's coins as score and opens the GameOver menu. Other scripts
 * reach the pickups' effects (coins, magnet, slow time) through the static instance that Awake
 * sets. OnChangeLook shows the single look that matches a theme index.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The run's hub: starts and ends a run, counts its coins, runs the pickups' effects and switches the
/// look of the applied theme.
/// </summary>
public class GameControler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if two controllers exist, the one that woke last is kept.
    /// </summary>
    public static GameControler instance;

    // True until a run starts, so the player doesn't move in the menu.
    public bool isGameOver = true;
    public int coins;
    public float slowerTime = 5f;

    public PlayerController player;
    public PlayerUIControls controlPad;
    public WaveManager waves;
    public CameraShake cameraShake;
    public UIManager uiManager;
    public GameObject[] looks;
    //-------------------------------------------------------
    void Awake()
    {
        instance = this;
    }
    //-------------------------------------------------------
    public void StartGame()
    {
        isGameOver = false;
        coins = 0;
        controlPad.setPlayer(player);
        waves.enabled = true;
    }
    //-------------------------------------------------------
    public Transform getSelectedPlayerTransform()
    {
        // Null outside a run, so there is no player to follow then.
        return isGameOver ? null : player.transform;
    }
    //-------------------------------------------------------
    public void addCoin(Transform coin)
    {
        coins++;
        // Each coin counts once for the run and once for the saved total money.
        UIManager.addTotalMoney(1);
    }
    //-------------------------------------------------------
    public void enableMagnet()
    {
        player.GetComponentInChildren<MagnetEffect>().enableMagnet();
    }
    //-------------------------------------------------------
    public void enableSlowerTime()
    {
        StartCoroutine(slowDown());
    }
    //-------------------------------------------------------
    IEnumerator slowDown()
    {
        // At half speed each frame adds 1/120 s, so 5 s of game time take 600 frames. If two
        // slow-downs overlap, the first to end sets the scale back to 1.
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(slowerTime);
        Time.timeScale = 1f;
    }
    //-------------------------------------------------------
    public void GameOver()
    {
        isGameOver = true;
        controlPad.removePlayer();
        waves.enabled = false;
        cameraShake.ShakeCamera();
        // Only this run's coins are passed on.
        UIManager.updateTotalScore(coins);
        uiManager.OpenMenu("GameOver");
    }
    //-------------------------------------------------------
    public void OnChangeLook(int themeID)
    {
        for (int i = 0; i < looks.Length; i++)
        {
            // A theme ID outside the array hides every look.
            looks[i].SetActive(i == themeID);
        }
    }
}
