/*
 * Keeps this camera off until Init, then clears its view to black with one manual render, turns
 * clearing off so later frames build up, and enables the camera again.
 */
using UnityEngine;
using System.Collections;

public class RenderMaskTexture : MonoBehaviour
{

    Camera cam;

    private void Start()
    {
        cam = GetComponent<Camera>();
        cam.enabled = false;
    }

    public void Init()
    {
        StartCoroutine(InitCamera());
    }

    IEnumerator InitCamera()
    {
        cam.backgroundColor = Color.black;
        cam.clearFlags = CameraClearFlags.SolidColor;
        cam.Render();
        yield return new WaitForEndOfFrame();
        cam.clearFlags = CameraClearFlags.Nothing;
        yield return new WaitForEndOfFrame();
        cam.enabled = true;
    }
}
