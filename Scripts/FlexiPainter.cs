/*
 * Static helpers that paint a whole Texture2D one colour or write a texture to disk as PNG,
 * replacing any file of the same name. store places files under the "_map_gene" directory,
 * resolved through FlexiDataManager, while store_with_path takes a complete path.
 */
using UnityEngine;
using System.IO;

// テスト用
public class FlexiPainter : MonoBehaviour {

    /// <summary>
    /// Sets each pixel, then calls Apply once, so the changes are uploaded together.
    /// </summary>
    public static void fill (Texture2D texture, Color p_color) {
        for (int x = 0; x < texture.width; x++) {
            for (int y = 0; y < texture.height; y++) {
                texture.SetPixel (x, y, p_color);
            }
        }
        texture.Apply ();
    }

    public static void store (Texture2D texture, string name) {
        string dir = "_map_gene";
        // The directory is created before the file is opened inside it.
        FlexiDataManager.create_dir (dir);

        byte[] bytes = texture.EncodeToPNG ();
        FileStream file = File.Open (FlexiDataManager.get_file_name (dir + "/" + name + ".png"), FileMode.Create);
        BinaryWriter binary = new BinaryWriter (file);
        binary.Write (bytes);
        file.Close ();
    }
    
    public static void store_with_path (Texture2D texture, string p_path) {
        byte[] bytes = texture.EncodeToPNG ();
        FileStream file = File.Open (p_path, FileMode.Create);
        BinaryWriter binary = new BinaryWriter (file);
        binary.Write (bytes);
        file.Close ();
    }
}
