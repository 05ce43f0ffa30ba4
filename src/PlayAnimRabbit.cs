/*
 * Plays Spine animations on this object's SkeletonAnimation. Start takes its animation state and
 * loops the idle animation on track 0. Each death method plays a death animation once on track 0
 * and subscribes On_CompleteClick, which clears track 0 when an animation completes.
 * Player_DieBoss, Player_DieQiu and Player_DieBig share attackAnimation3, while Player_DieDianWang
 * uses attackAnimation4.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class PlayAnimRabbit : MonoBehaviour
{
	SkeletonAnimation skeletonAnimation;
	/// <summary>
	/// This field's inspector picker lists the skeleton's animations with "daiji" as the starting
	/// text; the chosen one loops from Start.
	/// </summary>
	[SpineAnimation("daiji","",true,false)]
	public string attackAnimation1;
	Spine.AnimationState spineAnimationState;

	[SpineAnimation]
	public string attackAnimation2 = "die1";
	[SpineAnimation]
	public string attackAnimation3 = "die2";
	[SpineAnimation]
	public string attackAnimation4 = "die3";
	// Use this for initialization
	void Start () {
		skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation> ();
		spineAnimationState = skeletonAnimation.state;
		Play_Idle ();
	}

	public void Play_Idle()
	{
		spineAnimationState.SetAnimation (0, attackAnimation1, true);
	}

	public void Player_DieBoss()
	{
		spineAnimationState.SetAnimation (0, attackAnimation3, false);
		spineAnimationState.Complete += On_CompleteClick;
	}

	public void Player_DieDianWang()
	{
		spineAnimationState.SetAnimation (0, attackAnimation4, false);
		spineAnimationState.Complete += On_CompleteClick;
	}

	public void Player_DieQiu()
	{
		spineAnimationState.SetAnimation (0, attackAnimation3, false);
		spineAnimationState.Complete += On_CompleteClick;
	}

	public void Player_DieBig()
	{
		spineAnimationState.SetAnimation (0, attackAnimation3, false);
		spineAnimationState.Complete += On_CompleteClick;
	}
	private void On_CompleteClick(TrackEntry trackEntry)
	{
		spineAnimationState.ClearTrack (0);
	}
}
