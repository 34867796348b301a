using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J23_Audio : GameSceneTest
    {
        // The menu music plays from the home menu on; the in-game music follows the match: the "Ready" track while
        // waiting, the battle track once it starts.
        [Fact]
        public void J23_MusicFollowsTheMatch()
        {
            Example.Scenes.Install();
            Host.LoadScene("menu_home");
            Host.Step(2);
            Assert.True(FlexiMenuBgmManager.SP.GetComponent<AudioSource>().isPlaying);

            StartGame();
            Host.Step(30);
            FlexiBgmManager bgm = FlexiBgmManager.SP;
            AudioSource source = bgm.GetComponent<AudioSource>();
            Assert.Same(bgm.bgms[0], source.clip);
            Assert.True(source.isPlaying);

            Ready();
            Host.Step(60);
            Assert.Same(bgm.bgms[1], source.clip);
            Assert.True(source.isPlaying);
            Assert.True(source.loop);
        }
    }
}
