/*
 * Moves a mist object toward a fixed point, then slows AffectedOrb by scaling its weapon delay.
 * Once the mist arrives, the travel particles are hidden and the slow is applied, with an optional
 * effect. After OrbSpeedReductionDuration, the original delay is restored and the mist is
 * destroyed. Timers and movement advance only while GUIControl.currentState is 1.
 */
using Boo.Lang;
using UnityEngine;
using System;

[Serializable]
public class FrozenMistControl : MonoBehaviour {
	public GameObject TheSlowEffect;
	public GameObject FrozenMistTravelParticles;
	public float FrozenMistMovementSpeed;
	/// <summary>
	/// Multiplies weaponDelay; e.g. a delay of 2 times 1.5 gives 3 seconds between attacks.
	/// </summary>
	public float OrbSpeedReductionMultiplier;
	public float OrbSpeedReductionDuration;
	public GameObject AffectedOrb;
	
	private bool _isMoving;
	private Vector3 _destination;
	private float _durationTimer;
	private weaponOrb _theOrb;
	/// <summary>
	/// Stored so that ReturnToSelf can restore the exact delay.
	/// </summary>
	private float _originalDurationValue;
	private GameObject _usedEffect;
	
	public virtual void MakeOrbSlow() {
		_theOrb = (weaponOrb) AffectedOrb.GetComponent(typeof(weaponOrb));
		_originalDurationValue = _theOrb.weaponAttack.weaponDelay;
		float currentValue =  _originalDurationValue * OrbSpeedReductionMultiplier;
		_theOrb.weaponAttack.weaponDelay = currentValue;
		
		if (TheSlowEffect != null)
		{
			_usedEffect = (GameObject) UnityEngine.Object.Instantiate(TheSlowEffect, AffectedOrb.transform.position, TheSlowEffect.transform.rotation);
			float backValue = _usedEffect.transform.position.z - 0.2f;
			Vector3 auxValue = _usedEffect.transform.position;
			float zValue;
			auxValue.z = zValue = backValue;
			Vector3 effectPosition;
			_usedEffect.transform.position = effectPosition = auxValue;
			_usedEffect.transform.parent = AffectedOrb.transform;
		}
	}
	
	/// <summary>
	/// Must follow MakeOrbSlow, which sets _theOrb.
	/// </summary>
	public virtual void ReturnToSelf() {
		_theOrb.weaponAttack.weaponDelay = _originalDurationValue;
		
		if (TheSlowEffect != null)
		{
			GameObject.Destroy(_usedEffect);
		}
	}
	
	public virtual void ManageMovementToCenter() {
		float currentValue = FrozenMistMovementSpeed * Time.deltaTime;

		if (transform.position != _destination)
		{
			// MoveTowards never overshoots, so the position ends up exactly equal to the
			// destination and the else branch runs once, because _isMoving is then false.
			transform.position = Vector3.MoveTowards(transform.position, _destination, currentValue);	
		}
		else
		{
			if (FrozenMistTravelParticles.activeInHierarchy) FrozenMistTravelParticles.SetActive(false);
			_isMoving = false;
			MakeOrbSlow();
		}
	}
	
	public virtual void Start() {
		_isMoving = true;
		_destination = new Vector3(0, 0, -5.5f);
	}
	
	public virtual void Update()
	{
		if (GUIControl.currentState != 1)
		{
			return;
		}
		
		if (_isMoving)
		{
			ManageMovementToCenter();
			Debug.Log("currently moving at: " + transform.position.ToString());
		}
		else
		{
			// Duration is counted from arrival, not from Start.
			_durationTimer += Time.deltaTime;
			
			if (_durationTimer <= OrbSpeedReductionDuration)
			{
				return;
			}
			else
			{
				ReturnToSelf();
				// Removes the whole mist object after the delay is restored.
				Destroy(gameObject);
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
