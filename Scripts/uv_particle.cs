/*
 * At Start, looks up this object's ParticleSystem by its type name and stores it in comp.
 */
using UnityEngine;

[System.Serializable]
public class uv_particle : MonoBehaviour
{
	public ParticleSystem comp;

	public uv_particle()
	{
	}

	public virtual void  Start()
	{
		comp = (ParticleSystem)GetComponent("ParticleSystem");
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  Main()
	{
	}
}
