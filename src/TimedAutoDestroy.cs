/*
 * Destroys its GameObject once secondsUntilRemove seconds have passed since Start; zero or
 * negative values keep the timestamp at -1, so it never fires.
 */
using UnityEngine;


public class TimedAutoDestroy : MonoBehaviour
{
	public int secondsUntilRemove = -1;
	private float _killTimeStamp = -1.0f;

	// Use this for initialization
	void Start ()
	{
		if (secondsUntilRemove > 0) {
			_killTimeStamp = Time.time + secondsUntilRemove;
		}
	}

	void FixedUpdate ()
	{
		if (_killTimeStamp >= 0 && Time.time > _killTimeStamp) {
			Destroy (gameObject);
		}
	}
}
