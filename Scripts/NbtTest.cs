/*
 * Start builds a sample NBT tree holding a string, an int, a nested compound and an int array,
 * saves it to a relative path with the true flag, then queries each value back by path and logs
 * it.
 */
using UnityEngine;
using LibNbt;
using LibNbt.Tags;

public class NbtTest : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        NbtFile nbt_file = new NbtFile() 
        {
            RootTag = new NbtCompound( "level" )
            {
                new NbtString( "name", "alex" ),
                new NbtInt( "age", 98 ),
                new NbtCompound( "map" )
                {
                    new NbtString( "stage", "hell" )
                },
                new NbtIntArray( "blocks", new int[]{ 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 } )
            }
        };

        nbt_file.SaveFile( "app_data/alex2.nbt", true );

        NbtCompound root_nbt = nbt_file.RootTag;
        Debug.Log( "RootTag Name : " + root_nbt.Name );

        NbtTag q_tag;

        // The same NbtFile object is queried right after saving, with no reload from disk. Each
        // result is cast to the tag type it was created with, and "/level/map/stage" walks into
        // the nested compound.
        q_tag = nbt_file.Query( "/level/name" );
        Debug.Log( "tag name : " + q_tag.Name.ToString() + " , " + ( ( NbtString )q_tag ).Value );
        q_tag = nbt_file.Query( "/level/age" );
        Debug.Log( "tag age : " + q_tag.Name.ToString() + " , " + ( ( NbtInt )q_tag ).Value );
        q_tag = nbt_file.Query( "/level/map/stage" );
        Debug.Log( "tag map stage : " + q_tag.Name.ToString() + " , " + ( ( NbtString )q_tag ).Value );

        q_tag = nbt_file.Query( "/level/blocks" );
        int[] arr = ( ( NbtIntArray )q_tag ).Value;
        for ( int i = 0; i < arr.Length; i++ )
        {
            Debug.Log( "tag map stage : " + q_tag.Name.ToString() + " , " + arr[ i ] );
        }
    }


    // Update is called once per frame
    void Update ()
    {
	
    }
}
