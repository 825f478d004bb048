/*
 * Camera extension methods that project two horizontally adjacent screen pixels into world space
 * to get world units per pixel, and its inverse.
 */
using UnityEngine;

public static class CameraUtils
{
    public static float UnitsPerPixel(this Camera cam)
	{			
		Vector3 origin = cam.ScreenToWorldPoint(Vector3.zero);
		Vector3 oneUpRight = cam.ScreenToWorldPoint(Vector3.right);
		return  Vector3.Distance(origin, oneUpRight);
	}

	public static float PixelsPerUnit(this Camera cam)
	{
		return 1/cam.UnitsPerPixel ();
	}
}
