/*
 * Rocks the object about its local z axis. After it has waited more than a second, it tilts up to
 * 15 degrees at 120 degrees per second and tilts back down. It then snaps to 0 and restarts the
 * wait.
 */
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
				float raisedZ = base.transform.localEulerAngles.z + Time.deltaTime*120;
				Vector3 raisedAngles = base.transform.localEulerAngles;
				float num2;
				raisedAngles.z = (num2 = raisedZ);
				Vector3 vector2;
				base.transform.localEulerAngles = (vector2 = raisedAngles);
			}
			else
			{
				_moveStart = false;
			}
		}
		else
		{
			// Unity reports euler angles in the range 0 to 360, so a tilt that drops below zero
			// reads back near 360. The under-30 check catches that and falls through to set z to
			// exactly 0.
			if (base.transform.localEulerAngles.z > 0)
			{
				if (base.transform.localEulerAngles.z < 30)
				{
					float loweredZ = base.transform.localEulerAngles.z - Time.deltaTime*120;
					Vector3 loweredAngles = base.transform.localEulerAngles;
					float num4;
					loweredAngles.z = (num4 = loweredZ);
					Vector3 vector4;
					base.transform.localEulerAngles = (vector4 = loweredAngles);
					return;
				}
			}
			_moveStart = true;
			int restZ = 0;
			Vector3 restAngles = base.transform.localEulerAngles;
			float num6;
			restAngles.z = (num6 = restZ);
			Vector3 vector6;
			base.transform.localEulerAngles = (vector6 = restAngles);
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
