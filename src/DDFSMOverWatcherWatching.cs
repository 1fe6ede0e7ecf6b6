/*
 * Counts the animator's "remainWatchTime" float down by the frame time on every update while this
 * state is active.
 */
using UnityEngine;

public class DDFSMOverWatcherWatching : StateMachineBehaviour {
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		animator.SetFloat("remainWatchTime", animator.GetFloat("remainWatchTime") - Time.deltaTime);	
	}
}
