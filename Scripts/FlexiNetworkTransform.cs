/*
 * Replicates a transform from server to clients: the server sends position and rotation through an
 * RPC, and clients ease toward the latest values each physics step. Local games skip both.
 */
using UnityEngine;
using UnityEngine.Networking;


public class FlexiNetworkTransform : NetworkBehaviour
{
    [Header("Options")]
    public float smoothSpeed = 10f;

    [SyncVar]
    private Vector3 mostRecentPos;
    private Vector3 prevPos;

    [SyncVar]
    private Quaternion mostRecentRot;
    private Quaternion prevRot;
    private int fixedStepCount;


    void FixedUpdate()
    {
        if (FlexiNetworkManager.is_local_game()) return;

        if (FlexiNetworkManager.is_server())
        {
            // The host sends only on every third physics step, and only when position or rotation
            // changed.
            if (++fixedStepCount % 3 != 0)
            {
                return;
            }


            // prevPos and prevRot hold what was last sent, so an unmoved object sends nothing.
            if (prevPos != transform.position || prevRot != transform.rotation)
            {
                RpcSendDataToClient(transform.position, transform.rotation);


                prevPos = transform.position;
                prevRot = transform.rotation;
            }
        }
        else
        {
            // In FixedUpdate Time.deltaTime is the fixed step, so with smoothSpeed 10 and a 0.02 s
            // step each call closes 20% of the remaining gap.
            transform.position = Vector3.Lerp(transform.position, mostRecentPos, smoothSpeed * Time.deltaTime);
            transform.rotation = Quaternion.Lerp(transform.rotation, mostRecentRot, smoothSpeed * Time.deltaTime);
        }
    }


    [ClientRpc(channel = 3)]
    void RpcSendDataToClient(Vector3 pos, Quaternion rot)
    {
        if (HandOff(nameof(RpcSendDataToClient), pos, rot)) return;
        mostRecentPos = pos;
        mostRecentRot = rot;
    }
}
