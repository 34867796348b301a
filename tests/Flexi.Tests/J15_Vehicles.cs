using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J15_Vehicles : GameSceneTest
    {
        // A car called next to the player is picked up by the player's scanner (the ride button shows); holding V
        // boards it in the pilot's seat, the move keys drive it with the player in its seat, F2 moves the player to
        // seat 1 (the car stops taking the keys) and V gets the player off beside it.
        [Fact]
        public void J15_BoardDriveChangeSeatAndLeave()
        {
            StartGame();
            Land();
            Ready();
            FlexiObjectSpawn.SP.spawn_titan(TitanController.TYPE_CAR, vp_FPSPlayer.SP.transform.position + new Vector3(1.5f, 0.2f, 0f));
            Host.Step(10);
            vp_FPSPlayer player = vp_FPSPlayer.SP;
            Assert.NotNull(player.selected_titan_obj);
            Assert.True(player.titan_ride_button_obj.activeSelf);
            TitanController car = player.selected_titan_obj.GetComponent<TitanController>();

            Host.PressKey(KeyCode.V);
            Host.Step(90);
            Host.ReleaseKey(KeyCode.V);
            Host.Step(5);
            Assert.True(player.is_riding_titan);
            Assert.Equal(TitanController.TYPE_CAR, player.riding_titan_type);
            Assert.Equal(TitanController.POS_PILOT, player.current_seat_index);
            Assert.True(car.is_user_input);

            Vector3 start = car.transform.position;
            Host.PressKey(KeyCode.W);
            Host.Step(60);
            Host.ReleaseKey(KeyCode.W);
            Assert.True(Vector3.Dot(car.transform.position - start, car.transform.forward) > 2f);
            Assert.True(Vector3.Distance(player.transform.position, car.m_seat_info[0].seat_obj.transform.position) < 0.01f);

            Tap(KeyCode.F2);
            Assert.Equal(1, player.current_seat_index);
            Assert.Null(car.m_riders[0]);
            Assert.NotNull(car.m_riders[1]);
            Assert.False(car.is_user_input);

            Tap(KeyCode.V);
            Assert.False(player.is_riding_titan);
            Assert.Equal(TitanController.TYPE_NONE, player.riding_titan_type);
            Assert.All(car.m_riders, rider => Assert.Null(rider));
            Assert.Null(player.selected_titan_obj);
        }
    }
}
