using UnityEngine;

public class ForceTransparenceToOther : MonoBehaviour
{
	public bool TurnOffInstead; //False means that it will use the transparency function instead
	public GameObject ToDissapear;
	private float _theTimer;
	private bool _isDone;
	
	public virtual void MakeTransparent ()
	{
		float thePercentage = _theTimer * 2f;
		float theAlpha = 0f;
		
		//Check if we need to "conserve" Theobject
		if (thePercentage > 1f)
		{
			thePercentage = 1f;
			_isDone = true;
		}
		theAlpha = 1f - thePercentage;
		
		//Make all color transparent
		Color theColor = ToDissapear.renderer.material.color;
		theColor.a = theAlpha;
		ToDissapear.renderer.material.color = theColor;
	}
	
	public virtual void Start ()
	{
		if (!TurnOffInstead)
		{
			if (ToDissapear.renderer)
			{
				if (!(ToDissapear.renderer.material.HasProperty("_Color")))
					Destroy(this);
			}
			else
				Destroy(this);
		}
	}
	
	public virtual void Update ()
	{
		_theTimer += Time.deltaTime;
		
		if (!TurnOffInstead)
			MakeTransparent();
		else
		{
			if (ToDissapear.activeInHierarchy)
				ToDissapear.SetActive(false);
			_isDone = true;
		}
		
		if (_isDone)
			Destroy(this);
	}
}
