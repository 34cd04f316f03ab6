using System;

using Boo.Lang;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class HoleControl : MonoBehaviour
{
	public bool IsInWater;

	public string HoleName;

	public GameObject HoleMesh;

	public GameObject Particles;

	public AudioClip SpawnSoundEffect;

	public AudioClip CloseSoundEffect;

	public GameObject ClosedStateHole;

	public GameObject MiddleStateHole;

	public GameObject OpenStateHole;

	private bool _didSpawnSound;

	private bool _didCloseSound;

	private float _duration;

	private string _orientation;

	private int _position;

	private bool _added;

	private float _holeTimer;

	private Vector3 _moveTo;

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
		transform.position = _moveTo;
		float num = (float)3;
		if (_orientation == "N")
		{
			float num2 = (transform.position.y + num);
			Vector3 position = transform.position;
			position.y = num2;
			transform.position = position;
		}
		else if (_orientation == "NE")
		{
			float num3 = (transform.position.x + num * 0.7f);
			Vector3 position2 = transform.position;
			position2.x = num3;
			transform.position = position2;
			float num4 = (transform.position.y + num * 0.7f);
			Vector3 position3 = transform.position;
			position3.y = num4;
			transform.position = position3;
		}
		else if (_orientation == "E")
		{
			float num5 = (transform.position.x + num);
			Vector3 position4 = transform.position;
			position4.x = num5;
			transform.position = position4;
		}
		else if (_orientation == "SE")
		{
			float num6 = (transform.position.x + num * 0.7f);
			Vector3 position5 = transform.position;
			position5.x = num6;
			transform.position = position5;
			float num7 = (transform.position.y - num * 0.7f);
			Vector3 position6 = transform.position;
			position6.y = num7;
			transform.position = position6;
		}
		else if (_orientation == "S")
		{
			float num8 = (transform.position.y - num);
			Vector3 position7 = transform.position;
			position7.y = num8;
			transform.position = position7;
		}
		else if (_orientation == "SW")
		{
			float num9 = (transform.position.x - num * 0.7f);
			Vector3 position8 = transform.position;
			position8.x = num9;
			transform.position = position8;
			float num10 = (transform.position.y - num * 0.7f);
			Vector3 position9 = transform.position;
			position9.y = num10;
			transform.position = position9;
		}
		else if (_orientation == "W")
		{
			float num11 = (transform.position.x - num);
			Vector3 position10 = transform.position;
			position10.x = num11;
			transform.position = position10;
		}
		else if (_orientation == "NW")
		{
			float num12 = (transform.position.x - num * 0.7f);
			Vector3 position11 = transform.position;
			position11.x = num12;
			transform.position = position11;
			float num13 = (transform.position.y + num * 0.7f);
			Vector3 position12 = transform.position;
			position12.y = num13;
			transform.position = position12;
		}
		int num14 = -1;
		Vector3 position13 = transform.position;
		position13.z = num14;
		transform.position = position13;
	}

	public virtual void SpawnAnimation()
	{
		float num = transform.position.z;
		if (num != _moveTo.z)
		{
			num = _moveTo.z;
			AddToList();
			float num2 = num;
			Vector3 position = transform.position;
			position.z = num2;
			transform.position = position;
		}
	}

	public virtual void HideAnimation()
	{
		float num = transform.position.z;
		if (!(num >= 0.2f))
		{
			num += Time.deltaTime;
			if (!(num <= 0.2f))
			{
				num = 0.2f;
				DropFromList();
				Destroy(gameObject);
			}
			float num2 = num;
			Vector3 position = transform.position;
			position.z = num2;
			transform.position = position;
		}
	}

	public virtual void AddToList()
	{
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
		if (!(_appearAnimationCounter >= 2))
		{
			Vector2 zero = default(Vector2);
			if (!(_appearAnimationCounter >= 0.5f))
			{
				zero = new Vector2((float)0, 0.5f);
			}
			else if (!(_appearAnimationCounter >= 1))
			{
				zero = new Vector2(0.5f, 0.5f);
			}
			else if (!(_appearAnimationCounter >= 1.5f))
			{
				zero = new Vector2((float)0, (float)0);
			}
			else if (!(_appearAnimationCounter >= 2))
			{
				zero = new Vector2(0.5f, (float)0);
			}
			HoleMesh.renderer.material.SetTextureOffset("_MainTex", zero);
		}
		if (!_added)
		{
			_added = true;
			AddToList();
		}
	}

	public virtual void FadeAnimation()
	{
		if (!(_hideAnimationCounter >= 2))
		{
			Vector2 zero = default(Vector2);
			if (!(_hideAnimationCounter >= 0.5f))
			{
				zero = new Vector2(0.5f, (float)0);
			}
			else if (!(_hideAnimationCounter >= 1))
			{
				zero = new Vector2((float)0, (float)0);
			}
			else if (!(_hideAnimationCounter >= 1.5f))
			{
				zero = new Vector2(0.5f, 0.5f);
			}
			else if (!(_hideAnimationCounter >= 2))
			{
				zero = new Vector2((float)0, 0.5f);
			}
			HoleMesh.renderer.material.SetTextureOffset("_MainTex", zero);
		}
		else
		{
			DropFromList();
			Destroy(gameObject);
		}
	}

	public virtual void HideAllSeparateStates()
	{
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
		MoveToRightPosition();
		if (HoleMesh != (null))
		{
			HoleMesh.renderer.material.SetTextureScale("_MainTex", new Vector2(0.5f, 0.5f));
		}
		HideAllSeparateStates();
	}

	public virtual void Update()
	{
		if ((GUIControl.currentState != 1))
		{
			return;
		}
		if (!_didSpawnSound)
		{
			AudioSource.PlayClipAtPoint(SpawnSoundEffect, transform.position);
			_didSpawnSound = true;
		}
		_holeTimer += Time.deltaTime;
		if (!IsInWater)
		{
			if (((_holeTimer < _duration) || (_duration == 0)))
			{
				_appearAnimationCounter += Time.deltaTime;
				AppearAnimation();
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
				FadeAnimation();
			}
		}
		else
		{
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
