using UnityEngine;

/// <summary>
/// The robot's health and weapons, and the events of its controller. Health stays within 0 and
/// maxHealth, and each change reports the fraction left.
/// </summary>
public class HeroControllerExtension : MonoBehaviour
{
    public float maxHealth = 100;
    public GameObject[] weaponary;
    private float health;

    public delegate void HealthLeft(float healthLeft);
    public static event HealthLeft NormalizedHealthLeft;
    public delegate void PickedUpPerson();
    public static event PickedUpPerson HasPickedUpPerson;
    public delegate void PersonsSwitching();
    public static event PersonsSwitching SwitchPersons;
    public delegate void LandingEffect();
    public static event LandingEffect OnLandingEffect;

    void Awake()
    {
        health = maxHealth;
    }

    void OnEnable()
    {
        HeroCtrl.RobotFlyingStopped += RobotFlyingStopped;
    }

    void OnDisable()
    {
        HeroCtrl.RobotFlyingStopped -= RobotFlyingStopped;
    }

    public void ApplyDamage(float damage)
    {
        SetHealth(health - damage);
    }

    public void AddHealth(float amount)
    {
        SetHealth(health + amount);
    }

    private void SetHealth(float value)
    {
        health = System.Math.Max(0, System.Math.Min(maxHealth, value));
        if (NormalizedHealthLeft != null)
            NormalizedHealthLeft(health / maxHealth);
    }

    public void ShowWeaponary()
    {
        for (int i = 0; i < weaponary.Length; i++)
        {
            weaponary[i].SetActive(true);
        }
    }

    /// <summary>
    /// The person at the spot goes into the robot's hand before the controls come back.
    /// </summary>
    public void PersonPickedUp()
    {
        if (SwitchPersons != null)
            SwitchPersons();
        if (HasPickedUpPerson != null)
            HasPickedUpPerson();
    }

    private void RobotFlyingStopped()
    {
        if (OnLandingEffect != null)
            OnLandingEffect();
    }
}
