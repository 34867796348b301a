using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J26_PlatformHelpers : GameTest
    {
        [Fact]
        public void J26_MenuMusicKeptOnceAndMobileControlsRemovedOnDesktop()
        {
            Example.Scenes.Install();
            Host.LoadScene("menu_home");
            Host.Step(1);
            FlexiMenuBgmManager music = FlexiMenuBgmManager.SP;
            Example.Scenes.Click("menu_controller.goto_setting");
            Host.Step(1);

            // the menu music survives the scene change and is not made twice
            Assert.Equal("menu_setting", Application.loadedLevelName);
            Assert.Same(music, FlexiMenuBgmManager.SP);
            Assert.True(music);
            Assert.NotNull(GameObject.Find("menu_BGM_audio(Clone)"));
            // the on-screen controls are removed on a desktop platform
            Assert.False(FmStatSharp.isMobile);
            Assert.Null(GameObject.Find("mobile_move"));
        }
    }
}
