using System.IO;
using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J25_Screenshot : GameSceneTest
    {
        // In the map editor, Y saves the map and its thumbnail: the screen shot scaled to 256 x 256 as
        // <map>/screenshot.png beside the map's header.
        [Fact]
        public void J25_SaveMapWithThumbnail()
        {
            MyWorld.map_folder_name = "j25_map";
            StartGame(FlexiGameMode.LOCAL_EDIT, "header.fhd");
            string shot = FlexiDataManager.get_file_name("j25_map/screenshot.png");
            Assert.False(File.Exists(shot));

            Tap(KeyCode.Y);
            Host.Step(5);

            Assert.True(File.Exists(shot));
            Texture2D png = new Texture2D(2, 2);
            Assert.True(png.LoadImage(File.ReadAllBytes(shot)));
            Assert.Equal(256, png.width);
            Assert.Equal(256, png.height);
            Assert.True(File.Exists(FlexiDataManager.get_file_name("j25_map/header.fhd")));
        }
    }
}
