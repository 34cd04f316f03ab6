using UnityEngine;

[System.Serializable]
public class ShadowOrbModifier : MonoBehaviour
{
	
	//Start is called once when the game is loaded
	public virtual void Start ()
	{
		/*Instantiate the shadow effects*/
		_perfectEffect = (GameObject) Instantiate(PerfectShadowEffects, transform.position, PerfectShadowEffects.transform.rotation);
		_weakEffect = (GameObject) Instantiate(WeakShadowEffects, transform.position, WeakShadowEffects.transform.rotation);
		_fadeEffect = (GameObject) Instantiate(FadingShadowEffects, transform.position, FadingShadowEffects.transform.rotation);
		
		/*parent the shadow effects to the weapon*/
		_perfectEffect.transform.parent = transform;
		_weakEffect.transform.parent = transform;
		_fadeEffect.transform.parent = transform;
		
		/*adjust the particles for overlap on the weapon*/
		float newPerZ = _perfectEffect.transform.position.z - 0.2f;
		Vector3 posUpdate1 = _perfectEffect.transform.position;
		posUpdate1.z = newPerZ;
		_perfectEffect.transform.position = posUpdate1;
		
		float newWeakZ = _weakEffect.transform.position.z + 0.2f;
		Vector3 posUpdate2 = _weakEffect.transform.position;
		posUpdate2.z = newWeakZ;
		_weakEffect.transform.position = posUpdate2;
		
		float newFadeZ = _fadeEffect.transform.position.z - 0.2f;
		Vector3 posUpdate3 = _fadeEffect.transform.position;
		posUpdate3.z = newFadeZ;
		_fadeEffect.transform.position = posUpdate3;
		
		// Start with only the perfect effect active.
		if (_perfectEffect.activeInHierarchy == false)
			_perfectEffect.SetActive(true);
		if (_weakEffect.activeInHierarchy == true)
			_weakEffect.SetActive(false);
		if (_fadeEffect.activeInHierarchy == true)
			_fadeEffect.SetActive(false);
		
		// Phase limits as fractions of the lifetime. For example, TimeToDestroy 10 gives 5, 7.5
		// and 9.8 seconds.
		_stillPerfect = TimeToDestroy * 0.5f;
		_nowWeak = TimeToDestroy * 0.75f;
		_dying = TimeToDestroy * 0.98f;
	}
	
	//Update is called once per frame
	public virtual void Update () 
	{
		// The lifetime timer does not advance outside IN_GAME, so pausing the game also pauses the
		// orb's decay.
		if(GUIControl.currentState != GUIControl.IN_GAME)
			return;
		
		//see how the effect is doing
		_timer += Time.deltaTime;
		
		// For the first half of the lifetime the weak effect is shown alongside the perfect one.
		if(_timer <= _stillPerfect)
		{
			if(_weakEffect.activeInHierarchy == false)
				_weakEffect.SetActive(true);
		}
		else if(_timer > _stillPerfect && _timer < _nowWeak)
		{
			ManageBlink();
		}
		else if(_timer >= _nowWeak && _timer < _dying)
		{
			ManageFastBlink();
		}
		else if(_timer >= _dying && _timer < TimeToDestroy)
		{
			// In the last 2% of the lifetime the fading effect replaces the weak one.
			if(_weakEffect.activeInHierarchy == true)
				_weakEffect.SetActive(false);
			if(_fadeEffect.activeInHierarchy == false)
				_fadeEffect.SetActive(true);
		}
		else
		{
			// tell the control to drop another orb
			orbsControl control = (orbsControl)GameObject.Find("_GameControl").GetComponent(typeof(orbsControl));
			// The next orb is requested just before this object is destroyed. Destroy takes effect
			// at the end of the frame, so this branch does not run again.
			control.DropFourthOrb();
			
			//remove the object when its time has passed
			Object.Destroy(this.gameObject);
		}
		
	}//END UPDATE
	
	/// <summary>
	/// Holds full alpha for one second, then fades out and in at 2 per second, so each half-cycle
	/// takes about 0.5 s.
	/// </summary>
	public virtual void ManageBlink()
	{		
		//get the alpha of the object
		float alpha = 0.0f;
		
		//modify the material alpha - using a fade in affect
		if(_appearing == false)
		{			
			_stayTimer += Time.deltaTime;
			
			//after staying for 1 second -> start to fade
			if(_stayTimer > 1)
			{			
				alpha = WeaponShape.renderer.material.color.a - Time.deltaTime * 2;
				if(alpha > 0)
				{
					Color newColor = WeaponShape.renderer.material.color;		
					newColor.a = alpha;
					WeaponShape.renderer.material.color = newColor;
				}
				else
				{
					Color newColor = WeaponShape.renderer.material.color;		
					newColor.a = 0;
					WeaponShape.renderer.material.color = newColor;	
					_appearing = true;
				}
			}
		}
		else
		{
			alpha = WeaponShape.renderer.material.color.a + Time.deltaTime * 2;
			
			//update the new alpha
			if(alpha < 1)
			{
				Color newColor = WeaponShape.renderer.material.color;		
				newColor.a = alpha;
				WeaponShape.renderer.material.color = newColor;
			}
			else
			{
				Color newColor = WeaponShape.renderer.material.color;		
				newColor.a = 1;
				WeaponShape.renderer.material.color = newColor;
				_appearing = false;	
			}
			// The hold restarts each time the shape fades back in.
			_stayTimer = 0;
		}
	}//END MANAGE BLINKING
	
	/// <summary>
	/// Blinks with no hold at 4 per second, so each half-cycle takes about 0.25 s. The _appearing
	/// state carries over from ManageBlink.
	/// </summary>
	public virtual void ManageFastBlink()
	{
		//get the alpha of the object
		float alpha = 0.0f;
		
		//modify the material alpha - using a fade in affect
		if(_appearing == true)
		{
			alpha = WeaponShape.renderer.material.color.a + Time.deltaTime * 4;
			
			//update the new alpha
			if(alpha < 1)
			{
				Color newColor = WeaponShape.renderer.material.color;		
				newColor.a = alpha;
				WeaponShape.renderer.material.color = newColor;
			}
			else
			{
				Color newColor = WeaponShape.renderer.material.color;		
				newColor.a = 1;
				WeaponShape.renderer.material.color = newColor;
				_appearing = false;	
			}
		}
		else
		{
			alpha = WeaponShape.renderer.material.color.a - Time.deltaTime * 4;
			if(alpha > 0)
			{
				Color newColor = WeaponShape.renderer.material.color;		
				newColor.a = alpha;
				WeaponShape.renderer.material.color = newColor;
			}
			else
			{
				Color newColor = WeaponShape.renderer.material.color;		
				newColor.a = 0;
				WeaponShape.renderer.material.color = newColor;
				_appearing = true;
			}
		}
	}//END MANAGE BLINKING
	
	//Visual Orb Effects
	public GameObject PerfectShadowEffects;
	public GameObject WeakShadowEffects;
	public GameObject FadingShadowEffects;
	
	public GameObject WeaponShape;
	
	public float TimeToDestroy;
	
	private GameObject _perfectEffect;
	private GameObject _weakEffect;
	private GameObject _fadeEffect;
	
	private float _timer;
	private float _stillPerfect;
	private float _nowWeak;
	private float _dying;
	
	private bool _appearing;
	private float _stayTimer;
}
