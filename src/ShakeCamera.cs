/*
 * DoShake starts the Shake coroutine only while isShakeRunning is false. Shake sets that flag,
 * gives the local x and y a random offset every frame for shakeDuration seconds, then restores the
 * position and clears the flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera for shakeDuration by up to shakeIntensity, then puts it back.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public float shakeIntensity;
    public float shakeDuration = 0.2f;
    public bool isShakeRunning;

    public void DoShake()
    {
        if (!isShakeRunning)
        {
            StartCoroutine(Shake());
        }
    }

    private IEnumerator Shake()
    {
        isShakeRunning = true;
        // Each offset is applied to this saved position, so the jitter never drifts.
        Vector3 restPosition = transform.localPosition;
        for (float end = Time.time + shakeDuration; Time.time < end; )
        {
            transform.localPosition = restPosition + new Vector3(Random.Range(-shakeIntensity, shakeIntensity), Random.Range(-shakeIntensity, shakeIntensity), 0);
            yield return null;
        }
        transform.localPosition = restPosition;
        isShakeRunning = false;
    }
}
