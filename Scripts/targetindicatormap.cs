/*
 * Keeps a map indicator at a fixed offset above its target every late update, deactivating itself
 * when no target remains.
 */
using UnityEngine;

[AddComponentMenu("Targeting/TargetIndicatorMap")]
public class TargetIndicatorMap : TargetIndicator
{
    //
    // Fields (Inspector)
    //
    public Vector3 Offset = new Vector3(0, 10, 0);


    private void LateUpdate()
    {
        if ( Target )
            transform.position = Target.position + Offset;
        else
            gameObject.SetActive( false );
    }
}
