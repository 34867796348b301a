using UnityEngine;

[AddComponentMenu("Targeting/TargetMeshPainter")]
[RequireComponent(typeof(MeshRenderer))]
public class TargetMeshPainter : MonoBehaviour
{
    private MeshRenderer mesh;

    public string ColorPropertyName = "_MainColor";
    

    //
    // Methods
    //

    // Called upon a message from target, to color the mesh to indicate factions
    public void SetMeshColor(Color color)
    {
        // The renderer is cached on the first SetMeshColor from Target.Redraw. Each renderer gets
        // its own material copy, so other users of the shared material are not recoloured.
        if ( mesh == null )
            mesh = GetComponent<MeshRenderer>();

        mesh.material.SetColor( ColorPropertyName, color );
        mesh.material.color = color;
    }
}
