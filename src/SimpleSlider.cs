/*
 * A vertical bar that slides its mask to show val against the max − min range; each change to min,
 * max or val moves it with a half-second ease.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SimpleSlider : MonoBehaviour
{
	public GameObject back;
	public GameObject front;
	public GameObject mask;
	public float barHeight;

	private float _min;
	public float min
	{
		get
		{
			return _min;
		}
		set
		{
			_min = value;
			range = max - min;
			UpdateImages();
		}
	}

	private float range = 1;

	private float _max = 1;
	public float max
	{
		get
		{
			return _max;
		}
		set
		{
			_max = value;
			range = max - min;
			UpdateImages();
		}
	}

	private float _val;
	public float val
	{
		get
		{
			return _val;
		}
		set
		{
			_val = value;
			UpdateImages();
		}
	}

	private void Start()
	{
		// The setters of min and max keep range up to date after this.
		range = max - min;
	}

	private void UpdateImages()
	{
		// With barHeight 100, val 0.25 and range 1, posY is -75; a full val gives 0 and an empty
		// one -barHeight.
		float posY = (-barHeight + (barHeight * (val / range)));

		mask.transform.DOLocalMoveY(posY, 0.5f).SetEase(Ease.OutSine);
	}
}
