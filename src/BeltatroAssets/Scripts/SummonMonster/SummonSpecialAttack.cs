/*
 * Grows an effect from a tiny scale to its authored size over its first second of in-game time and
 * destroys it after two. The timers stand still outside IN_GAME.
 */
using UnityEngine;
using System;

[Serializable]
public class SummonSpecialAttack : MonoBehaviour {
	
	float _destroyTimer;
	float _duration = 2;
	float _startScale;
	float _scaleTimer;
	
	public virtual void AnimateSize () {
		_scaleTimer += Time.deltaTime;
		
		if (_scaleTimer < 1) {
			// Growth is linear: with a start scale of 3, half a second in gives 1.5 on each axis.
			float newX = _scaleTimer * _startScale;
			transform.localScale = new Vector3 (newX, newX, newX);
		}
		else
			transform.localScale = new Vector3 (_startScale, _startScale, _startScale);
	}
	
	public virtual void Start () {
		_startScale = transform.localScale.x;
		transform.localScale = new Vector3 (.01f, .01f, .01f);
	}
	
	public virtual void Update () {
		if (GUIControl.currentState != States.IN_GAME)
			return;
		
		_destroyTimer += Time.deltaTime;
		
		if (_destroyTimer > _duration) {
			Destroy (this.gameObject);
		}
		
		AnimateSize ();
	}
}
