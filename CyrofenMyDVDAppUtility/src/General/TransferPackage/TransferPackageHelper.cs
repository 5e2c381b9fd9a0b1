/*
 * Reads an XML transfer package into a TitleTransfer object graph.
 * TransferPackageHelper.Deserialization maps a file onto any XmlSerializer-compatible type, and
 * the node classes bind the Project, Titles/Title and Chapters/Chapter elements and attributes.
 * After loading, TitleTransfer works out whether the package targets a new project and, if not,
 * the full project file path. TitleNode and ChapterItem turn the chapter times into seconds to
 * find a chapter at time zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Cyrofen.MyDVDApp.Utility.General.TransferPackage
{
    /// <summary>
    /// Stand-alone helper for the transfer package
    /// No references with MyDVD code
    /// </summary>
    public static class TransferPackageHelper
    {
        /// <summary>
        /// A missing file throws FileNotFoundException. Otherwise the using block disposes the
        /// reader whether deserialization succeeds or throws, and XmlSerializer errors such as
        /// InvalidOperationException for malformed XML reach the caller.
        /// </summary>
        public static T Deserialization<T>(string xmlFile)
        {
            if (File.Exists(xmlFile))
            {
                using (StreamReader reader = new StreamReader(xmlFile))
                {
                    XmlSerializer xlmSerializer = new XmlSerializer(typeof(T));
                    try
                    {
                        return (T)xlmSerializer.Deserialize(reader);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            else
            {
                // The exception message is empty, and its FileName property holds xmlFile.
                throw new FileNotFoundException("", xmlFile);
            }


        }


    }

    [Serializable]
    [XmlType("MyDVD")]
    public sealed class TitleTransfer
    {
        [XmlElement("Project")]
        public ProjectNode Project { get; set; }

        public bool TransferToNewProject()
        {
            // IsNew is compared case-sensitively with "true", so "True", "1" or a missing
            // attribute all count as an existing project. A missing Project node also gives false.
            return (Project != null && Project.IsNew == "true");
        }


        /// <summary>
        /// Helper to get full project file name
        /// It is designed for MyDVD to transfer project
        /// </summary>
        public string ComposeFullProjectFileName()
        {
            // Debug.Assert runs only in DEBUG builds. Elsewhere a null Project gets through
            // TransferToNewProject as false and then throws NullReferenceException at the
            // ProjectName check.
            System.Diagnostics.Debug.Assert(Project != null, "no project node");
            string projectFullName = string.Empty;

            // New projects, and packages that lack a name or path, return the empty string. For
            // example, path "D:\Work" and name "Trip.dvd" give "D:\Work\Trip.dvd", but a rooted
            // name makes Path.Combine return the name alone.
            if (!TransferToNewProject())
            {
                if (!string.IsNullOrEmpty(Project.ProjectName)
                    && !string.IsNullOrEmpty(Project.ProjectPath))
                {
                    projectFullName = Path.Combine(Project.ProjectPath, Project.ProjectName);
                }
            }

            return projectFullName;
        }


    }

    [XmlType("Project")]
    public sealed class ProjectNode
    {
        [XmlAttribute("name")]
        public string ProjectName { get; set; }

        [XmlAttribute("discFormat")]
        public string DiscFormat { get; set; }

        [XmlAttribute("path")]
        public string ProjectPath { get; set; }

        /// <summary>
        /// string value "true/"false"
        /// </summary>
        [XmlAttribute("isNew")]
        public string IsNew { get; set; }

        [XmlArrayItem("Title")]
        [XmlArray("Titles")]
        public System.Collections.Generic.List<TitleNode> Titles { get; set; }

    }

    [XmlType("Title")]
    public sealed class TitleNode
    {
        [XmlAttribute("name")]
        public string titleFileName { get; set; }

        [XmlAttribute("videoPath")]
        public string titleFilePath { get; set; }

        /// <summary>
        /// A helper to decide adding Chapter00
        /// chapter00 will be forced to add if it does not exist in transfer package
        /// </summary>
        public bool HasChapter00()
        {
            bool hasChapter00 = false;

            // A null Chapters list gives false.
            if (Chapters != null)
            {
                foreach (ChapterItem chapter in Chapters)
                {
                    // This is an exact float comparison with 0. "00:00:00.000" matches, but so
                    // does any timeMark that ToSeconds cannot split into three parts, because that
                    // also returns 0.
                    if (chapter.ToSeconds() == 0)
                    {
                        hasChapter00 = true;
                        break;
                    }
                }
            }

            return hasChapter00;
        }

        [XmlArrayItem("Chapter")]
        [XmlArray("Chapters")]
        public System.Collections.Generic.List<ChapterItem> Chapters { get; set; }

    }

    [XmlType("Chapter")]
    public sealed class ChapterItem
    {
        [XmlAttribute("name")]
        public string DisplayLabel { get; set; }


        /// <summary>
        /// Format is "HH:MM:SS.mmm",  e.g "00:00:02.133"
        /// </summary>
        [XmlAttribute("time")]
        public string timeMark { get; set; }

        /// <summary>
        /// A helper method to transform time string to seconds
        /// </summary>
        public float ToSeconds()
        {
            double secondValue = 0;
            // A null timeMark throws NullReferenceException here.
            string[] separatedTimeValue = timeMark.Split(':');

            // Any other number of colon-separated parts leaves the result at 0 instead of
            // throwing.
            if (separatedTimeValue.Length == 3)
            {
                // Convert.ToInt32 parses with the current culture and throws FormatException on
                // empty or non-numeric parts such as "".
                int hours = Convert.ToInt32(separatedTimeValue[0]);
                int minitues = Convert.ToInt32(separatedTimeValue[1]);
                // The seconds part is parsed with the invariant culture, so its dot is read as the
                // decimal point whatever the machine's locale.
                double seconds = Convert.ToDouble(separatedTimeValue[2], CultureInfo.InvariantCulture);
                // For example, "01:02:03.5" gives 1*3600 + 2*60 + 3.5 = 3723.5.
                secondValue = hours * 60 * 60 + minitues * 60 + seconds;
            }

            // Narrowing to float can drop the last decimals of long times.
            return (float)secondValue;
        }

    }



}
