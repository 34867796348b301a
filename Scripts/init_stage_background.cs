/*
 * On start, the server or an offline session passes FmStatSharp.stage_background_index to
 * set_background, with index 0 forced in edit mode.
 */
using UnityEngine;

[System.Serializable]
public class init_stage_background : MonoBehaviour
{
   public string[] background_scenes;
   public LightProbes[] light_probe_objs;

   public Texture2D[] light_map_fars;
   public Texture2D[] light_map_nears;

   public GameObject sky_obj;
   public Color[] fog_colors;

   public string[] sky_materials_r;

	public init_stage_background()
	{
	}

	public virtual void  Start()
	{
        // Connected clients skip this block, so only a server or a disconnected session applies
        // the background.
        if(Network.isServer || Network.peerType == NetworkPeerType.Disconnected) {
            if(FmStatSharp.is_edit_mode) {
                FmStatSharp.stage_background_index = 0;
            }
            set_background( FmStatSharp.stage_background_index );
        }    
	}
	
   public virtual void set_background( int index )
   {
   }

	public virtual void  Main()
	{
	}
}
