/*
 * Runs the demo scene for one frame, then checks its logged stage line and reads its NBT file
 * back: three tags by path, and a missing path throws KeyNotFoundException.
 */
using System.Collections.Generic;
using LibNbt;
using LibNbt.Tags;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J01_NbtSample : GameTest
    {
        [Fact]
        public void J01_WriteNbtFileAndReadTagsBack()
        {
            List<string> log = new List<string>();
            Debug.logged += (kind, text) => log.Add(text);
            Example.Scenes.Install();
            Host.LoadScene("demo");
            Host.Step(1);

            Assert.Contains("tag map stage : stage , hell", log);
            NbtFile file = new NbtFile();
            // The relative path resolves in this test's own temporary root, which GameTest makes
            // the working folder, so only a file made during this test can be found.
            file.LoadFile("app_data/alex2.nbt", true);
            Assert.Equal("alex", ((NbtString)file.Query("/level/name")).Value);
            Assert.Equal(98, ((NbtInt)file.Query("/level/age")).Value);
            Assert.Equal(13, ((NbtIntArray)file.Query("/level/blocks")).Value.Length);
            Assert.Throws<KeyNotFoundException>(() => file.Query("/level/ver"));
        }
    }
}
