using Lean;
using UnityEngine;
using DG.Tweening;

public class BrushController : MonoBehaviour
{
    public Camera cam;
    public GameObject brush;
    public ParticleSystem particles;
    public AudioSource scratchSound;
    Vector3 _origPos;

    void OnEnable()
    {
        LeanTouch.OnFingerDrag += OnDrag;
		// OnDrag also handles finger down, so a single tap starts the sound and moves the brush
		// even without dragging.
		LeanTouch.OnFingerDown += OnDrag;
		LeanTouch.OnFingerUp += OnFingerUp;
    }

    // This stops the script from listening for input events when it shouldn't, and prevents any errors
    void OnDisable()
	{
		LeanTouch.OnFingerDrag -= OnDrag;
		LeanTouch.OnFingerDown -= OnDrag;
		LeanTouch.OnFingerUp -= OnFingerUp;
        scratchSound.Stop();
	}

    // This will be called when a finger drags across the screen
	private void OnDrag(LeanFinger finger)
	{
        if(!scratchSound.isPlaying)
        {
            scratchSound.Play();
        }
        //CONVERTS THE SCREEN POINT  TO workd position using the cam
        brush.transform.DOMove(finger.GetWorldPosition(50f, cam), .1f);
    }

    private void OnFingerUp(LeanFinger finger)
    {
        // Pause rather than Stop, so the next drag's Play resumes the scrape; OnDisable uses Stop
        // to reset it.
        scratchSound.Pause();
    }
}
