/*
 * Loads all stored data through DataController in Awake and frees the mouse cursor in Start.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class hf_home_controller : MonoBehaviour
{
	public GameObject back_button_obj;

	public hf_home_controller()
	{
	}

	public virtual void Awake()
	{
		DataController.load_all_data();
	}

	public virtual void Start()
	{
		Screen.lockCursor = false;
	}

	public virtual void Main()
	{
	}
}
