/*
 * Plays a scripted cut scene as one coroutine started in Start. After walkingDelay the person
 * walks its spline; after hitDelay it stops, the ouch sound and Stumble animation play, and the
 * wheel animations halt. Six seconds later the cut-scene camera, walker and cut-scene music turn
 * off, the injured person and picking spot appear, and ShowLevelObjective is raised.
 */
using UnityEngine;
using System.Collections;

public class PersonHitHandler : MonoBehaviour
{
	public GameObject walkingPerson;
	public GameObject pickingSpot;
	public GameObject cutSceneCam;
	public Animation[] wheelAnims;

	public float hitDelay;
	public float walkingDelay;

	Animator walk;
	SWS.splineMove walkingPersonMovement;
    public GameObject realInjuredPerson;
    public GameObject trafficCar;


    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

	void Awake()
	{
		// The traffic car stays hidden from Awake until the cut scene ends.
		trafficCar.SetActive(false);
	}

	void Start()
	{
		walkingPersonMovement = walkingPerson.GetComponent<SWS.splineMove> ();
		walk = walkingPerson.GetComponent<Animator> ();
		StartCoroutine (PersonHit ());
	}

	IEnumerator PersonHit()
	{
		SoundManager.instance.SetCutScene4 (true);
		yield return new WaitForSeconds (walkingDelay);
		walkingPersonMovement.StartMove ();
		yield return new WaitForSeconds (hitDelay);
		walkingPersonMovement.Stop ();

		SoundManager.instance.PlayOuchSound ();
		walk.SetBool ("Stumble", true);
		for (int i = 0; i < wheelAnims.Length; i++) {
			wheelAnims [i].Stop ();
		}
		yield return new WaitForSeconds (6);
		cutSceneCam.SetActive (false);
		pickingSpot.SetActive (true);
		realInjuredPerson.SetActive (true);
		walkingPerson.SetActive (false);

    	SoundManager.instance.SetCutScene4 (false);
        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }

		trafficCar.SetActive (true);
	}
}
