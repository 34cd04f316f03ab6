using UnityEngine;

public class SwitchEmissionColors : MonoBehaviour
{
	public Color StartColor;
	public Color EndColor;
	public float TransitionTime;
	private float _theTimer;
	private bool _isDone;
	
	//Meat and Potatoes
	public virtual void ManageChangeColor ()
	{
		float thePercentage = _theTimer / TransitionTime;
		Color aColorToUse;
		
		//Check if we need to abruptly change
		if (thePercentage > 1f)
		{
			thePercentage = 1f;
			_isDone = true;
		}
		
		//Return the lerp value for the color
		aColorToUse = Color.Lerp(StartColor, EndColor, thePercentage);
		
		//Change the color
		transform.renderer.material.SetColor("_Emission", aColorToUse);
	}
	
	public virtual void Start ()
	{
		//Check if the object has a renderer with an emission component, if so, change its color
		if (transform.renderer)
		{
			if (transform.renderer.material.HasProperty("_Emission"))
				transform.renderer.material.SetColor("_Emission", StartColor);
			else
				Destroy(this);
		}
		else
			Destroy(this);
	}
	
	public virtual void Update ()
	{
		_theTimer += Time.deltaTime;
		ManageChangeColor();
		
		if (_isDone)
			Destroy(this);
	}
}
