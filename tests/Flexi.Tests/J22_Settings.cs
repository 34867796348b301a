/*
 * Turns menu music off and enters a name on the settings screen, then restarts the host and
 * reopens the screen to check that both come back from the saved data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Flexi.Tests
{
    public class J22_Settings : GameTest
    {
        /// <summary>
        /// Loads the settings scene, steps two frames so the options UI exists, then picks the one
        /// on/off control keyed data_sound; Single throws if none or several match.
        /// </summary>
        static FlexiComOnOff OpenSettingsBgm()
        {
            Example.Scenes.Install();
            Host.LoadScene("menu_setting");
            Host.Step(2);
            return GameObject.Find("options_ui").GetComponent<FlexiOptionsUI>().contents_general_grid.GetComponentsInChildren<FlexiComOnOff>().Single(e => e.data_key == "data_sound");
        }

        static InputField NameField()
        {
            return GameObject.Find("options_ui").GetComponent<FlexiOptionsUI>().contents_general_grid.GetComponentInChildren<FlexiComTextInput>().input_field;
        }

        [Fact]
        public void J22_BgmOffSavedAndReadBackAfterRestart()
        {
            FlexiComOnOff bgm = OpenSettingsBgm();
            Assert.True(bgm.stat);
            bgm.button_pushed();
            Assert.Equal(0, DataController.data_sound);
            Assert.True(FlexiMenuBgmManager.SP.GetComponent<AudioSource>().mute);
            // a name typed into NAME and ended with Return
            NameField().ActivateInputField();
            Host.TypeText("Alice");
            Host.Step(1);
            Tap(KeyCode.Return);

            // the player starts the game again: the options come back from the saved data
            Host.Reset();
            // Sets the data root after the reset, so the reopened screen reads what the first run
            // saved.
            Host.DataRoot = root;
            // Set to 1 first, so the later check for 0 shows the value was read back from saved
            // data.
            DataController.data_sound = 1;
            bgm = OpenSettingsBgm();
            Assert.False(bgm.stat);
            Assert.Equal("OFF", bgm.text_data.text);
            Assert.Equal(0, DataController.data_sound);
            Assert.True(FlexiMenuBgmManager.SP.GetComponent<AudioSource>().mute);
            Assert.Equal("Alice", NameField().text);
        }
    }
}
