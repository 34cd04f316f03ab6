/*
 * Shows an integer cost as one to three digit quads, each drawing one cell of a digit texture
 * sheet. Start runs CheckSize, which clones the template TextAreaObject and picks its scale from
 * the screen width. It then runs CreateTheText, which splits the cost into digits, uses the clone
 * for the first digit and clones again for the rest, lays them in a row and sets each material's
 * texture window. SetTheCost has to run before Start for its value to appear.
 */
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

	/// <summary>
	/// Size of one cell in texture UV space, a quarter of the sheet each way, so the sheet is read
	/// as a 4x4 grid.
	/// </summary>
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
		// The stored scale is copied onto every digit object and sets their spacing and offset in
		// CreateTheText.
		_theScale = TextAreaObject.transform.localScale;
		_theSize.x = 0.25f;
		_theSize.y = 0.25f;
	}

	public virtual void CreateTheText()
	{
		int theAmount = default(int);
		float digitSpacing = _theScale.x;
		digitSpacing *= 0.6f;
		// Costs of 1000 or more match no branch and leave the count at zero, so no digits are
		// built.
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
		int digitIndex = 0;
		while (digitIndex < theAmount)
		{
			if (digitIndex == 0)
			{
				_textObjects[digitIndex] = TextAreaObject;
			}
			else
			{
				_textObjects[digitIndex] = (GameObject)(Instantiate(TextAreaObject, TextAreaObject.transform.position, TextAreaObject.transform.rotation));
			}
			_textObjects[digitIndex].transform.parent = transform;
			_textObjects[digitIndex].transform.localScale = _theScale;
			digitIndex++;
		}
		float offsetY = _theScale.y * -0.8f;
		float offsetX = _theScale.x * -0.8f;
		int theIndex;
		Vector3 position;
		if (theAmount == 1)
		{
			position = transform.position;
			position.z -= 0.5f;
			position.y += offsetY;
			position.x += offsetX;
			_textObjects[0].transform.position = position;
		}
		else
		{
			if (theAmount == 2)
			{
				position = transform.position;
				position.z -= 0.5f;
				// Two digits sit half a spacing either side of centre; with scale x 1, spacing is
				// 0.6, so the digits land at -0.3 and +0.3 before the shared -0.8 shift.
				position.x -= digitSpacing / 2;
				position.y += offsetY;
				position.x += offsetX;
				_textObjects[0].transform.position = position;

				position = transform.position;
				position.z -= 0.5f;
				position.x += digitSpacing / 2;
				position.y += offsetY;
				position.x += offsetX;
				_textObjects[1].transform.position = position;
			}
			else
			{
				if (theAmount == 3)
				{
					position = transform.position;
					position.z -= 0.5f;
					position.x -= digitSpacing;
					position.y += offsetY;
					position.x += offsetX;
					_textObjects[0].transform.position = position;

					position = transform.position;
					position.z -= 0.5f;
					position.y += offsetY;
					position.x += offsetX;
					_textObjects[1].transform.position = position;

					position = transform.position;
					position.z -= 0.5f;
					position.x += digitSpacing;
					position.y += offsetY;
					position.x += offsetX;
					_textObjects[2].transform.position = position;
				}
			}
		}
		digitIndex = 0;
		while (digitIndex < theAmount)
		{
			theIndex = theDigits[digitIndex];
			SetMaterialValuesToObject(_textObjects[digitIndex], theIndex);
			digitIndex++;
		}
	}

	public virtual void CheckSize()
	{
		// Later scaling and material changes act on this clone, not on the object assigned in the
		// inspector.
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
		string numberText = theNumber.ToString();
		char[] digitChars = numberText.ToCharArray();
		for (int i = 0; i < theAmount; i++)
		{
			// Digits are read left to right, so index 0 is the most significant; 42 with a count
			// of 2 gives {4, 2}.
			result[i] = int.Parse(digitChars[i].ToString());
		}
		return result;
	}

	public virtual void SetMaterialValuesToObject(GameObject theObject, int theIndex)
	{
		// Digits map row by row into the grid from the top; digit 6 is column 2, row 1, giving
		// offset (0.5, 0.5).
		int column = theIndex % 4;
		int row = theIndex / 4;
		Vector2 value = new Vector2((float)(column) * _theSize.x, 1f - _theSize.y - (float)(row) * _theSize.y);
		theObject.renderer.material.SetTextureOffset("_MainTex", value);
		theObject.renderer.material.SetTextureScale("_MainTex", _theSize);
	}

	public virtual void Start()
	{
		CheckSize();
		CreateTheText();
	}
}
