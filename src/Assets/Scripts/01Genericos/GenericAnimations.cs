using System;
using UnityEngine;
[Serializable]
public class GenericAnimations : MonoBehaviour
{
	public AnimationStyle RotationDirection;
	public float RotationSpeed;
	public bool AbsoluteRotation;
	public Vector3 MoveRelativeTo;
	public float MoveSpeed;
	public Vector3 ScaleTo;
	public float ScaleSpeed;
	private Vector3 _startPosition;
	private Vector3 _moveTo;
	private float _passedTime;
	private bool _doScale;
	public virtual void RotateInDirection()
	{
		float num = _passedTime*RotationSpeed;
		if (num > (float)360 && RotationSpeed > 0)
		{
			num -= (float)360;
			_passedTime = num / RotationSpeed;
		}
		if (num < 0 && RotationSpeed < 0)
		{
			num += (float)360;
			_passedTime = num / RotationSpeed;
		}
		if (RotationDirection == AnimationStyle.RotateX)
		{
			float num2 = num;
			Vector3 vector = base.transform.localEulerAngles;
			float num3;
			vector.x = (num3 = num2);
			Vector3 vector2;
			base.transform.localEulerAngles = (vector2 = vector);
		}
		if (RotationDirection == AnimationStyle.RotateY)
		{
			float num4 = num;
			Vector3 vector3 = base.transform.localEulerAngles;
			float num5;
			vector3.y = (num5 = num4);
			Vector3 vector4;
			base.transform.localEulerAngles = (vector4 = vector3);
		}
		if (RotationDirection == AnimationStyle.RotateZ)
		{
			float num6 = num;
			Vector3 vector5 = base.transform.localEulerAngles;
			float num7;
			vector5.z = (num7 = num6);
			Vector3 vector6;
			base.transform.localEulerAngles = (vector6 = vector5);
		}
	}
	public virtual void MakeAbsoluteRotation()
	{
		float num = _passedTime*RotationSpeed;
		if (num > (float)360 && RotationSpeed > 0)
		{
			num -= (float)360;
			_passedTime = num / RotationSpeed;
		}
		if (num < 0 && RotationSpeed < 0)
		{
			num += (float)360;
			_passedTime = num / RotationSpeed;
		}
		if (RotationDirection == AnimationStyle.RotateX)
		{
			base.transform.localEulerAngles = new Vector3(num, (float)0, (float)0);
		}
		if (RotationDirection == AnimationStyle.RotateY)
		{
			base.transform.localEulerAngles = new Vector3((float)0, num, (float)0);
		}
		if (RotationDirection == AnimationStyle.RotateZ)
		{
			base.transform.localEulerAngles = new Vector3((float)0, (float)0, num);
		}
	}
	public virtual void MoveToDirection()
	{
		float num = Vector3.Distance(base.transform.position, _moveTo);
		base.transform.position = Vector3.MoveTowards(base.transform.position, _moveTo, MoveSpeed*Time.deltaTime*num);
	}
	public virtual void ManageScale()
	{
		if (_doScale)
		{
			float num = ScaleTo.x;
			if (base.transform.localScale.x < ScaleTo.x)
			{
				num = GetNewScaleValue(base.transform.localScale.x, 1);
				if (num > ScaleTo.x)
				{
					num = ScaleTo.x;
				}
			}
			else if (base.transform.localScale.x > ScaleTo.x)
			{
				num = GetNewScaleValue(base.transform.localScale.x, -1);
				if (num < ScaleTo.x)
				{
					num = ScaleTo.x;
				}
			}
			float num2 = ScaleTo.y;
			if (base.transform.localScale.y < ScaleTo.y)
			{
				num2 = GetNewScaleValue(base.transform.localScale.y, 1);
				if (num2 > ScaleTo.y)
				{
					num2 = ScaleTo.y;
				}
			}
			else if (base.transform.localScale.y > ScaleTo.y)
			{
				num2 = GetNewScaleValue(base.transform.localScale.y, -1);
				if (num2 < ScaleTo.y)
				{
					num2 = ScaleTo.y;
				}
			}
			float num3 = ScaleTo.z;
			if (base.transform.localScale.z < ScaleTo.z)
			{
				num3 = GetNewScaleValue(base.transform.localScale.z, 1);
				if (num3 > ScaleTo.z)
				{
					num3 = ScaleTo.z;
				}
			}
			else if (base.transform.localScale.z > ScaleTo.z)
			{
				num3 = GetNewScaleValue(base.transform.localScale.z, -1);
				if (num3 < ScaleTo.z)
				{
					num3 = ScaleTo.z;
				}
			}
			base.transform.localScale = new Vector3(num, num2, num3);
			if (base.transform.localScale == ScaleTo)
			{
				_doScale = false;
			}
		}
	}
	public virtual float GetNewScaleValue(float startValue, int multiplier)
	{
		float num = Time.deltaTime*ScaleSpeed*(float)multiplier;
		return startValue + num;
	}
	public virtual void Start()
	{
		_startPosition = base.transform.position;
		_moveTo = base.transform.position + MoveRelativeTo;
		if (ScaleTo != new Vector3((float)0, (float)0, (float)0))
		{
			_doScale = true;
		}
		else
		{
			_doScale = false;
		}
	}
	public virtual void Update()
	{
		_passedTime += Time.deltaTime;
		if (RotationSpeed != (float)0)
		{
			if (AbsoluteRotation)
			{
				MakeAbsoluteRotation();
			}
			else
			{
				RotateInDirection();
			}
		}
		MoveToDirection();
		ManageScale();
	}
}
