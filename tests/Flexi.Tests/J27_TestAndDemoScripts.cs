using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J27_TestAndDemoScripts : GameTest
    {
        // The demo scene's animation event demo copies its prefab once, when its clip reaches 1 s; the other demo
        // scripts run beside it without an error, as does the A* scan that the start's click on the GUI button "Open"
        // runs; a click on a row of the sprite list shows its text and the next sprite.
        [Fact]
        public void J27_AnimationEventSpawnsPrefabAtOneSecond()
        {
            Example.Scenes.Install();
            Host.LoadScene("demo");
            Host.Step(50);
            Assert.Null(GameObject.Find("particle(Clone)"));
            Host.Step(20);
            GameObject.Find("particle(Clone)").name = "particle_seen";
            Assert.Null(GameObject.Find("particle(Clone)"));
            Assert.Equal(0, Debug.errorCount);

            Example.Scenes.Click("gui:Open");
            Host.Step(1);

            ugui_test_cont sprites = GameObject.Find("ugui_test").GetComponent<ugui_test_cont>();
            Sprite before = sprites.image_1_obj.sprite;
            Example.Scenes.Click("ugui_test/contents_map/#2.click");
            Assert.Equal("terrain", sprites.text_obj.text);
            Assert.NotSame(before, sprites.image_1_obj.sprite);
            Assert.Equal(0, Debug.errorCount);
        }
    }
}
