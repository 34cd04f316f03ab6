/*
 * Plays one listed clip at this object's position, skipping out-of-range indexes and empty slots.
 */
using System;
using UnityEngine;
[Serializable]
public class SoundControl : MonoBehaviour
{
	public AudioClip[] SoundList;
	public virtual void PlaySound(int index)
	{
		if (index < SoundList.Length && index >= 0)
		{
			if (SoundList[index])
			{
				AudioSource.PlayClipAtPoint(SoundList[index], base.transform.position);
			}
		}
	}
}
