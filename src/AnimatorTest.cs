/*
 * Each frame, copies the public time value into the animator's Blend float parameter.
 */
using UnityEngine;

public class AnimatorTest : MonoBehaviour {
	public float time = 0;
	public Animator animator;
	void Update () {
		animator.SetFloat ("Blend", time);
	}
}
