using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J09_Cameras : GameSceneTest
    {
        // The mouse turns the player (yaw) and tilts the first-person camera (pitch); T switches to the third-person
        // camera behind the player and back.
        [Fact]
        public void J09_MouseLookAndThirdPerson()
        {
            StartGame();
            Host.Step(60);

            Host.SetAxis("Mouse X", 9f);
            Host.SetAxis("Mouse Y", -4f);
            Host.Step(1);
            Host.SetAxis("Mouse X", 0f);
            Host.SetAxis("Mouse Y", 0f);
            Assert.Equal(45f, vp_FPSPlayer.SP.transform.eulerAngles.y, 1);
            Assert.Equal(20f, vp_FPSCamera.SP.transform.localEulerAngles.x, 1);

            Tap(KeyCode.T);
            Assert.Equal(FlexiTpsCamera.TPS, FlexiTpsCamera.SP.m_current_camera_setting);
            Host.Step(10);
            Vector3 behind = vp_FPSPlayer.SP.transform.position - FlexiTpsCamera.SP.transform.position;
            Assert.True(Vector3.Dot(behind, FlexiTpsCamera.SP.transform.forward) > 0f, "the camera looks at the player from behind");
            Tap(KeyCode.T);
            Assert.Equal(FlexiTpsCamera.FPS, FlexiTpsCamera.SP.m_current_camera_setting);
        }
    }
}
