/*
 * On start, applies the assigned GUI skin if one is set, then opens the cInput key-binding menu.
 */
using UnityEngine;

[System.Serializable]
public class flexi_cinput_options : MonoBehaviour
{
	public GUISkin skin;

	public flexi_cinput_options()
	{
	}

	public virtual void  Start()
	{
	
		if(skin) {		
			cInput.cSkin = skin;
		}
		cInput.ShowMenu(true);
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  Main()
	{
	}
}
