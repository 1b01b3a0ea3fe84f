using UnityEngine;

/// <summary>
/// The robot's controller: moves by the joystick input h and v, flies while doFly is set, changes
/// its combat stance on each pulse of doCombat, and carries the person it picks up.
/// </summary>
public class HeroCtrl : MonoBehaviour
{
    public float h, v;
    public float speed = 10;
    public bool doFly, doCombat;
    public bool inCombat;
    public bool isCarrying;
    private bool wasCombat;
    private HeroControllerExtension extension;

    public delegate void FlyingStopped();
    public static event FlyingStopped RobotFlyingStopped;

    void Awake()
    {
        extension = GetComponent<HeroControllerExtension>();
    }

    void Update()
    {
        transform.position += new Vector3(h, 0, v) * speed * Time.deltaTime;
        // Only the rising edge counts, so a short pulse of doCombat changes the stance once.
        if (doCombat && !wasCombat)
        {
            inCombat = !inCombat;
            GetComponent<Animator>().SetBool("Combat", inCombat);
        }
        wasCombat = doCombat;
    }

    /// <summary>
    /// True while flying.
    /// </summary>
    public bool PlayerState()
    {
        return doFly;
    }

    public void StartFlying()
    {
        doFly = true;
    }

    public void StopFlying()
    {
        if (doFly)
        {
            doFly = false;
            if (RobotFlyingStopped != null)
                RobotFlyingStopped();
        }
    }

    public void PickUpPerson()
    {
        isCarrying = true;
        extension.PersonPickedUp();
    }

    public void GotoNormalMode()
    {
        isCarrying = false;
    }
}
