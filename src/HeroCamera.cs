using UnityEngine;

/// <summary>
/// The robot's camera; its pitch stays between minAngleY and maxAngleY.
/// </summary>
public class HeroCamera : MonoBehaviour
{
    public float minAngleY;
    public float maxAngleY;
}
