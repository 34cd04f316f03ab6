/*
 * Plays sprite-sheet animations by shifting the main texture's offset and scale across an atlas of
 * atlasTileX by atlasTileY tiles. Update picks a clip from animationLoop: 1 loops walking, 2 plays
 * the attack frames (only the first frame while idle), and 3 plays the death frames once. Timing
 * comes either from _passedTime, accumulated per frame and reset when the clip changes, or from
 * Time.time minus reducer, which the death clip sets to the moment it began. Other callers can
 * swap the material, mirror the object through its x scale, and tint the emission.
 */
using System;
using UnityEngine;
[Serializable]
public class animationControl : MonoBehaviour
{
	public float framesPerSecond;
	public Material atlas1;
	public Material atlas2;
	public Material atlas3;
	private Material currentAtlas;
	private float startSize;
	public int atlasTileX;
	public int atlasTileY;
	public int specialAtlasTileX;
	public int specialAtlasTileY;
	public int walkAnimationStart;
	public int walkAnimationEnd;
	public int attackAnimationStart;
	public int attackAnimationEnd;
	public int dieAnimationStart;
	public int dieAnimationEnd;
	public int specialAnimationStart;
	public int specialAnimationEnd;
	public int animationLoop;
	private Vector2 size;
	private float reducer;
	private bool stopAnimation;
	private float _passedTime;
	private int _lastAnimation;
	private bool _idle;
	private Color _defaultColor;
	public animationControl()
	{
		atlasTileX = 3;
		atlasTileY = 3;
		_defaultColor = Color.grey;
	}
	public virtual void RestartTimer()
	{
		_passedTime = 0;
	}
	public virtual void ChangeIdleState(bool newValue)
	{
		_idle = newValue;
	}
	public virtual void DieAgain()
	{
		stopAnimation = false;
	}
	public virtual void animateFromTo(int theStart, int theEnd)
	{
		// Counts frames from theStart using global time less reducer. On reaching theEnd, reducer
		// grows by the clip length so the count restarts at theStart.
		float framePosition = theStart + (Time.time*framesPerSecond - reducer);
		int frame = (int)framePosition;
		if (frame >= theEnd)
		{
			reducer = reducer + theEnd - theStart;
			frame = theStart;
		}
		// Tiles are numbered left to right, top row first, while texture offsets start at the
		// bottom. On a 3 by 3 atlas, frame 5 is column 2, row 1, which gives an offset of about
		// (0.667, 0.333).
		int tileColumn = frame%atlasTileX;
		int tileRow = frame/atlasTileX;
		Vector2 offset = new Vector2(tileColumn*size.x, 1f - size.y - tileRow*size.y);
		base.renderer.material.SetTextureOffset("_MainTex", offset);
		base.renderer.material.SetTextureScale("_MainTex", size);
	}
	public virtual void newAnimation(int theStart, int theEnd)
	{
		_passedTime += Time.deltaTime;
		float framePosition = theStart + _passedTime*framesPerSecond;
		int frame = (int)framePosition;
		if (frame >= theEnd)
		{
			frame = theStart;
			_passedTime = 0;
			// Finishing a clip marks the character idle, which makes the attack clip hold its
			// first frame until ChangeIdleState(false) is called.
			ChangeIdleState(true);
		}
		int tileColumn = frame%atlasTileX;
		int tileRow = frame/atlasTileX;
		Vector2 offset = new Vector2(tileColumn*size.x, 1f - size.y - tileRow*size.y);
		base.renderer.material.SetTextureOffset("_MainTex", offset);
		base.renderer.material.SetTextureScale("_MainTex", size);
	}
	public virtual void deadAnimation()
	{
		float framePosition = (Time.time - reducer)*framesPerSecond + dieAnimationStart;
		int frame = (int)framePosition;
		// Past the last death frame nothing is set, so the final frame drawn stays visible.
		if (frame < dieAnimationEnd)
		{
			int tileColumn = frame%atlasTileX;
			int tileRow = frame/atlasTileX;
			Vector2 offset = new Vector2(tileColumn*size.x, 1f - size.y - tileRow*size.y);
			base.renderer.material.SetTextureOffset("_MainTex", offset);
			base.renderer.material.SetTextureScale("_MainTex", size);
		}
	}
	public virtual void changeMaterial(Material otherMaterial, int sizeChange)
	{
		if (otherMaterial != currentAtlas)
		{
			currentAtlas = otherMaterial;
			base.renderer.material = currentAtlas;
		}
		// sizeChange multiplies the starting width, so -1 mirrors the sprite horizontally and 1
		// restores it.
		if (sizeChange*startSize != base.transform.localScale.x)
		{
			float newScaleX = startSize*sizeChange;
			Vector3 scale = base.transform.localScale;
			float assignedScaleX;
			scale.x = (assignedScaleX = newScaleX);
			Vector3 assignedScale;
			base.transform.localScale = (assignedScale = scale);
		}
	}
	public virtual void SetDefaultColor(int newValue)
	{
		// Codes other than 1 and 2 leave the colour unchanged.
		if (newValue == 1)
		{
			_defaultColor = Color.grey;
		}
		if (newValue == 2)
		{
			_defaultColor = new Color(0.2f, 0.2f, 0.5f, (float)1);
		}
	}
	public virtual void SetDefaultColorByColor(Color newColor)
	{
		_defaultColor = newColor;
	}
	public virtual void changeColor(int index)
	{
		if (index == 1)
		{
			base.renderer.material.SetColor("_Color", Color.grey);
			base.renderer.material.SetColor("_Emission", _defaultColor);
			base.renderer.material.SetColor("_SpecColor", Color.grey);
		}
		else
		{
			if (index == 2)
			{
				base.renderer.material.SetColor("_Color", Color.grey);
				base.renderer.material.SetColor("_Emission", Color.red);
				base.renderer.material.SetColor("_SpecColor", Color.grey);
			}
		}
	}
	public virtual void SetStartSize(float newSize)
	{
		startSize = newSize;
	}
	public virtual void SpecialFunctionToUndo()
	{
		Vector3 mouseWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mouseWorldPoint.z = 0;
		base.transform.LookAt(mouseWorldPoint);
	}
	public virtual void Start()
	{
		size = new Vector2(1f/atlasTileX, 1f/atlasTileY);
		startSize = base.transform.localScale.x;
		newAnimation(walkAnimationStart, walkAnimationEnd);
		// Drawing the first walk frame and then clearing the timer makes the first Update start
		// the clip from its beginning.
		_passedTime = 0;
	}
	public virtual void Update()
	{
		if (animationLoop == 1)
		{
			if (_lastAnimation != 1)
			{
				_lastAnimation = 1;
				_passedTime = 0;
			}
			newAnimation(walkAnimationStart, walkAnimationEnd);
		}
		else
		{
			if (animationLoop == 2)
			{
				if (_lastAnimation != 2)
				{
					_lastAnimation = 2;
					_passedTime = 0;
				}
				if (!_idle)
				{
					newAnimation(attackAnimationStart, attackAnimationEnd);
				}
				else
				{
					newAnimation(attackAnimationStart, attackAnimationStart + 1);
				}
			}
			else
			{
				if (animationLoop == 3)
				{
					if (!stopAnimation)
					{
						stopAnimation = true;
						// Captured once per death so deadAnimation counts from this moment;
						// DieAgain clears the flag so the death clip can replay.
						reducer = Time.time;
					}
					deadAnimation();
				}
			}
		}
	}
}
