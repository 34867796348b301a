/*
 * Spawns one oil drum through FlexiObjectSpawn.SP at this object's position after 8 seconds, on
 * the server or offline, and spawns no other until child_destroyed is called.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class flexi_oil_drum_spawn : MonoBehaviour
{
	private float gene_time;

	private float gene_interval;

	private bool is_gene;

	public flexi_oil_drum_spawn()
	{
		gene_interval = 8f;
	}

	public virtual void Start()
	{
		gene_time = 0;
		is_gene = false;
	}

	public virtual void Update()
	{
		if (Network.isClient)
		{
			return;
		}
		gene_time += Time.deltaTime;
		if (!(gene_time < gene_interval))
		{
			if (!is_gene)
			{
				FlexiObjectSpawn.SP.generate_oil_drum(base.transform.position, base.gameObject);
				// The timer keeps counting while a drum exists, so the reset in child_destroyed
				// makes the next drum wait a full interval.
				gene_time = 0;
				is_gene = true;
			}
		}
	}

	public virtual void child_destroyed()
	{
		is_gene = false;
		gene_time = 0;
	}

	public virtual void Main()
	{
	}
}
