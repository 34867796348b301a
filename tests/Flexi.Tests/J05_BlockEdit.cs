using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J05_BlockEdit : GameSceneTest
    {
        // Looking down with the block slot in hand, fire places the held block on the floor (one fewer in the slot)
        // and its chunk is rebuilt; the shotgun's shots then break it again.
        [Fact]
        public void J05_BreakAndPlaceBlock()
        {
            StartGame();
            Host.Step(200);
            Tap(KeyCode.Alpha1);
            Assert.Equal(5, UserPlayer.current_set_block);
            int held = (short)UserPlayer.local_player.weapon_slots_num[0];
            int faces = Faces("chunk_1_0_1");

            ClickDown(new Vector3(24.5f, 2.1f, 24.5f));

            Assert.Equal(5, MyWorld.getBlock(25, 3, 25));
            Assert.Equal(held - 1, (short)UserPlayer.local_player.weapon_slots_num[0]);
            Assert.NotEqual(faces, Faces("chunk_1_0_1"));

            Tap(KeyCode.Alpha2);
            for (int i = 0; i < 20 && MyWorld.getBlock(25, 3, 25) != 0; i++)
            {
                Host.SetMouseButton(0, true);
                Host.Step(1);
                Host.SetMouseButton(0, false);
                Host.Step(60);
            }
            Assert.Equal(0, MyWorld.getBlock(25, 3, 25));
            Assert.Equal(faces, Faces("chunk_1_0_1"));
        }
    }
}
