using UnityEngine;

/// <summary>
/// An enemy's hit points. Damage counts only while it lives; at 0 or below it dies once, is counted
/// through EnemyKilled and is removed from play.
/// </summary>
public class CharacterDamage : MonoBehaviour
{
    public float hitPoints = 100;

    public delegate void Killed();
    public static event Killed EnemyKilled;

    public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion, Rigidbody hitBody, float bodyForce)
    {
        if (hitPoints <= 0)
        {
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0)
        {
            if (EnemyKilled != null)
                EnemyKilled();
            Destroy(gameObject);
        }
    }
}
