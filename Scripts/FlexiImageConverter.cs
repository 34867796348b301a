/*
 * Builds a 1024x1024 point-filtered texture by copying each pixel of terrain_rep.png into a
 * rearranged layout. The file path goes through FlexiDataManager.get_file_name, and a missing file
 * logs a message and returns null. Start and Update are empty.
 */
using UnityEngine;
using System.IO;

public class FlexiImageConverter : MonoBehaviour {


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static Texture2D ConvertTerrainTexture()
	{
		Texture2D texture = new Texture2D(1024, 1024, TextureFormat.ARGB32, false, false);
		texture.filterMode = FilterMode.Point;
		Texture2D keyTex = new Texture2D(0, 0);

		string path = FlexiDataManager.get_file_name("../Assets/Resources/terrain_rep.png");
		if( !File.Exists( path ) ) {
			Debug.Log("No input file.");
			return null;
		}


		keyTex.LoadImage(flexi_file_util.LoadBytes(path));

		
		int x = 0;
		int z = 0;
		
		int grid_x;
		int grid_z;
		
		int conv_x;
		int conv_z;
		
		for( int j=0; j < keyTex.height; j++ ) {
			for( int i=0; i < keyTex.width; i++ ) {
				
				x = i;
				z = j;
				
				Color pix = keyTex.GetPixel (x, z);
				
				// Source pixels are grouped into 16x16 cells. For example, pixel (20,5) is in cell
				// (1,0), which gives conv_x 1 and conv_z 3, so it is written at z 53 and at x 260
				// through 500 in steps of 16.
				grid_x = (int)Mathf.Floor (x/16);
				grid_z = (int)Mathf.Floor (z/16);
				
				conv_x = grid_x % 4;
				conv_z = 3 - (int)Mathf.Floor (grid_x/4) + grid_z * 3;
				
				
				if(x%16 == 0 && z%16 == 0){
					Debug.Log ("x, z : " + x.ToString() + "," + z.ToString() + " grid_x,grid_z" + grid_x.ToString() + "," + grid_z.ToString() + " conv_x,conv_z" + conv_x.ToString() + "," +  conv_z.ToString());
				}
				
				for(int k = 0;k < 16;k++)
				{
					texture.SetPixel(x + (conv_x * 240) + (16 * k) - (64 * (3 - conv_z)) - (192 * grid_z),
					                 z + (conv_z * 16),  pix);
				}
			}
		}
		
		texture.Apply();
		
		return texture;
	}

}
