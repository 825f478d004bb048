/*
 * A heart icon; setting active shows the active object and hides the inactive one, or the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class Heart : MonoBehaviour
{
	public GameObject activeHeart;
	public GameObject inactiveHeart;

	private bool _active;

	public bool active
	{
		get
		{
			return _active;
		}
		set
		{
			_active = value;

			activeHeart.SetActive(_active);
			inactiveHeart.SetActive(!_active);
		}
	}
}
