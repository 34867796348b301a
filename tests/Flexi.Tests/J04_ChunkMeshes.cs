using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J04_ChunkMeshes : GameSceneTest
    {
        // Each chunk near the player gets its mesh from its blocks: the floor's chunks have faces and a collider that
        // rays and the player hit at the floor's top; the chunks of air above have no faces.
        [Fact]
        public void J04_ChunkMeshesFollowTheirBlocks()
        {
            StartGame();
            Host.Step(30);

            GameObject floor = GameObject.Find("chunk_1_0_1");
            GameObject air = GameObject.Find("chunk_1_1_1");
            Assert.NotNull(floor);
            Assert.True(floor.GetComponent<MeshFilter>().sharedMesh.triangles.Length > 0);
            Assert.True(air == null || air.GetComponent<MeshFilter>().sharedMesh == null || air.GetComponent<MeshFilter>().sharedMesh.triangles.Length == 0);

            RaycastHit hit;
            Assert.True(Physics.Raycast(new Vector3(17.5f, 20f, 17.5f), Vector3.down, out hit, 40f));
            Assert.NotNull(hit.collider.GetComponent<ChunkMaker>());
            Assert.Equal(2f, hit.point.y, 3);
        }
    }
}
