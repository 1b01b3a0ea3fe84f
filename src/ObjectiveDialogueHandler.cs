/*
 * Shows an objective message box. It plays the dialogue sound at start, and SetObjectiveText fills
 * its text. OK resets Time.timeScale to 1 and passes this dialogue to ShowControls listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogueHandler : MonoBehaviour
{
	string objectiveText;
    public Text objectiveTextField;

    public delegate void ShowGamePlayControls(GameObject dialogueReference);
    public static event ShowGamePlayControls ShowControls;

	// Use this for initialization
    void Start()
    {
        SoundManager.instance.PlayDialogueBoxSound();
    }

    public void SetObjectiveText(string text)
    {
        objectiveText = text;
        objectiveTextField.text = objectiveText;
    }

	public void OkButtonClicked(){
	 	SoundManager.instance.PlayButtonClickSound ();
        Time.timeScale = 1;
        if (ShowControls != null)
        {
            ShowControls(this.gameObject);
        }
	}

}
