using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J08_PlayerMovement : GameSceneTest
    {
        // In the key scene (flexi_cinput) the player rebinds "Jump" to J in cInput's key menu. After a restart the
        // bound keys ("Forward" = W by default, "Jump" = J) walk the player forward and jump off the floor; F switches
        // flying on.
        [Fact]
        public void J08_WalkJumpAndFlyByKeys()
        {
            Example.Program.Main(new[] { "flexi_cinput", "--frames", "5", "--click", "gui:Jump", "--press", "J", "--frames", "2" });
            Host.Reset();
            Host.DataRoot = root;
            StartGame();
            Host.Step(200);
            Transform player = vp_FPSPlayer.SP.transform;
            Vector3 start = player.position;

            Host.PressKey(KeyCode.W);
            Host.Step(30);
            Host.ReleaseKey(KeyCode.W);
            Host.Step(10);
            Assert.True(player.position.z - start.z > 1f, "walked forward");
            Assert.Equal(start.x, player.position.x, 1);

            float ground = player.position.y;
            float top = ground;
            Tap(KeyCode.J);
            for (int i = 0; i < 40; i++)
            {
                Host.Step(1);
                top = Mathf.Max(top, player.position.y);
            }
            Assert.True(top - ground > 0.5f, "jumped");
            Host.Step(60);
            Assert.Equal(ground, player.position.y, 1);

            Tap(KeyCode.F);
            Assert.True(vp_FPSPlayer.SP.Controller.is_fly);
        }
    }
}
