/*
 * A trigger zone under the stack: a brick-layer object with a Brick that enters it plays the fail
 * sound and costs a life, and whatever leaves it is destroyed unless it is a brick already down.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using strange.extensions.mediation.impl;

public class CounterView : View
{
	public const string DEDUCT_LIFE = "DEDUCT_LIFE";

	[Inject]
	public IEventDispatcher dispatcher { get; set; }
	[Inject]
	public GameModel gameModel { get; set; }
	[Inject]
	public ConfigService config { get; set; }


	public Text livesText;
	public GameObject gameOverPanel;
	public Camera gameCamera;
	public AudioSource brickFail;

	protected override void Start(){
		base.Start();
	}

	public void MoveDispenser(int newHeight){
	}


	// if we catch a brick
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer != 8) {
			return;
		}

		if (other.GetComponent<Brick> ()) {
			brickFail.Play ();

			Brick brick = other.GetComponent<Brick> ();
			Debug.Log ("deduct life: " + brick.name);
			// Made kinematic so physics stops moving it before DEDUCT_LIFE goes out and the brick
			// is destroyed.
			brick.body.isKinematic = true;

			dispatcher.Dispatch (DEDUCT_LIFE);
			brick.DestroyBrick ();

		}
	}

	// the rest has to be destroyed
	void OnTriggerExit2D(Collider2D other){

		if (other.gameObject.layer == 8) {
			// Objects on other layers, and bricks that are not yet down, fall through to Destroy.
			if( other.GetComponent<Brick> () != null && other.GetComponent<Brick>().isDown ){				
				return ; 
			}
		} 

		Destroy (other.gameObject);
	}
}
