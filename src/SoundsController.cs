/*
 * Plays the theme music, looped, on one audio source and short effects on another; other scripts
 * reach it through the static Instance set in Awake. Both effects share fxSource, so a new effect
 * replaces one that is still playing.
 */
using UnityEngine;

/// <summary>
/// Plays each theme's music, looped, and the buttons' and dialogues' effects.
/// </summary>
public class SoundsController : MonoBehaviour
{
    public static SoundsController Instance;

    public AudioSource musicSource;
    public AudioSource fxSource;
    public AudioClip[] themeMusic;
    public AudioClip buttonFx;
    public AudioClip dialogueFx;
    //-------------------------------------------------------
    void Awake()
    {
        Instance = this;
    }
    //-------------------------------------------------------
    public void UpdateMusic(int themeID)
    {
        // themeID indexes themeMusic, so an ID past its end throws.
        musicSource.clip = themeMusic[themeID];
        musicSource.loop = true;
        musicSource.Play();
    }
    //-------------------------------------------------------
    public void playButtonFx()
    {
        fxSource.clip = buttonFx;
        fxSource.Play();
    }
    //-------------------------------------------------------
    public void playDialogueFx()
    {
        fxSource.clip = dialogueFx;
        fxSource.Play();
    }
}
