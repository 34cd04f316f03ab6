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
		float num = _theTimer/TimeToChange;
		float num2;
		if (num > (float)1)
		{
			num = (float)1;
			_isDone = true;
		}
		num *= _theDistance;
		if (StartTransparency > EndTransparency)
		{
			num2 = StartTransparency - num;
			float num3 = num2;
			Color color = base.transform.renderer.material.color;
			float num4;
			color.a = (num4 = num3);
			Color color2;
			base.transform.renderer.material.color = (color2 = color);
		}
		else
		{
			num2 = StartTransparency + num;
			float num5 = num2;
			Color color3 = base.transform.renderer.material.color;
			float num6;
			color3.a = (num6 = num5);
			Color color4;
			base.transform.renderer.material.color = (color4 = color3);
		}
	}
	public virtual void Start()
	{
		if (base.transform.renderer)
		{
			if (base.transform.renderer.material.HasProperty("_Color"))
			{
				float num = StartTransparency;
				Color color = base.transform.renderer.material.color;
				float num2;
				color.a = (num2 = num);
				Color color2;
				base.transform.renderer.material.color = (color2 = color);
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
			float num = EndTransparency;
			Color color = base.transform.renderer.material.color;
			float num2;
			color.a = (num2 = num);
			Color color2;
			base.transform.renderer.material.color = (color2 = color);
			UnityEngine.Object.Destroy(this);
		}
	}
}
