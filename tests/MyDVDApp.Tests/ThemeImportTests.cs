/*
 * Checks two paths of theme handling in AppWindowViewModel and UEDVDThemeItem. The first test
 * builds a small theme on disk, exports it under a new name and reads back the files, where every
 * path must have been rewritten to point inside the new theme folder. The second test checks that
 * an item whose theme file is gone still gives a title and no motion path.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Cyrofen.MyDVDApp.Properties;
using Cyrofen.MyDVDApp.Utility.General;
using Cyrofen.MyDVDApp.ViewModels;
using Xunit;

namespace MyDVDApp.Tests
{
    public class ThemeImportTests
    {
        [Fact]
        public void ImportedThemeIsRewrittenIntoTheFolderThePagesReadCustomThemesFrom()
        {
            // A random folder under the temp path stands in for the documents folder, so the test
            // writes nothing to the real one.
            string documents = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string source = Path.Combine(documents, "Ocean");
            Directory.CreateDirectory(Path.Combine(source, "Background"));
            // The old/ prefixes name folders that do not exist. Only the file names, and for masks
            // the Mask or Overlays folder, should survive the rewrite.
            File.WriteAllText(Path.Combine(source, "Ocean.dmsd"), "<Theme><Menu background=\"old/Ocean_main.dmsm\" audio=\"old/wave.mp3\" />"
                + "<Overlay alphaMask=\"old/Mask/edge.png\" /><Overlay alphaMask=\"old/Overlays/button.png\" /></Theme>");
            File.WriteAllText(Path.Combine(source, "Ocean_main.dmsm"), "<Background><fileName>old/sea.jpg</fileName></Background>");
            File.WriteAllText(Path.Combine(source, "Ocean_chap.dmsm"), "<Background />");
            // These three images are created empty, since only their copying and renaming are
            // checked.
            foreach (string png in new[] { "chapm", "mainm", "thmbn" })
                File.WriteAllText(Path.Combine(source, "Ocean_" + png + ".png"), "");
            File.WriteAllText(Path.Combine(source, "Background", "sea.jpg"), "");
            // ImportThemeCommand exports into this folder of the documents; the pages list custom themes from Custom_Themes_Folder.
            string importFolder = (string)typeof(AppWindowViewModel).GetField("CUSTOM_THEMES_FOLDER_NAME", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            try
            {
                // The theme is exported under the new name Mine, so every Ocean_ file must turn up
                // as Mine_ and the .dmsd file as Mine.dmsd.
                Assert.True(AppWindowViewModel.ExportThemeFolder(source, Path.Combine(documents, importFolder), "Mine"));

                // The result is looked for under Resources.Custom_Themes_Folder, so this line
                // fails unless that folder and the private constant name the same place.
                string theme = Path.Combine(documents, Resources.Custom_Themes_Folder, "Mine");
                XmlDocument dmsd = new XmlDocument();
                dmsd.Load(Path.Combine(theme, "Mine.dmsd"));
                XmlElement menu = (XmlElement)dmsd.GetElementsByTagName("Menu")[0];
                Assert.Equal(Path.Combine(theme, "Mine_main.dmsm"), menu.GetAttribute("background"));
                // The audio file lands in Background by file name alone: old/wave.mp3 becomes
                // theme/Background/wave.mp3.
                Assert.Equal(Path.Combine(theme, "Background", "wave.mp3"), menu.GetAttribute("audio"));
                XmlNodeList overlays = dmsd.GetElementsByTagName("Overlay");
                // The masks keep their own subfolder, so old/Mask/edge.png becomes
                // theme/Mask/edge.png and old/Overlays/button.png becomes
                // theme/Overlays/button.png.
                Assert.Equal(Path.Combine(theme, "Mask", "edge.png"), ((XmlElement)overlays[0]).GetAttribute("alphaMask"));
                Assert.Equal(Path.Combine(theme, "Overlays", "button.png"), ((XmlElement)overlays[1]).GetAttribute("alphaMask"));
                Assert.Contains(Path.Combine(theme, "Background", "sea.jpg"), File.ReadAllText(Path.Combine(theme, "Mine_main.dmsm")));
                Assert.True(File.Exists(Path.Combine(theme, "Mine_thmbn.png")) && File.Exists(Path.Combine(theme, "Background", "sea.jpg")));
            }
            finally
            {
                // Runs even when an assertion fails, so no temp tree is left behind.
                Directory.Delete(documents, true);
            }
        }

        [Fact]
        public void ThemeThatFailedToExportIsListedWithoutItsFolder()
        {
            // A theme file whose folder is gone.
            string missing = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.GetRandomFileName(), "Mine", "Mine.dmsd");

            // The path points into a random folder that was never created, so neither the theme
            // file nor its folder exists.
            UEDVDThemeItem item = new UEDVDThemeItem() { ThemeStyleName = missing };

            // The title Mine still comes out of the path alone, and reading the missing theme
            // gives a null motion path instead of an exception.
            Assert.Equal("Mine", item.ThemeTitle);
            Assert.Null(item.MenuMotionPath);
        }
    }
}
