using System;
using UnityEngine;
[Serializable]
public class LoadingEggControl : MonoBehaviour
{
	private bool _moveStart;
	private float _waitTimer;
	public virtual void MoveTheEgg()
	{
		if (_moveStart)
		{
			if (base.transform.localEulerAngles.z < 15)
			{
				float num = base.transform.localEulerAngles.z + Time.deltaTime*120;
				Vector3 vector = base.transform.localEulerAngles;
				float num2;
				vector.z = (num2 = num);
				Vector3 vector2;
				base.transform.localEulerAngles = (vector2 = vector);
			}
			else
			{
				_moveStart = false;
			}
		}
		else
		{
			if (base.transform.localEulerAngles.z > 0)
			{
				if (base.transform.localEulerAngles.z < 30)
				{
					float num3 = base.transform.localEulerAngles.z - Time.deltaTime*120;
					Vector3 vector3 = base.transform.localEulerAngles;
					float num4;
					vector3.z = (num4 = num3);
					Vector3 vector4;
					base.transform.localEulerAngles = (vector4 = vector3);
					return;
				}
			}
			_moveStart = true;
			int num5 = 0;
			Vector3 vector5 = base.transform.localEulerAngles;
			float num6;
			vector5.z = (num6 = num5);
			Vector3 vector6;
			base.transform.localEulerAngles = (vector6 = vector5);
			_waitTimer = 0;
		}
	}
	public virtual void Update()
	{
		_waitTimer += Time.deltaTime;
		if (_waitTimer > (float)1)
		{
			MoveTheEgg();
		}
	}
}
