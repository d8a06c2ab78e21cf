/*
 * Moves this sprite behind others for one second, then in front, each time StartLayerChange is
 * called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LayerChange : MonoBehaviour
{
    SpriteRenderer sr;

    public void StartLayerChange()
    {
        // The renderer is fetched here rather than in Start, so this method must run before the
        // coroutine touches it.
        sr = GetComponent<SpriteRenderer>();
        sr.sortingOrder = -1;
        // Starting a coroutine by string requires the name to match the method exactly. Calling
        // again while one is still waiting starts a second timer.
        StartCoroutine("LayerChangeFront");
    }
    IEnumerator LayerChangeFront()
    {
        yield return new WaitForSeconds(1f);
        sr.sortingOrder = 1;
    }
}
