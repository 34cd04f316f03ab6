/*
 * Component whose Start, Update and Main methods all have empty bodies.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class StartSaveLoader : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
