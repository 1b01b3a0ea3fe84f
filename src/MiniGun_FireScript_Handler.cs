/*
 * Controls a minigun. Each LateUpdate it linecasts from startPosition to this object's first child
 * and sets the crosshair colour from what the line hits. While firing, it also reports enemy hits,
 * spawns hit particles, enables tracer emission, plays firing sound, runs a light camera shake and
 * starts a shell-ejection loop. The fire button only sets gunStartFiring through fireButton_State,
 * and LateUpdate reads that flag every frame. Damage is not applied here but announced through the
 * static GunBulletsFired event. AutoAimPressed turns the robot toward the closest enemy in range
 * or raises ShowWarningMessage.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class MiniGun_FireScript_Handler : MonoBehaviour
{
	private RaycastHit hit;


	public GameObject miniGun_FrontSideRotator;
	public GameObject emptyShellSpawn_location;
	public GameObject emptyshells;
	public GameObject bulletTracer;
	public GameObject emptyShellSpawn_locationForGun2;

	public GameObject fireParticle;

	public float customFire_delay;
	public float barrelRotationSpeed;
	/// <summary>
	/// firing gates each next shell spawn in spawnEmptyBullets; both flags are rewritten from
	/// gunStartFiring every LateUpdate.
	/// </summary>
	public bool firing, stopping;
	ParticleSystem pst;
	public bool gunStartFiring;
	bool once;
	public Transform startPosition;

	void Start()
	{
		pst = bulletTracer.GetComponent<ParticleSystem>();
	}

	public delegate void BulletsFired(GameObject enemy);

	public static event BulletsFired GunBulletsFired;

	public delegate void ShowWarning(string message);

	public static event ShowWarning ShowWarningMessage;

	public delegate void ChangeYAxis(int minY, int maxY);

	public static event ChangeYAxis SetYAxis;


	public GameObject scanner;
	public GameObject targetLocked;
	public GameObject greenCrossHair, redCrossHair;
	public ShakeCamera cam;
	public Material playerMat;
	Color temp;
	/// <summary>
	/// Last hitPoints read from the enemy under the line; starts at 1.
	/// </summary>
	float healthOfEnemy = 1;
	bool isTargetLocked;
	bool onceAgain;
	Transform newTarget;
	public Transform ParentTransform;

	public bool gunOne;

	IEnumerator scanTarget()
	{
		scanner.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		scanner.SetActive(false);
		targetLocked.SetActive(true);
		onceAgain = false;
		isTargetLocked = true;
	}

	void LateUpdate()
	{

	
		// The crosshair turns red whenever the line hits an Enemy-tagged object, whether or not
		// the gun is firing.
		if (Physics.Linecast(startPosition.position, transform.GetChild(0).position, out hit))
		{
			if (hit.transform.CompareTag("Enemy"))
			{
				if (gunStartFiring)
				{
					ApplyDamage(hit.transform.gameObject);
					spawnParticle(hit.transform, hit.point);
					// Reads hitPoints through CharacterDamage, so every Enemy-tagged object the
					// line can reach while firing must carry that component.
					healthOfEnemy = hit.transform.gameObject.GetComponent<CharacterDamage>().hitPoints;
					if (healthOfEnemy > 0) {
						newTarget = hit.transform.GetChild (0);
					}
				}

				greenCrossHair.SetActive(false);
				redCrossHair.SetActive(true);
			} else if (gunStartFiring && hit.transform.tag.Equals("Envirenment")) {
				spawnParticle(hit.transform, hit.point);
				greenCrossHair.SetActive (true);
				redCrossHair.SetActive (false);
			}
				else
			{
				greenCrossHair.SetActive(true);
				redCrossHair.SetActive(false);
			}
		}


		Debug.DrawLine(startPosition.position, transform.GetChild(0).position, Color.red);

		if (gunStartFiring == true)
		{
			fireBarrel_Rotation();

			firing = true;
			stopping = false;
			// once ensures a single shell-spawning coroutine per burst, and the stop ends one left from
			// the burst before. It is cleared when firing stops.
			if (once == false)
			{
				once = true;

				StopCoroutine("spawnEmptyBullets");
				StartCoroutine("spawnEmptyBullets");
			}
			var em = pst.emission;
			em.enabled = true;

			SoundManager.instance.SetMiniGunFiredSound(true);
			if (!cam.isShakeRunning)
			{
				cam.shakeIntensity = 0.001f;
				cam.DoShake();
			}

		}
		else if ((gunStartFiring == false))
		{
			newTarget = null;
			once = false;
			firing = false;
			stopping = true;
			SoundManager.instance.SetMiniGunFiredSound(false);
			miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
			var em = pst.emission;
			em.enabled = false;
		}

	}

	/// <summary>
	/// Spawns one shell every 0.1 seconds by restarting itself while firing stays true; the first
	/// check that finds it false ends the chain.
	/// </summary>
	IEnumerator spawnEmptyBullets()
	{
		
		yield return new WaitForSeconds(0.1f);
		if (firing == true)
		{
			if (gunOne) {
				Instantiate(emptyshells, emptyShellSpawn_location.transform.position, emptyShellSpawn_location.transform.rotation);
			} else {
				Instantiate(emptyshells, emptyShellSpawn_locationForGun2.transform.position, emptyShellSpawn_locationForGun2.transform.rotation);
			}
			StartCoroutine("spawnEmptyBullets");
		}

	}

	public void fireButton_State(bool check)
	{
		if (check == true)
		{

			gunStartFiring = true;
		}
		else
		{

			gunStartFiring = false;
		}
	}

	void ApplyDamage(GameObject enemyObject)
	{
		if (gunStartFiring && GunBulletsFired != null)
		{
			GunBulletsFired(enemyObject);
		}
	}

	void fireBarrel_Rotation()
	{

	}

	void spawnParticle(Transform obj, Vector3 pos)
	{
		GameObject temp = Instantiate(fireParticle, pos, obj.rotation);
		Destroy(temp, 1.0f);
	}



	public Transform robotObject;
	RaycastHit[] hits;

	public int yOffsetForRaycast;
	public LayerMask searchLayer;

	public float radius;
	/// <summary>
	/// Only layer 13 is searched for enemies.
	/// </summary>
	private int layerMask = 1 << 13;
	Vector3 aimDirection = Vector3.zero;
	public float DetectorLength = 20000f;

	public void AutoAimPressed()
	{
		Collider[] cols = Physics.OverlapSphere (robotObject.position, radius, layerMask);

		if (cols.Length != 0) {
			int currentIndex = 0;
			// Starting the best distance at radius squared keeps index 0 unless a collider is
			// closer than the radius; with radius 50 the start is 2500, and a target 30 away (900)
			// replaces it.
			float closestDistanceSqr = radius * radius;
			for (int i = 0; i < cols.Length; i++) {
				Vector3 directionToTarget = cols [i].transform.position - robotObject.position;
				float dSqrToTarget = directionToTarget.sqrMagnitude;
				if (dSqrToTarget < closestDistanceSqr) {
					closestDistanceSqr = dSqrToTarget;
					currentIndex = i;
				}
			}
			// The ray uses local positions and starts yOffsetForRaycast above the robot; sorting
			// by distance makes hits[0] the first thing in the way.
			Vector3 center = cols [currentIndex].transform.localPosition - robotObject.transform.localPosition;
			hits = Physics.RaycastAll (new Vector3(robotObject.transform.localPosition.x, robotObject.transform.localPosition.y + yOffsetForRaycast, robotObject.transform.localPosition.z), center, radius, searchLayer).OrderBy(h=>h.distance).ToArray();
			aimDirection = center;

			Debug.Log ("Hits count: " + hits.Length);
			for (int i = 0; i < hits.Length; i++) {

				Debug.Log ("Hits object Layer: " + hits [i].collider.gameObject.layer + " Hits object Name: " + hits [i].collider.gameObject.name);
			}


			// A nearest hit on layer 0 that is not tagged Player counts as blocked sight;
			// otherwise the robot turns to face the chosen enemy.
			if (hits.Length >= 1 && hits [0].collider.gameObject.layer == 0 && !hits[0].collider.gameObject.CompareTag("Player")) {
				if (ShowWarningMessage != null) {
					ShowWarningMessage ("Sight is blocked");
				}
			} else {
				robotObject.LookAt (cols [currentIndex].transform);
			}
		} else {
			if (ShowWarningMessage != null) {
				ShowWarningMessage ("Enemy not in range");
			}
		}
		cols = null;
	}

	void Update()
	{
		
	}
}
