/*
 * Drives one hole object from spawn to removal, and only advances while GUIControl.currentState is
 * 1. Start places the hole and prepares its visuals. Each Update then advances a timer: an appear
 * sequence runs first, and once the set duration has passed a fade sequence runs and ends by
 * destroying the object. Land holes animate by shifting the texture offset across a 2x2 sheet on
 * HoleMesh, while holes with IsInWater switch three child objects on and off. While visible, the
 * hole holds a slot in the shared GUIControl.ActiveHoles array and clears it when closing starts.
 */
using System;

using Boo.Lang;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class HoleControl : MonoBehaviour
{
	/// <summary>
	/// Makes Update run WaterAppearAnimation and WaterFadeAnimation instead of the texture-sheet
	/// sequence.
	/// </summary>
	public bool IsInWater;

	public string HoleName;

	public GameObject HoleMesh;

	public GameObject Particles;

	public AudioClip SpawnSoundEffect;

	public AudioClip CloseSoundEffect;

	/// <summary>
	/// ClosedStateHole, MiddleStateHole and OpenStateHole are optional; every toggle checks for
	/// null first.
	/// </summary>
	public GameObject ClosedStateHole;

	public GameObject MiddleStateHole;

	public GameObject OpenStateHole;

	/// <summary>
	/// Guard flags so each sound plays once per hole.
	/// </summary>
	private bool _didSpawnSound;

	private bool _didCloseSound;

	/// <summary>
	/// Seconds the hole stays before closing; zero keeps it open indefinitely, since Update's close
	/// branch requires a nonzero duration.
	/// </summary>
	private float _duration;

	private string _orientation;

	private int _position;

	/// <summary>
	/// Set by the appear animations so the hole registers in ActiveHoles once rather than every
	/// frame.
	/// </summary>
	private bool _added;

	/// <summary>
	/// Seconds accumulated only while the game state is 1; compared with _duration to choose appear
	/// or fade.
	/// </summary>
	private float _holeTimer;

	/// <summary>
	/// Base point from SetLocation; MoveToRightPosition offsets from it and SpawnAnimation compares
	/// its z.
	/// </summary>
	private Vector3 _moveTo;

	/// <summary>
	/// The fade clock starts advancing only after the duration ends, so the fade always begins at
	/// its first frame.
	/// </summary>
	private float _appearAnimationCounter;

	private float _hideAnimationCounter;

	public virtual void SetLocation(Vector3 newLocation)
	{
		_moveTo = newLocation;
	}

	public virtual void SetDuration(float newDuration)
	{
		_duration = newDuration;
	}

	public virtual void SetOrientation(string newOrientation)
	{
		_orientation = newOrientation;
	}

	public virtual void SetPosition(int newPosition)
	{
		_position = newPosition;
	}

	public virtual string GetOrientation()
	{
		return _orientation;
	}

	public virtual int GetPosition()
	{
		return _position;
	}

	public virtual void MoveToRightPosition()
	{
		// Shifts 3 units from the base point toward the orientation's compass direction. Diagonals
		// move 3 * 0.7 = 2.1 on each axis, a distance of about 2.97. An unmatched orientation
		// string leaves x and y at the base point.
		transform.position = _moveTo;
		float offsetDistance = (float)3;
		if (_orientation == "N")
		{
			float northY = (transform.position.y + offsetDistance);
			Vector3 position = transform.position;
			position.y = northY;
			transform.position = position;
		}
		else if (_orientation == "NE")
		{
			float northEastX = (transform.position.x + offsetDistance * 0.7f);
			Vector3 position2 = transform.position;
			position2.x = northEastX;
			transform.position = position2;
			float northEastY = (transform.position.y + offsetDistance * 0.7f);
			Vector3 position3 = transform.position;
			position3.y = northEastY;
			transform.position = position3;
		}
		else if (_orientation == "E")
		{
			float eastX = (transform.position.x + offsetDistance);
			Vector3 position4 = transform.position;
			position4.x = eastX;
			transform.position = position4;
		}
		else if (_orientation == "SE")
		{
			float southEastX = (transform.position.x + offsetDistance * 0.7f);
			Vector3 position5 = transform.position;
			position5.x = southEastX;
			transform.position = position5;
			float southEastY = (transform.position.y - offsetDistance * 0.7f);
			Vector3 position6 = transform.position;
			position6.y = southEastY;
			transform.position = position6;
		}
		else if (_orientation == "S")
		{
			float southY = (transform.position.y - offsetDistance);
			Vector3 position7 = transform.position;
			position7.y = southY;
			transform.position = position7;
		}
		else if (_orientation == "SW")
		{
			float southWestX = (transform.position.x - offsetDistance * 0.7f);
			Vector3 position8 = transform.position;
			position8.x = southWestX;
			transform.position = position8;
			float southWestY = (transform.position.y - offsetDistance * 0.7f);
			Vector3 position9 = transform.position;
			position9.y = southWestY;
			transform.position = position9;
		}
		else if (_orientation == "W")
		{
			float westX = (transform.position.x - offsetDistance);
			Vector3 position10 = transform.position;
			position10.x = westX;
			transform.position = position10;
		}
		else if (_orientation == "NW")
		{
			float northWestX = (transform.position.x - offsetDistance * 0.7f);
			Vector3 position11 = transform.position;
			position11.x = northWestX;
			transform.position = position11;
			float northWestY = (transform.position.y + offsetDistance * 0.7f);
			Vector3 position12 = transform.position;
			position12.y = northWestY;
			transform.position = position12;
		}
		// z is forced to -1 in every case, replacing the base point's z.
		int holeZ = -1;
		Vector3 position13 = transform.position;
		position13.z = holeZ;
		transform.position = position13;
	}

	public virtual void SpawnAnimation()
	{
		float currentZ = transform.position.z;
		// Snaps z to the base z in a single step and registers the hole; once z matches, later
		// calls do nothing.
		if (currentZ != _moveTo.z)
		{
			currentZ = _moveTo.z;
			AddToList();
			float targetZ = currentZ;
			Vector3 position = transform.position;
			position.z = targetZ;
			transform.position = position;
		}
	}

	public virtual void HideAnimation()
	{
		float hideZ = transform.position.z;
		// Raises z by elapsed seconds each call until it reaches 0.2. For example, from z = -1 at
		// 60 fps this takes about 72 frames. On the call that passes 0.2 it clamps z, leaves
		// ActiveHoles and destroys the object. Destroy completes at the end of the frame, so the
		// position write below still runs.
		if (!(hideZ >= 0.2f))
		{
			hideZ += Time.deltaTime;
			if (!(hideZ <= 0.2f))
			{
				hideZ = 0.2f;
				DropFromList();
				Destroy(gameObject);
			}
			float newHideZ = hideZ;
			Vector3 position = transform.position;
			position.z = newHideZ;
			transform.position = position;
		}
	}

	public virtual void AddToList()
	{
		// Takes the first empty slot; if every slot is filled, the hole is not recorded. There is
		// no duplicate check, so the appear animations guard the call with _added.
		for (int i = 0; i < ((GUIControl.ActiveHoles).Length); i++)
		{
			if (GUIControl.ActiveHoles[i] == (null))
			{
				GUIControl.ActiveHoles[i] = (gameObject);
				break;
			}
		}
	}

	public virtual void DropFromList()
	{
		// Clears only the first slot holding this object and does nothing if it is absent. This is
		// why the second call, at the end of a fade, is harmless.
		for (int i = 0; i < ((GUIControl.ActiveHoles).Length); i++)
		{
			if (GUIControl.ActiveHoles[i] == (gameObject))
			{
				GUIControl.ActiveHoles[i] = (null);
				break;
			}
		}
	}

	public virtual void AppearAnimation()
	{
		// The 0.5 texture scale set in Start shows one quarter of the sheet, and the offset picks
		// the quarter. A frame lasts half a second, in the order (0,0.5), (0.5,0.5), (0,0),
		// (0.5,0). From 2 seconds on the offset is no longer written, so the last frame stays.
		if (!(_appearAnimationCounter >= 2))
		{
			Vector2 appearOffset = default(Vector2);
			if (!(_appearAnimationCounter >= 0.5f))
			{
				appearOffset = new Vector2((float)0, 0.5f);
			}
			else if (!(_appearAnimationCounter >= 1))
			{
				appearOffset = new Vector2(0.5f, 0.5f);
			}
			else if (!(_appearAnimationCounter >= 1.5f))
			{
				appearOffset = new Vector2((float)0, (float)0);
			}
			else if (!(_appearAnimationCounter >= 2))
			{
				appearOffset = new Vector2(0.5f, (float)0);
			}
			HoleMesh.renderer.material.SetTextureOffset("_MainTex", appearOffset);
		}
		// Registration waits for the first appear frame.
		if (!_added)
		{
			_added = true;
			AddToList();
		}
	}

	public virtual void FadeAnimation()
	{
		// Plays the appear frames in reverse, half a second each; at 2 seconds the hole clears its
		// slot and destroys itself.
		if (!(_hideAnimationCounter >= 2))
		{
			Vector2 fadeOffset = default(Vector2);
			if (!(_hideAnimationCounter >= 0.5f))
			{
				fadeOffset = new Vector2(0.5f, (float)0);
			}
			else if (!(_hideAnimationCounter >= 1))
			{
				fadeOffset = new Vector2((float)0, (float)0);
			}
			else if (!(_hideAnimationCounter >= 1.5f))
			{
				fadeOffset = new Vector2(0.5f, 0.5f);
			}
			else if (!(_hideAnimationCounter >= 2))
			{
				fadeOffset = new Vector2((float)0, 0.5f);
			}
			HoleMesh.renderer.material.SetTextureOffset("_MainTex", fadeOffset);
		}
		else
		{
			DropFromList();
			Destroy(gameObject);
		}
	}

	public virtual void HideAllSeparateStates()
	{
		// Water holes start with all three state objects hidden so the appear sequence can reveal
		// them.
		if (ClosedStateHole != (null) && ClosedStateHole.activeInHierarchy)
		{
			ClosedStateHole.SetActive(false);
		}
		if (MiddleStateHole != (null) && MiddleStateHole.activeInHierarchy)
		{
			MiddleStateHole.SetActive(false);
		}
		if (OpenStateHole != (null) && OpenStateHole.activeInHierarchy)
		{
			OpenStateHole.SetActive(false);
		}
	}

	public virtual void WaterAppearAnimation()
	{
		// Each two-second band of the appear clock shows a fixed set: closed only, then closed and
		// middle, then middle and open, then open only from 6 to 7 seconds. From 7 seconds no
		// branch matches, so the open-only set remains. Each object is toggled only when its state
		// differs.
		if (!(_appearAnimationCounter >= 2))
		{
			if (ClosedStateHole != (null) && !ClosedStateHole.activeInHierarchy)
			{
				ClosedStateHole.SetActive(true);
			}
			if (MiddleStateHole != (null) && MiddleStateHole.activeInHierarchy)
			{
				MiddleStateHole.SetActive(false);
			}
			if (OpenStateHole != (null) && OpenStateHole.activeInHierarchy)
			{
				OpenStateHole.SetActive(false);
			}
		}
		else if (!(_appearAnimationCounter >= 4))
		{
			if (ClosedStateHole != (null) && !ClosedStateHole.activeInHierarchy)
			{
				ClosedStateHole.SetActive(true);
			}
			if (MiddleStateHole != (null) && !MiddleStateHole.activeInHierarchy)
			{
				MiddleStateHole.SetActive(true);
			}
			if (OpenStateHole != (null) && OpenStateHole.activeInHierarchy)
			{
				OpenStateHole.SetActive(false);
			}
		}
		else if (!(_appearAnimationCounter >= 6))
		{
			if (ClosedStateHole != (null) && ClosedStateHole.activeInHierarchy)
			{
				ClosedStateHole.SetActive(false);
			}
			if (MiddleStateHole != (null) && !MiddleStateHole.activeInHierarchy)
			{
				MiddleStateHole.SetActive(true);
			}
			if (OpenStateHole != (null) && !OpenStateHole.activeInHierarchy)
			{
				OpenStateHole.SetActive(true);
			}
		}
		else if (!(_appearAnimationCounter >= 7))
		{
			if (ClosedStateHole != (null) && ClosedStateHole.activeInHierarchy)
			{
				ClosedStateHole.SetActive(false);
			}
			if (MiddleStateHole != (null) && MiddleStateHole.activeInHierarchy)
			{
				MiddleStateHole.SetActive(false);
			}
			if (OpenStateHole != (null) && !OpenStateHole.activeInHierarchy)
			{
				OpenStateHole.SetActive(true);
			}
		}
		if (!_added)
		{
			_added = true;
			AddToList();
		}
	}

	public virtual void WaterFadeAnimation()
	{
		// Steps back through the sets in two-second bands: middle and open, then closed and
		// middle, then closed only. At 6 seconds the hole clears its slot and destroys itself.
		if (!(_hideAnimationCounter >= 2))
		{
			if (ClosedStateHole != (null) && ClosedStateHole.activeInHierarchy)
			{
				ClosedStateHole.SetActive(false);
			}
			if (MiddleStateHole != (null) && !MiddleStateHole.activeInHierarchy)
			{
				MiddleStateHole.SetActive(true);
			}
			if (OpenStateHole != (null) && !OpenStateHole.activeInHierarchy)
			{
				OpenStateHole.SetActive(true);
			}
		}
		else if (!(_hideAnimationCounter >= 4))
		{
			if (ClosedStateHole != (null) && !ClosedStateHole.activeInHierarchy)
			{
				ClosedStateHole.SetActive(true);
			}
			if (MiddleStateHole != (null) && !MiddleStateHole.activeInHierarchy)
			{
				MiddleStateHole.SetActive(true);
			}
			if (OpenStateHole != (null) && OpenStateHole.activeInHierarchy)
			{
				OpenStateHole.SetActive(false);
			}
		}
		else if (!(_hideAnimationCounter >= 6))
		{
			if (ClosedStateHole != (null) && !ClosedStateHole.activeInHierarchy)
			{
				ClosedStateHole.SetActive(true);
			}
			if (MiddleStateHole != (null) && MiddleStateHole.activeInHierarchy)
			{
				MiddleStateHole.SetActive(false);
			}
			if (OpenStateHole != (null) && OpenStateHole.activeInHierarchy)
			{
				OpenStateHole.SetActive(false);
			}
		}
		else
		{
			DropFromList();
			Destroy(gameObject);
		}
	}

	public virtual void Start()
	{
		// Relies on SetLocation and SetOrientation already having run; HoleSpawner calls them
		// right after Instantiate, before this Start.
		MoveToRightPosition();
		if (HoleMesh != (null))
		{
			HoleMesh.renderer.material.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
		}
		HideAllSeparateStates();
	}

	public virtual void Update()
	{
		// In any other game state, timers, sounds and animations all pause.
		if ((GUIControl.currentState != 1))
		{
			return;
		}
		// The spawn sound waits for the first active frame rather than playing in Start.
		if (!_didSpawnSound)
		{
			AudioSource.PlayClipAtPoint(SpawnSoundEffect, transform.position);
			_didSpawnSound = true;
		}
		_holeTimer += Time.deltaTime;
		if (!IsInWater)
		{
			// With duration 0 the hole only ever appears. With a duration of 5, frames with the
			// timer below 5 animate in and frames above 5 fade out. A frame landing exactly on 5
			// runs neither branch.
			if (((_holeTimer < _duration) || (_duration == 0)))
			{
				_appearAnimationCounter += Time.deltaTime;
				AppearAnimation();
			}
			if ((_holeTimer > _duration) && (_duration != 0))
			{
				// On the first closing frame the close sound plays and the hole leaves ActiveHoles
				// at once, so a fading hole no longer counts as active.
				if (!_didCloseSound)
				{
					AudioSource.PlayClipAtPoint(CloseSoundEffect, transform.position);
					_didCloseSound = true;
					DropFromList();
				}
				_hideAnimationCounter += Time.deltaTime;
				FadeAnimation();
			}
		}
		else
		{
			// Same timing rules as the land branch, driving the child-object sequence instead.
			if (((_holeTimer < _duration) || (_duration == 0)))
			{
				_appearAnimationCounter += Time.deltaTime;
				WaterAppearAnimation();
			}
			if ((_holeTimer > _duration) && (_duration != 0))
			{
				if (!_didCloseSound)
				{
					AudioSource.PlayClipAtPoint(CloseSoundEffect, transform.position);
					_didCloseSound = true;
					DropFromList();
				}
				_hideAnimationCounter += Time.deltaTime;
				WaterFadeAnimation();
			}
		}
	}

	public virtual void Main()
	{
	}
}
