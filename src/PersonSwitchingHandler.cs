using UnityEngine;

/// <summary>
/// Swaps the person waiting at the pick-up spot for the one in the robot's hand.
/// </summary>
public class PersonSwitchingHandler : MonoBehaviour
{
    public GameObject personInHand;
    /// <summary>
    /// The people of every level in pick-up order; the first one shown is the one waiting now.
    /// </summary>
    public GameObject[] waitingPersons;

    public void SwitchPersons()
    {
        System.Array.Find(waitingPersons, person => person.activeInHierarchy).SetActive(false);
        personInHand.SetActive(true);
    }

    public void HidePersonInHand()
    {
        personInHand.SetActive(false);
    }
}
