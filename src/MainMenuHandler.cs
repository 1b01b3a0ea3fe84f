/*
 * Runs the main menu. At start it may show the rate-us dialogue and turns on menu music. Each
 * button opens its dialogue with a click sound. Play swaps menu music for selection music,
 * activates level selection and its camera, and deactivates this menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenuHandler : MonoBehaviour
{

    /// <summary>
    /// Blocks repeat exit-ad requests while Escape is held; EnableExitAd clears it one second
    /// later.
    /// </summary>
    private bool once;
    public GameObject aboutUsDialogue, settingsDialogue, levelSelection, levelSelectionCam, rateUsDialogue, storeDialogue;

    void Start()
    {
        ShowRateUsDialogue();
        SoundManager.instance.SetMainMenuMusic(true);
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            if (!once)
            {
                once = true;
                ConsoliPELDERIXUtills.showExitAd();
                StartCoroutine("EnableExitAd");
            }
        }

    }

    IEnumerator EnableExitAd()
    {
        yield return new WaitForSeconds(1f);
        once = false;
    }

    public void AboutUsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        aboutUsDialogue.SetActive(true);
    }
    public void StoreClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        storeDialogue.SetActive(true);
    }

    public void SettingsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        settingsDialogue.SetActive(true);
    }

    public void PlayButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        SoundManager.instance.SetMainMenuMusic(false);
        SoundManager.instance.SetSelectionScreenMusic(true);
        levelSelection.SetActive(true);
        levelSelectionCam.SetActive(true);
        this.gameObject.SetActive(false);

    }

    private void ShowRateUsDialogue()
    {
        // The dialogue shows on every third visit counted by RateIt until RateUs is set nonzero.
        // RateIt starts at 1, so visits reading 3, 6 and 9 qualify.
        if (PlayerPrefs.GetInt("RateUs", 0) == 0 && PlayerPrefs.GetInt("RateIt", 1) % 3 == 0)
        {
            rateUsDialogue.SetActive(true);
        }
        PlayerPrefs.SetInt("RateIt", PlayerPrefs.GetInt("RateIt", 1) + 1);
    }

}
