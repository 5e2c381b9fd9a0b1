/*
 * Writes a small XML transfer package to a temporary file, deserializes it into a TitleTransfer
 * and checks the project settings, titles and chapter timing read from it. A second test checks
 * that a missing package comes back as a FileNotFoundException carrying the requested path.
 */
using System;
using System.IO;
using Cyrofen.MyDVDApp.Utility.General.TransferPackage;
using Xunit;

namespace MyDVDApp.Tests
{
    public class TransferPackageTests
    {
        /// <summary>
        /// Two titles: the first starts with a chapter at zero time, and the second's only chapter
        /// is at 2.133 s, so only the first should report a chapter at 00.
        /// </summary>
        private const string Package =
            "<MyDVD>" +
            "  <Project name=\"Holiday.MyDVD\" discFormat=\"DVD\" path=\"Projects\" isNew=\"false\">" +
            "    <Titles>" +
            "      <Title name=\"beach.mpg\" videoPath=\"Videos\">" +
            "        <Chapters>" +
            "          <Chapter name=\"Start\" time=\"00:00:00.000\" />" +
            "          <Chapter name=\"Sunset\" time=\"01:02:03.500\" />" +
            "        </Chapters>" +
            "      </Title>" +
            "      <Title name=\"party.mpg\" videoPath=\"Videos\">" +
            "        <Chapters>" +
            "          <Chapter name=\"Cake\" time=\"00:00:02.133\" />" +
            "        </Chapters>" +
            "      </Title>" +
            "    </Titles>" +
            "  </Project>" +
            "</MyDVD>";

        [Fact]
        public void ReadsProjectTitlesAndChapterPoints()
        {
            // A GUID name keeps parallel or repeated runs from sharing one file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, Package);
            try
            {
                TitleTransfer transfer = TransferPackageHelper.Deserialization<TitleTransfer>(file);

                Assert.Equal("DVD", transfer.Project.DiscFormat);
                Assert.False(transfer.TransferToNewProject());
                Assert.Equal(Path.Combine("Projects", "Holiday.MyDVD"), transfer.ComposeFullProjectFileName());
                Assert.Equal(2, transfer.Project.Titles.Count);
                TitleNode beach = transfer.Project.Titles[0];
                Assert.Equal("beach.mpg", beach.titleFileName);
                // 01:02:03.500 is 3600 + 120 + 3 + 0.5 = 3723.5 seconds.
                Assert.Equal(3723.5f, beach.Chapters[1].ToSeconds());
                Assert.True(beach.HasChapter00());
                Assert.False(transfer.Project.Titles[1].HasChapter00());
            }
            finally
            {
                // Runs even when an assertion fails, so no temp file is left behind.
                File.Delete(file);
            }
        }

        [Fact]
        public void MissingPackageThrowsFileNotFound()
        {
            // The path is built but never written, so the file does not exist.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

            FileNotFoundException ex = Assert.Throws<FileNotFoundException>(() => TransferPackageHelper.Deserialization<TitleTransfer>(file));
            Assert.Equal(file, ex.FileName);
        }
    }
}
