/*
 * Tracks a placed defense's health, sounds and visuals. Start copies the starting HP from
 * healthControl. goToClosestQuadrant records the ring and orientation and snaps non-coffin pieces
 * into place. setDamage subtracts damage, picks sound and effects by the fraction of HP left, and
 * returns false once the piece is destroyed. Update removes the object 5 s after death. Crystal
 * coffins show damage through sprite frames; other defenses report their HP to IceTombControl.
 */
using UnityEngine;
using System;

[Serializable]
public class defenseControl : MonoBehaviour
{
	private float currentHP;
	private float startHP;
	public AudioClip soundPlace;
	public AudioClip soundHit1;
	public AudioClip soundHit2;
	public AudioClip soundDestroy;
	public bool isDragging;
	public GameObject mousePosition;
	public bool IsCrystalCoffin;
	private int position;
	private String orientation;
	public LevelQuadrants levelQuadrants;
	private bool isDead;
	private float timeCounter;
	private bool isPositioned;
	public int cost;
	public defenseControl()
	{
		cost = 10;
	}
	/// <summary>
	/// Builds the base sprite index from orientation, then adds 3 per ring step. NE on ring 2 gives
	/// 9+3=12. SE on ring 3 gives -9-6=-15, where the minus sign tells updateSprite to mirror the
	/// sprite. A ring other than 1 to 3 gives 0.
	/// </summary>
	public virtual int changeImage()
	{
		var orientationAddition = default(int);
		var directionAddition = (int)(1);
		if (orientation == "N" || orientation == "S")
		{
			orientationAddition = 0;
		}
		else if (orientation == "NE" || orientation == "SW")
		{
			orientationAddition = 9;
		}
		else if (orientation == "E" || orientation == "W")
		{
			orientationAddition = 18;
		}
		else if (orientation == "SE" || orientation == "NW")
		{
			orientationAddition = -9;
			directionAddition = (int)(-1);
		}
		return ((position == 1) ? orientationAddition : ((position == 2) ? orientationAddition + (3 * directionAddition) : ((position == 3) ? orientationAddition + (6 * directionAddition) : 0)));
	}
	public virtual void SetPosition(int newPosition)
	{
		position = newPosition;
	}
	public virtual void SetOrientation(String newOrientation)
	{
		orientation = newOrientation;
	}
	public virtual bool setDamage(float theDamage)
	{
		currentHP -= theDamage;
		var spriteAddition = default(int);
		var theResult = true;
		// This is the fraction of HP left, for example 30 of 100 gives 0.3, which takes the
		// second-hit branch.
		var halfTheHP = (currentHP / startHP);
		if (IsCrystalCoffin)
		{
			if (halfTheHP > (float)0.5)
			{
				spriteAddition = 0;
				((defenseParticles)(gameObject.GetComponentInChildren(typeof(defenseParticles)))).activateParticle(4);
				AudioSource.PlayClipAtPoint(soundHit1, transform.position);
			}
			else
			{
				if (halfTheHP > 0)
				{
					spriteAddition = 1;
					((defenseParticles)(gameObject.GetComponentInChildren(typeof(defenseParticles)))).activateParticle(4);
					AudioSource.PlayClipAtPoint(soundHit2, transform.position);
				}
				else
				{
					// The destroy sound and effect play only on the first lethal hit. Every later
					// hit still returns false and resets timeCounter, which pushes removal back
					// another 5 s.
					if (!isDead)
					{
						AudioSource.PlayClipAtPoint(soundDestroy, transform.position);
						((defenseParticles)(gameObject.GetComponentInChildren(typeof(defenseParticles)))).activateParticle(7);
					}
					theResult = false;
					isDead = true;
					timeCounter = Time.time;
					spriteAddition = 2;
					foreach (Transform theChildrenCast in transform)
					{
						if (theChildrenCast.tag == "Player")
						{
							// Children tagged "Player" get z set to 20.
							var theNewValue = 20;
							var newPosition = theChildrenCast.position;
							newPosition.z = theNewValue;
							theChildrenCast.position = newPosition;
						}
					}
				}
			}
			// The addition of 0, 1 or 2 selects the healthy, damaged or destroyed frame.
			updateSprite(spriteAddition);
		}
		else
		{
			if (halfTheHP > (float)0.5)
			{
				AudioSource.PlayClipAtPoint(soundHit1, transform.position);
				((IceTombControl)(GetComponent(typeof(IceTombControl)))).ChangeHealthValue((int)(currentHP));
			}
			else
			{
				if (halfTheHP > 0)
				{
					AudioSource.PlayClipAtPoint(soundHit2, transform.position);
					((IceTombControl)(GetComponent(typeof(IceTombControl)))).ChangeHealthValue((int)(currentHP));
				}
				else
				{
					if (!isDead)
					{
						AudioSource.PlayClipAtPoint(soundDestroy, transform.position);
						((IceTombControl)(GetComponent(typeof(IceTombControl)))).ChangeHealthValue(0);
					}
					theResult = false;
					isDead = true;
					timeCounter = Time.time;
				}
			}
		}
		return theResult;
	}
	public virtual void updateSprite(int addition)
	{
		var newSpriteIndex = changeImage();
		// A negative index means a mirrored frame. For example, -15 with addition 2 becomes 17,
		// which passes 15, so material 2 is set and the index wraps to 1. Material is only changed
		// here when the index passes 15.
		if (newSpriteIndex < 0)
		{
			newSpriteIndex *= -1;
			((stateControl)(gameObject.GetComponentInChildren(typeof(stateControl)))).invertMaterial(true);
		}
		else
		{
			((stateControl)(gameObject.GetComponentInChildren(typeof(stateControl)))).invertMaterial(false);
		}
		newSpriteIndex += addition;
		if (newSpriteIndex > 15)
		{
			((stateControl)(gameObject.GetComponentInChildren(typeof(stateControl)))).changeMaterial(2);
			newSpriteIndex -= 16;
		}
		((stateControl)(gameObject.GetComponentInChildren(typeof(stateControl)))).newIndex = newSpriteIndex;
	}
	public virtual void setMousePointer(GameObject theMousePointer)
	{
		mousePosition = theMousePointer;
	}
	public virtual void setDraggingState(bool newState)
	{
		isDragging = newState;
	}
	public virtual void goToClosestQuadrant()
	{
		var newPlace = LevelQuadrants.getClosestQuadrant(transform.position);
		// Crystal coffins keep their own position and get no sprite update here, but they still
		// record ring and orientation for later damage frames.
		if (!IsCrystalCoffin)
		{
			transform.position = newPlace;
		}
		position = LevelQuadrants.getPosition(newPlace);
		orientation = LevelQuadrants.getOrientation(newPlace);
		if (!IsCrystalCoffin)
		{
			updateSprite(0);
		}
		AudioSource.PlayClipAtPoint(soundPlace, transform.position);
	}
	public virtual void Start()
	{
		currentHP = ((healthControl)(gameObject.GetComponent(typeof(healthControl)))).healthPoints;
		startHP = currentHP;
	}
	public virtual void Update()
	{
		if (isDead)
		{
			// Destruction comes 5 s after the last lethal hit.
			if (!(Time.time - timeCounter <= 5))
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
	public virtual void Main()
	{
	}
}
