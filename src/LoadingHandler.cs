/*
 * Fades out a full-screen image after the scene starts by lowering its alpha by
 * alphaDecreaseAmount every 0.05 seconds until it reaches zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingHandler : MonoBehaviour
{
    public Image LoadingLayer;
    public float alphaDecreaseAmount;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadIt());
    }

    IEnumerator LoadIt()
    {
        while (LoadingLayer.color.a > 0)
        {
            Color temp = LoadingLayer.color;
            temp.a = temp.a - alphaDecreaseAmount;
            LoadingLayer.color = temp;
            yield return new WaitForSeconds(0.05f);
        }
    }
}
