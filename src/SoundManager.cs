/*
 * Other scripts reach the sounds through the static instance that Awake sets. The one-shot methods
 * call Play directly, so calling one again restarts its clip. The bool methods all pass through
 * SetLoop, which acts only when the request differs from isPlaying. PlayRocketSound plays only
 * while playRocketSoundOnce is false, then sets it.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds, one AudioSource each. Play...() plays a sound once; Set...(bool) and
/// Play...(bool) start or stop a looping sound, leaving one that already plays alone.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Each SoundManager assigns itself in Awake, so if there are several, the one whose Awake runs
    /// last is kept. Reading it before any Awake has run gives null.
    /// </summary>
    public static SoundManager instance;

    public bool playRocketSoundOnce;
    public bool levelCompleted;
    public bool playerDied;

    public AudioSource buttonClickSound, dialogueBoxSound, levelCompleteSound, levelFailSound, metalSound;
    public AudioSource ouchSound, robotDeathSound, stampSound, coinSound, rocketSound;
    public AudioSource warningBeepSound, sparkSound, robotOffSound, cutScene4Sound;
    public AudioSource gpMusic, mainMenuMusic, selectionScreenMusic, miniGunFiredSound;

    void Awake()
    {
        instance = this;
    }

    public void PlayButtonClickSound() { buttonClickSound.Play(); }
    public void PlayDialogueBoxSound() { dialogueBoxSound.Play(); }
    public void PlayLevelCompleteSound() { levelCompleteSound.Play(); }
    public void PlayLevelFailSound() { levelFailSound.Play(); }
    public void PlayMetalSound() { metalSound.Play(); }
    public void PlayOuchSound() { ouchSound.Play(); }
    public void PlayRobotDeathSound() { robotDeathSound.Play(); }
    public void PlayStampSound() { stampSound.Play(); }
    public void PlaycoinSound() { coinSound.Play(); }

    /// <summary>
    /// Plays once, until GpUiManager clears playRocketSoundOnce when the launcher is ready again.
    /// </summary>
    public void PlayRocketSound()
    {
        if (!playRocketSoundOnce)
        {
            playRocketSoundOnce = true;
            rocketSound.Play();
        }
    }

    public void PlayWarningBeepSound(bool check) { SetLoop(warningBeepSound, check); }
    public void PlaySparkSound(bool check) { SetLoop(sparkSound, check); }
    public void PlayRobotOffSound(bool check) { SetLoop(robotOffSound, check); }
    public void SetCutScene4(bool check) { SetLoop(cutScene4Sound, check); }
    public void SetGp(bool check) { SetLoop(gpMusic, check); }
    public void SetMainMenuMusic(bool check) { SetLoop(mainMenuMusic, check); }
    public void SetSelectionScreenMusic(bool check) { SetLoop(selectionScreenMusic, check); }
    public void SetMiniGunFiredSound(bool check) { SetLoop(miniGunFiredSound, check); }

    /// <summary>
    /// For example, SetLoop(gpMusic, true) while gpMusic is already playing does nothing, so the
    /// track is not restarted. SetLoop(sound, false) on a silent source also does nothing.
    /// </summary>
    private void SetLoop(AudioSource sound, bool check)
    {
        if (check && !sound.isPlaying)
        {
            sound.Play();
        }
        else if (!check && sound.isPlaying)
        {
            sound.Stop();
        }
    }
}
