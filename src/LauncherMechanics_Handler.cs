/*
 * Fires a homing missile at the nearest enemy when the rocket button is tapped, then keeps the
 * button off until reloading ends. rocketLauncher_Clicked looks for colliders within range, aims a
 * copy of homingMissile at the closest and reports false through SetRocketButton. Reload then
 * waits reloadTime seconds and reports true.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

/// <summary>
/// The rocket launcher: sends a homing missile at the nearest enemy within range, then keeps the
/// rocket button off for reloadTime seconds.
/// </summary>
public class LauncherMechanics_Handler : MonoBehaviour
{
    public GameObject homingMissile;
    public float range = 60;
    public float reloadTime = 10;
    /// <summary>
    /// Only colliders on layer 13 are considered targets.
    /// </summary>
    private int layerMask = 1 << 13;

    public delegate void RocketButton(bool check);
    public static event RocketButton SetRocketButton;

    public void rocketLauncher_Clicked()
    {
        Collider[] cols = Physics.OverlapSphere(transform.position, range, layerMask);
        if (cols.Length == 0)
        {
            // With no target in range nothing fires and the button stays on.
            return;
        }
        // Ordering by squared distance picks the same nearest collider as true distance would.
        Collider nearest = cols.OrderBy(c => (c.transform.position - transform.position).sqrMagnitude).First();
        GameObject missile = Instantiate(homingMissile, transform.position, transform.rotation);
        missile.GetComponent<HomingMissile_Launcher>().target = nearest.gameObject;
        SoundManager.instance.PlayRocketSound();
        if (SetRocketButton != null)
            SetRocketButton(false);
        StartCoroutine(Reload());
    }

    private IEnumerator Reload()
    {
        yield return new WaitForSeconds(reloadTime);
        if (SetRocketButton != null)
            SetRocketButton(true);
    }
}
