/*
 * Keeps a destructible box that disappears after a timeout or when its hit points run out. Only
 * the server or an offline game removes it, using Network.Destroy when networked so the removal
 * reaches every peer.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class hf_item_box : MonoBehaviour
{
	private float destroy_time;

	private float hp;

	public hf_item_box()
	{
		destroy_time = 10f;
		hp = 20f;
	}

	public virtual void Start()
	{
		hp = 20f;
		// Start overrides the constructor values, so the box lasts 30 seconds from its first
		// frame.
		destroy_time = 30f;
	}

	public virtual void Update()
	{
		destroy_time -= Time.deltaTime;
		if (!Network.isClient)
		{
			if (!(destroy_time > 0))
			{
				destroy_item();
			}
		}
	}

	public virtual void destroy_item()
	{
		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			Network.Destroy(base.gameObject);
		}
	}

	public virtual void Damage(float[] @params)
	{
		if (!Network.isClient)
		{
			// params[0] is the damage amount; at 20 hp, two hits of 10 bring hp to 0, which counts
			// as destroyed.
			hp -= @params[0];
			if (!(hp > 0))
			{
				put_item();
				destroy_item();
			}
		}
	}

	public virtual void put_item()
	{
		GameObject item = null;
		if (!(UnityEngine.Random.Range(0, 1f) > 0.5f))
		{
		}
		if (Network.isServer)
		{
		}
	}

	public virtual void Main()
	{
	}
}
