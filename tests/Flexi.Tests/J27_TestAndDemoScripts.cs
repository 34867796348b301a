using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J27_TestAndDemoScripts : GameTest
    {
        // The demo scene's animation event demo copies its prefab once, when its clip reaches 1 s; the other demo
        // scripts run beside it without an error.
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
        }
    }
}
