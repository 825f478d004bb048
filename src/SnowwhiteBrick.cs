/*
 * A brick whose idle loop animates one dwarf at a time rather than every skeleton.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class SnowwhiteBrick : Brick
{
	public SkeletonAnimation[] dwarfAnimations;

	protected override IEnumerator IdleAnimation()
	{
		string animationState = "idle";
		int random = 0;

		//delay the first idle animation
		yield return new WaitForSeconds(Random.Range(5, 20));

		while (true)
		{
			random = Random.Range(0, 100);

			animationState = (random < SPECIAL_ANIMATION_PROBABILITY) ? "special" : "idle";

			var dwarfAnimation = dwarfAnimations[Random.Range(0, dwarfAnimations.Length)];

			dwarfAnimation.skeleton.SetToSetupPose();
			dwarfAnimation.state.AddAnimation(0, animationState, false, 0);
			dwarfAnimation.state.AddAnimation(0, "default", true, 0);

			// The integer Range(1, 2) always gives 1, so a random dwarf animates every second.
			yield return new WaitForSeconds(Random.Range(1, 2));
		}
	}
}
