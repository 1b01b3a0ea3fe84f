using UnityEngine;

/// <summary>
/// A homing missile: flies to its target and, on reaching it, hands both to RocketFired.
/// </summary>
public class HomingMissile_Launcher : MonoBehaviour
{
    public GameObject target;
    public float speed = 50;

    public delegate void Fired(GameObject enemy, HomingMissile_Launcher referenceObject);
    public static event Fired RocketFired;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
        if ((target.transform.position - transform.position).magnitude < 0.001f && RocketFired != null)
        {
            RocketFired(target, this);
        }
    }

    public void DestroyGameobject()
    {
        Destroy(gameObject);
    }
}
