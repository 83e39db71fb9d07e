/*
 * Polls the Animator's base layer each frame once StartChecking enables the component, then
 * disables itself and runs the stored callback a single time when the named state has finished or
 * is not the current state.
 */
using System;
using UnityEngine;

namespace EvtaRio.Library
{
	[RequireComponent (typeof (Animator))]
	public class AnimationChecker : MonoBehaviour
	{
		private string AnimationName;
		private Action AnimationEndCallback;
		private Animator animator;

		void Awake(){
			animator = GetComponent<Animator> ();
		}

		public void StartChecking(string pAnimationName, Action pAnimationEndCallback){
			enabled = true;
			AnimationName = pAnimationName;
			AnimationEndCallback = pAnimationEndCallback;
		}

		void Update(){
			// While layer 0 blends between states, the current state can still be the previous
			// one, which would end checking too early.
			if (animator.IsInTransition (0))
				return;
			if (IsAnimationRunning () && !IsAnimationEndFrame ())
				return;
			enabled = false;
			if(AnimationEndCallback != null) AnimationEndCallback ();
		}

		bool IsAnimationRunning(){
			return animator.GetCurrentAnimatorStateInfo (0).IsName (AnimationName);
		}

		bool IsAnimationEndFrame(){
			return animator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1;
		}
	}
}
