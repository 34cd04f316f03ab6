/*
 * Fades the alpha of its renderer's material linearly from StartTransparency to EndTransparency
 * over TimeToChange seconds. It then sets the exact end value and removes itself. Start removes
 * the component at once if there is no renderer or the material has no _Color property, so Update
 * only runs on a usable material.
 */
using System;
using UnityEngine;
[Serializable]
public class ManageTransparency : MonoBehaviour
{
	public float TimeToChange;
	public float StartTransparency;
	public float EndTransparency;
	private float _theTimer;
	private float _theDistance;
	private bool _isDone;
	public ManageTransparency()
	{
		TimeToChange = (float)1;
	}
	public virtual void ManageTransparentValue()
	{
		// Progress is capped at 1 and scaled by the absolute alpha gap: fading from 1 to 0.2 over
		// 2 s, after 1 s the gap of 0.8 times 0.5 gives alpha 0.6.
		float fadeAmount = _theTimer/TimeToChange;
		float alpha;
		if (fadeAmount > (float)1)
		{
			fadeAmount = (float)1;
			_isDone = true;
		}
		fadeAmount *= _theDistance;
		// The direction comes from comparing the two ends, because Start always makes _theDistance
		// non-negative.
		if (StartTransparency > EndTransparency)
		{
			alpha = StartTransparency - fadeAmount;
			float alphaToSet = alpha;
			Color color = base.transform.renderer.material.color;
			float assignedAlpha;
			color.a = (assignedAlpha = alphaToSet);
			Color assignedColor;
			base.transform.renderer.material.color = (assignedColor = color);
		}
		else
		{
			alpha = StartTransparency + fadeAmount;
			float alphaToSet = alpha;
			Color currentColor = base.transform.renderer.material.color;
			float assignedAlpha;
			currentColor.a = (assignedAlpha = alphaToSet);
			Color assignedColor;
			base.transform.renderer.material.color = (assignedColor = currentColor);
		}
	}
	public virtual void Start()
	{
		if (base.transform.renderer)
		{
			if (base.transform.renderer.material.HasProperty("_Color"))
			{
				float startAlpha = StartTransparency;
				Color color = base.transform.renderer.material.color;
				float assignedAlpha;
				color.a = (assignedAlpha = startAlpha);
				Color assignedColor;
				base.transform.renderer.material.color = (assignedColor = color);
				_theDistance = StartTransparency - EndTransparency;
				if (_theDistance < 0)
				{
					_theDistance *= -1;
				}
			}
			else
			{
				UnityEngine.Object.Destroy(this);
			}
		}
		else
		{
			UnityEngine.Object.Destroy(this);
		}
	}
	public virtual void Update()
	{
		_theTimer += Time.deltaTime;
		ManageTransparentValue();
		if (_isDone)
		{
			float endAlpha = EndTransparency;
			Color color = base.transform.renderer.material.color;
			float assignedAlpha;
			color.a = (assignedAlpha = endAlpha);
			Color assignedColor;
			base.transform.renderer.material.color = (assignedColor = color);
			UnityEngine.Object.Destroy(this);
		}
	}
}
