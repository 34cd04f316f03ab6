/*
 * Keeps an ice tomb that freezes an assigned monster until the tomb's health runs out. SetMonster
 * must be called before Start, which freezes that monster and plays sound 0. The first time
 * ChangeHealthValue gets zero or less, the tomb is hidden, and the monster is unfrozen and given
 * 10000 damage.
 */
using UnityEngine;

public class IceTombControl : MonoBehaviour
{
	public GameObject ShineEffects;
	public GameObject ChangeEffects;
	
	private GameObject _theMonster;
	
	private int _currentHealth;
	/// <summary>
	/// Guards the death branch so it runs only once, even if more non-positive health values
	/// arrive.
	/// </summary>
	private bool _isDead;
		
	public virtual void ChangeHealthValue (int newHealth)
	{
		_currentHealth = newHealth;
		if (_currentHealth <= 0 && !_isDead)
		{
			_isDead = true;
			
			if (ShineEffects.activeInHierarchy)
				ShineEffects.SetActive(false);
			if (ChangeEffects.activeInHierarchy)
				ChangeEffects.SetActive(false);
			
			// If it was showing, it was just turned off, so this activation starts it afresh
			// instead of doing nothing.
			ChangeEffects.SetActive(true);
			
			this.renderer.enabled = false;
			((monsterControl) (_theMonster.GetComponent(typeof(monsterControl))))
				.MakeFrozen(false);
			((monsterControl) (_theMonster.GetComponent(typeof(monsterControl))))
				.setDamage(10000);
		}
	}
	public virtual void SetMonster (GameObject theMonster)
	{
		_theMonster = theMonster;
	}
	
	public virtual void ChangeImageState (int theState)
	{
		// State n sets the walk range to frames n-1 to n, so state 3 gives 2 to 3. States 2 to 4
		// also hide the shine, and other values change nothing.
		if (theState == 1)
		{
			(((animationControl) (this.GetComponent(typeof(animationControl)))))
				.walkAnimationStart = 0;
			(((animationControl) (this.GetComponent(typeof(animationControl)))))
				.walkAnimationEnd = 1;
		}
		else if (theState == 2)
		{
			if (ShineEffects.activeInHierarchy)
				ShineEffects.SetActive(false);
			(((animationControl) (this.GetComponent(typeof(animationControl)))))
				.walkAnimationStart = 1;
			(((animationControl) (this.GetComponent(typeof(animationControl)))))
				.walkAnimationEnd = 2;
		}
		else if (theState == 3)
		{
			if (ShineEffects.activeInHierarchy)
				ShineEffects.SetActive(false);
			(((animationControl) (this.GetComponent(typeof(animationControl)))))
				.walkAnimationStart = 2;
			(((animationControl) (this.GetComponent(typeof(animationControl)))))
				.walkAnimationEnd = 3;
		}
		else if (theState == 4)
		{
			if (ShineEffects.activeInHierarchy)
				ShineEffects.SetActive(false);
			(((animationControl) (this.GetComponent(typeof(animationControl)))))
				.walkAnimationStart = 3;
			(((animationControl) (this.GetComponent(typeof(animationControl)))))
				.walkAnimationEnd = 4;
		}
	}
	
	public virtual void Start ()
	{
		((monsterControl) (_theMonster.GetComponent(typeof(monsterControl))))
			.MakeFrozen(true);
		
		(((SoundControl)(this.GetComponent(typeof(SoundControl))))).PlaySound(0);
	}
	
	public virtual void Update ()
	{
	}
	
	
}
