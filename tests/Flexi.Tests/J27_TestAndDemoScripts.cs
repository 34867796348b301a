using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J27_TestAndDemoScripts : GameTest
    {
        [Fact]
        public void J27_AnimationEventSpawnsPrefabAtOneSecond()
        {
            Host.Build(() =>
            {
                GameObject fx = Host.MakePrefab(new GameObject("fx"));
                new GameObject("demo").AddComponent<AnimationEventTest>().prefab = fx;
            });
            Host.Step(50);
            Assert.Null(GameObject.Find("fx(Clone)"));
            Host.Step(20);
            Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "fx(Clone)");
        }
    }
}
