/*
 * Each frame, Update polls for a left click whose ray from the main camera hits
 * SpecialButtonObject. A hit writes a fixed set of high values into save slot "1" through
 * SaveControl and starts a short animation. The animation mirrors the button's x scale back and
 * forth over 0.8 seconds. The _makeAnimation and _animationTimer fields carry that animation
 * across frames.
 */
using UnityEngine;

[System.Serializable]
public class CheatAddAllButton : MonoBehaviour {
	
	/// <summary>
	/// The object whose collider must be hit to trigger the writes; its transform's x scale is also
	/// what the animation flips.
	/// </summary>
	public GameObject SpecialButtonObject;
	
	/// <summary>
	/// Set by a successful click and cleared when the animation ends; Update calls SillyAnimation
	/// only while it is true.
	/// </summary>
	private bool _makeAnimation;
	/// <summary>
	/// Seconds elapsed in the current animation, summed from Time.deltaTime and reset to 0 at the
	/// end.
	/// </summary>
	private float _animationTimer;

	/// <summary>
	/// Only the frame the left button goes down counts, and the ray reaches at most 20 units. A
	/// click during the animation rewrites the values but does not restart the timer.
	/// </summary>
	public virtual void ManageClicks () {
		if(Input.GetMouseButtonDown(0)) {
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray.origin, ray.direction, out hit, 20)){
				if(hit.collider.gameObject == SpecialButtonObject) {
					AddSuperMoneyAndLevels();
					_makeAnimation = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Every call targets slot "1". Most levels are set to 1, while favor is 999999, max level
	/// reached is 50 and barricade is 3.
	/// </summary>
	public virtual void AddSuperMoneyAndLevels () {
		SaveControl.SetKingsFavor("1", 999999);
	
		SaveControl.SetMaxLevelReached("1", 50);
	
		SaveControl.SetArrowOrbLevel("1", 1);
		SaveControl.SetMageOrbLevel("1", 1);
		SaveControl.SetSpearOrbLevel("1", 1);
	
		SaveControl.SetAxeOrbLevel("1", 1);
		SaveControl.SetBallistaOrbLevel("1", 1);
		SaveControl.SetCatapultOrbLevel("1", 1);
		
		SaveControl.SetBarricadeLevel("1", 3);
		SaveControl.SetThornLevel("1", 1);
		SaveControl.SetBloodyThornLevel("1", 1);
			
		SaveControl.SetFireSpellLevel("1", 1);
		SaveControl.SetIceSpellLevel("1", 1);
		SaveControl.SetLightningSpellLevel("1", 1);
		SaveControl.SetCharmSpellLevel("1", 1);
			
		SaveControl.SetFireOrbLevel("1", 1);
		SaveControl.SetIceOrbLevel("1", 1);
		SaveControl.SetWindOrbLevel("1", 1);
		SaveControl.SetEarthOrbLevel("1", 1);
		SaveControl.SetShadowOrbLevel("1", 1);
		SaveControl.SetLightOrbLevel("1", 1);
			
		SaveControl.SetTigerLevel("1", 1);
		SaveControl.SetDragonLevel("1", 1);
		SaveControl.SetFairyLevel("1", 1);
			
		SaveControl.SetName("1", "Cheat Slot");
	}
	
	/// <summary>
	/// Splits 0.8 seconds into eight 0.1-second windows: even windows make x negative, odd ones
	/// make it positive, so the button mirrors back and forth. Each branch flips only when the sign
	/// is wrong, so the scale changes once per window however many frames land in it. Example: with
	/// the timer at 0.15, the second window turns x = -1 into 1.
	/// </summary>
	public virtual void SillyAnimation () {
		_animationTimer += Time.deltaTime;
		if(_animationTimer < 0.1f) {
			if(SpecialButtonObject.transform.localScale.x > 0) {
				var newXScale = SpecialButtonObject.transform.localScale.x * -1;
				var newScale = SpecialButtonObject.transform.localScale;
				newScale.x = newXScale;
				SpecialButtonObject.transform.localScale = newScale;
			}
		}else if(_animationTimer < 0.2f) {
			if(SpecialButtonObject.transform.localScale.x < 0) {
				var newXScale = SpecialButtonObject.transform.localScale.x * -1;
				var newScale = SpecialButtonObject.transform.localScale;
				newScale.x = newXScale;
				SpecialButtonObject.transform.localScale = newScale;
			}
		}else if(_animationTimer < 0.3f) {
			if(SpecialButtonObject.transform.localScale.x > 0) {
				var newXScale = SpecialButtonObject.transform.localScale.x * -1;
				var newScale = SpecialButtonObject.transform.localScale;
				newScale.x = newXScale;
				SpecialButtonObject.transform.localScale = newScale;
			}
		}else if(_animationTimer < 0.4f) {
			if(SpecialButtonObject.transform.localScale.x < 0) {
				var newXScale = SpecialButtonObject.transform.localScale.x * -1;
				var newScale = SpecialButtonObject.transform.localScale;
				newScale.x = newXScale;
				SpecialButtonObject.transform.localScale = newScale;
			}
		}else if(_animationTimer < 0.5f) {
			if(SpecialButtonObject.transform.localScale.x > 0) {
				var newXScale = SpecialButtonObject.transform.localScale.x * -1;
				var newScale = SpecialButtonObject.transform.localScale;
				newScale.x = newXScale;
				SpecialButtonObject.transform.localScale = newScale;
			}
		}else if(_animationTimer < 0.6f) {
			if(SpecialButtonObject.transform.localScale.x < 0) {
				var newXScale = SpecialButtonObject.transform.localScale.x * -1;
				var newScale = SpecialButtonObject.transform.localScale;
				newScale.x = newXScale;
				SpecialButtonObject.transform.localScale = newScale;
			}
		}else if(_animationTimer < 0.7f) {
			if(SpecialButtonObject.transform.localScale.x > 0) {
				var newXScale = SpecialButtonObject.transform.localScale.x * -1;
				var newScale = SpecialButtonObject.transform.localScale;
				newScale.x = newXScale;
				SpecialButtonObject.transform.localScale = newScale;
			}
		}else if(_animationTimer < 0.8f) {
			if(SpecialButtonObject.transform.localScale.x < 0) {
				var newXScale = SpecialButtonObject.transform.localScale.x * -1;
				var newScale = SpecialButtonObject.transform.localScale;
				newScale.x = newXScale;
				SpecialButtonObject.transform.localScale = newScale;
			}
		}else{
			_makeAnimation = false;
			_animationTimer = 0;
		}
	}

	public virtual void Start () {
	}
	
	public virtual void Update () {
	
		ManageClicks();
		if(_makeAnimation) {
			SillyAnimation();
		}
	}
}
