/*
 * Plays child particle effects picked by a code: Start finds children whose names contain Rock,
 * Wood or Smoke, and activateParticle plays a mix of them.
 */
using System;
using UnityEngine;
[Serializable]
public class defenseParticles : MonoBehaviour
{
	private GameObject rockParticles;
	private GameObject woodParticles;
	private GameObject smokeParticles;
	public virtual void activateParticle(int index)
	{
		// Codes 1 to 3 play one effect, 4 to 6 play a pair and 7 plays all three; for example, 5
		// plays rock and smoke. Any other code plays nothing.
		switch (index)
		{
		case 1:
		case 4:
		case 5:
		case 7:
			rockParticles.particleSystem.Play();
			break;
		}
		switch (index)
		{
		case 2:
		case 4:
		case 6:
		case 7:
			woodParticles.particleSystem.Play();
			break;
		}
		switch (index)
		{
		case 3:
		case 5:
		case 6:
		case 7:
			smokeParticles.particleSystem.Play();
			break;
		}
	}
	public virtual void Start()
	{
		foreach (Transform transform in base.transform)
		{
			// When several children match a word, the last one found wins; a name with more than
			// one word goes to the first word checked.
			if (transform.name.Contains("Rock"))
			{
				rockParticles = transform.gameObject;
			}
			else
			{
				if (transform.name.Contains("Wood"))
				{
					woodParticles = transform.gameObject;
				}
				else
				{
					if (transform.name.Contains("Smoke"))
					{
						smokeParticles = transform.gameObject;
					}
				}
			}
		}
	}
	public virtual void Update()
	{
	}
}
