using UnityEngine;

/// <summary>
/// An enemy's attack: while the robot is active and within range, it takes damage from the robot's
/// health once every attackInterval seconds.
/// </summary>
public class NPCAttack : MonoBehaviour
{
    public Transform player;
    public float damage = 5;
    public float range = 20;
    public float attackInterval = 1;
    private float nextAttackTime;

    public delegate void PlayerHealth(float damage);
    public static event PlayerHealth ConsumePlayerHealth;

    void Update()
    {
        if (player.gameObject.activeInHierarchy && (player.position - transform.position).magnitude <= range && Time.time >= nextAttackTime)
        {
            nextAttackTime = Time.time + attackInterval;
            if (ConsumePlayerHealth != null)
                ConsumePlayerHealth(damage);
        }
    }
}
