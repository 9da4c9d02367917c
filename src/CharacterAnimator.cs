/*
 * Plays Idle on Start and from ilde, and jump plays "jump1" for index 6 to 8 or "Jump" otherwise.
 * It looks up the Animator again on every call.
 */
using UnityEngine;
using DG.Tweening;

public class CharacterAnimator : MonoBehaviour {
	public int index;
	public Vector3 _currentPosition;

	void Start() {
		Animator anim = GetComponent<Animator>();
		anim.Play("Idle");
	}

	public void ilde(){
		Animator anim = GetComponent<Animator>();
		anim.Play("Idle");
	}

	public void jump(){
		Animator anim = GetComponent<Animator>();
		// ilde does not reset this speed, so Idle keeps playing at 1.5 after a jump.
		anim.speed = 1.5f;

		if (index >= 6 && index <= 8) {
			anim.Play ("jump1");
		} else {
			anim.Play ("Jump");
		}
	}

    void Update() {
    }

    void OnValidate() {
        _currentPosition = transform.position;
    }
}
