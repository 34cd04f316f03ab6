using System;
using UnityEngine;

[Serializable]
public class DefensePriceShowingControl : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public GameObject TextAreaObject;
	private int _theCost;

	private GameObject[] _textObjects;

	private Vector2 _theSize;

	private Vector3 _theScale;

	public virtual void SetTheCost(int newValue)
	{
		_theCost = newValue;
	}

	public virtual void SetSize(bool isSmaller)
	{
		if (isSmaller)
		{
			TextAreaObject.transform.localScale = TextAreaObject.transform.localScale * 0.6f;
		}
		_theScale = TextAreaObject.transform.localScale;
		_theSize.x = 0.25f;
		_theSize.y = 0.25f;
	}

	public virtual void CreateTheText()
	{
		int theAmount = default(int);
		float x = _theScale.x;
		x *= 0.6f;
		if (_theCost < 10)
		{
			theAmount = 1;
		}
		else
		{
			if (_theCost < 100)
			{
				theAmount = 2;
			}
			else
			{
				if (_theCost < 1000)
				{
					theAmount = 3;
				}
			}
		}
		int[] theDigits = GetTheDigits(_theCost, theAmount);
		_textObjects = new GameObject[theAmount];
		int num = 0;
		while (num < theAmount)
		{
			if (num == 0)
			{
				_textObjects[num] = TextAreaObject;
			}
			else
			{
				_textObjects[num] = (GameObject)(Instantiate(TextAreaObject, TextAreaObject.transform.position, TextAreaObject.transform.rotation));
			}
			_textObjects[num].transform.parent = transform;
			_textObjects[num].transform.localScale = _theScale;
			num++;
		}
		float y = _theScale.y * -0.8f;
		float x2 = _theScale.x * -0.8f;
		int theIndex;
		Vector3 position;
		if (theAmount == 1)
		{
			position = transform.position;
			position.z -= 0.5f;
			position.y += y;
			position.x += x2;
			_textObjects[0].transform.position = position;
		}
		else
		{
			if (theAmount == 2)
			{
				position = transform.position;
				position.z -= 0.5f;
				position.x -= x / 2;
				position.y += y;
				position.x += x2;
				_textObjects[0].transform.position = position;

				position = transform.position;
				position.z -= 0.5f;
				position.x += x / 2;
				position.y += y;
				position.x += x2;
				_textObjects[1].transform.position = position;
			}
			else
			{
				if (theAmount == 3)
				{
					position = transform.position;
					position.z -= 0.5f;
					position.x -= x;
					position.y += y;
					position.x += x2;
					_textObjects[0].transform.position = position;

					position = transform.position;
					position.z -= 0.5f;
					position.y += y;
					position.x += x2;
					_textObjects[1].transform.position = position;

					position = transform.position;
					position.z -= 0.5f;
					position.x += x;
					position.y += y;
					position.x += x2;
					_textObjects[2].transform.position = position;
				}
			}
		}
		num = 0;
		while (num < theAmount)
		{
			theIndex = theDigits[num];
			SetMaterialValuesToObject(_textObjects[num], theIndex);
			num++;
		}
	}

	public virtual void CheckSize()
	{
		TextAreaObject = (GameObject)(Instantiate(TextAreaObject, TextAreaObject.transform.position, TextAreaObject.transform.rotation));
		if (Screen.width == 1024 || Screen.width == 2048)
		{
			SetSize(true);
		}
		else
		{
			SetSize(false);
		}
	}

	public virtual int[] GetTheDigits(int theNumber, int theAmount)
	{
		int[] result = new int[theAmount];
		string s = theNumber.ToString();
		char[] array = s.ToCharArray();
		for (int i = 0; i < theAmount; i++)
		{
			result[i] = int.Parse(array[i].ToString());
		}
		return result;
	}

	public virtual void SetMaterialValuesToObject(GameObject theObject, int theIndex)
	{
		int num = theIndex % 4;
		int num2 = theIndex / 4;
		Vector2 value = new Vector2((float)(num) * _theSize.x, 1f - _theSize.y - (float)(num2) * _theSize.y);
		theObject.renderer.material.SetTextureOffset("_MainTex", value);
		theObject.renderer.material.SetTextureScale("_MainTex", _theSize);
	}

	public virtual void Start()
	{
		CheckSize();
		CreateTheText();
	}
}
