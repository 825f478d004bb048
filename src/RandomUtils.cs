/*
 * Fair coin flip: Random.Range(0, 2) yields 0 or 1, and 0 means true.
 */
using System;
using UnityEngine;

public static class RandomUtils {

	public static bool TrueOrFalse()
	{
		return UnityEngine.Random.Range (0, 2) == 0;
	}
}
