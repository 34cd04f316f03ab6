/*
 * Animates its own transform each frame: an optional spin about one local axis, an eased move
 * toward a fixed offset from the start position, and an optional stepwise scale toward a target
 * size. Start must run first, because it fixes the move target and decides whether scaling
 * happens. Update then advances a shared elapsed-time counter, which both rotation methods read
 * and rewind to keep the angle within one turn, before it moves and scales.
 */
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
		// The angle wraps after a full turn and _passedTime is rewound to match, so the spin
		// continues smoothly. At 90 degrees per second, 4.1 s gives 369 degrees, which becomes 9
		// with _passedTime set to 0.1. With a negative speed the angle is lifted back into 0..360
		// and _passedTime turns negative: -90 and 0.1 s give 351 degrees and -3.9 s.
		float angle = _passedTime*RotationSpeed;
		if (angle > (float)360 && RotationSpeed > 0)
		{
			angle -= (float)360;
			_passedTime = angle / RotationSpeed;
		}
		if (angle < 0 && RotationSpeed < 0)
		{
			angle += (float)360;
			_passedTime = angle / RotationSpeed;
		}
		if (RotationDirection == AnimationStyle.RotateX)
		{
			float angleToSet = angle;
			// Only the chosen component is replaced and the other two keep their current values,
			// unlike MakeAbsoluteRotation, which zeroes them.
			Vector3 eulerAngles = base.transform.localEulerAngles;
			float assignedAngle;
			eulerAngles.x = (assignedAngle = angleToSet);
			Vector3 assignedEulerAngles;
			base.transform.localEulerAngles = (assignedEulerAngles = eulerAngles);
		}
		if (RotationDirection == AnimationStyle.RotateY)
		{
			float angleToSet = angle;
			Vector3 eulerAngles = base.transform.localEulerAngles;
			float assignedAngle;
			eulerAngles.y = (assignedAngle = angleToSet);
			Vector3 assignedEulerAngles;
			base.transform.localEulerAngles = (assignedEulerAngles = eulerAngles);
		}
		if (RotationDirection == AnimationStyle.RotateZ)
		{
			float angleToSet = angle;
			Vector3 eulerAngles = base.transform.localEulerAngles;
			float assignedAngle;
			eulerAngles.z = (assignedAngle = angleToSet);
			Vector3 assignedEulerAngles;
			base.transform.localEulerAngles = (assignedEulerAngles = eulerAngles);
		}
	}
	public virtual void MakeAbsoluteRotation()
	{
		float angle = _passedTime*RotationSpeed;
		if (angle > (float)360 && RotationSpeed > 0)
		{
			angle -= (float)360;
			_passedTime = angle / RotationSpeed;
		}
		if (angle < 0 && RotationSpeed < 0)
		{
			angle += (float)360;
			_passedTime = angle / RotationSpeed;
		}
		if (RotationDirection == AnimationStyle.RotateX)
		{
			base.transform.localEulerAngles = new Vector3(angle, (float)0, (float)0);
		}
		if (RotationDirection == AnimationStyle.RotateY)
		{
			base.transform.localEulerAngles = new Vector3((float)0, angle, (float)0);
		}
		if (RotationDirection == AnimationStyle.RotateZ)
		{
			base.transform.localEulerAngles = new Vector3((float)0, (float)0, angle);
		}
	}
	public virtual void MoveToDirection()
	{
		// The step grows with the remaining distance, so motion slows as it nears the target: with
		// MoveSpeed 2 at 50 fps, each frame covers 4% of what is left.
		float distance = Vector3.Distance(base.transform.position, _moveTo);
		base.transform.position = Vector3.MoveTowards(base.transform.position, _moveTo, MoveSpeed*Time.deltaTime*distance);
	}
	public virtual void ManageScale()
	{
		if (_doScale)
		{
			// Each axis defaults to the target value, so an axis already equal to it stays put;
			// otherwise it steps toward the target and is clamped so it never overshoots.
			float scaleX = ScaleTo.x;
			if (base.transform.localScale.x < ScaleTo.x)
			{
				scaleX = GetNewScaleValue(base.transform.localScale.x, 1);
				if (scaleX > ScaleTo.x)
				{
					scaleX = ScaleTo.x;
				}
			}
			else if (base.transform.localScale.x > ScaleTo.x)
			{
				scaleX = GetNewScaleValue(base.transform.localScale.x, -1);
				if (scaleX < ScaleTo.x)
				{
					scaleX = ScaleTo.x;
				}
			}
			float scaleY = ScaleTo.y;
			if (base.transform.localScale.y < ScaleTo.y)
			{
				scaleY = GetNewScaleValue(base.transform.localScale.y, 1);
				if (scaleY > ScaleTo.y)
				{
					scaleY = ScaleTo.y;
				}
			}
			else if (base.transform.localScale.y > ScaleTo.y)
			{
				scaleY = GetNewScaleValue(base.transform.localScale.y, -1);
				if (scaleY < ScaleTo.y)
				{
					scaleY = ScaleTo.y;
				}
			}
			float scaleZ = ScaleTo.z;
			if (base.transform.localScale.z < ScaleTo.z)
			{
				scaleZ = GetNewScaleValue(base.transform.localScale.z, 1);
				if (scaleZ > ScaleTo.z)
				{
					scaleZ = ScaleTo.z;
				}
			}
			else if (base.transform.localScale.z > ScaleTo.z)
			{
				scaleZ = GetNewScaleValue(base.transform.localScale.z, -1);
				if (scaleZ < ScaleTo.z)
				{
					scaleZ = ScaleTo.z;
				}
			}
			base.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
			if (base.transform.localScale == ScaleTo)
			{
				_doScale = false;
			}
		}
	}
	public virtual float GetNewScaleValue(float startValue, int multiplier)
	{
		// Here multiplier is +1 or -1: going from 1 toward 2 at ScaleSpeed 0.5 with a 0.02 s
		// frame, the value becomes 1.01.
		float scaleStep = Time.deltaTime*ScaleSpeed*(float)multiplier;
		return startValue + scaleStep;
	}
	public virtual void Start()
	{
		_startPosition = base.transform.position;
		// The target is fixed once from the starting position, so if other code moves the object
		// later, it still eases back toward this point.
		_moveTo = base.transform.position + MoveRelativeTo;
		// A zero ScaleTo means no scaling, so this component can't be used to shrink an object to
		// zero.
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
