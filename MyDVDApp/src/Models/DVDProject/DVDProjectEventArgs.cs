using System;
using System.Collections.Generic;

namespace Cyrofen.MyDVDApp.Models.DVDProject
{
    /// <summary>
    /// IUEDVDTitle/IUEDVDChapter changed event args
    /// </summary>
    public sealed class TitleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Action's returned titles
        /// </summary>
        public List<IUEDVDTitle> Titles = null;
      
        /// <summary>
        ///title operation action
        /// </summary>
        public string ChangedAction { set; get; }
        /// <summary>
        /// Related Title
        /// </summary>
        public IUEDVDTitle TitleObject { set; get; }
        /// <summary>
        /// OldValue
        /// </summary>
        public string OldValue { set; get; }
        /// <summary>
        /// NewValue
        /// </summary>
        public string NewValue { set; get; }
    }
    /// <summary>
    /// Same with .DVDProj file Invalid
    /// </summary>
    public sealed class UEExceptionOfInvalidProject : Exception
    {
    }

    /// <summary>
    /// out of titles' max number
    /// </summary>
    public sealed class UETitlesReachLimitedException : Exception
    {
        public UETitlesReachLimitedException(string strMessage)
            : base(strMessage)
        {
        }
    }

    /// <summary>
    /// Install QuickTime Player Exception
    /// </summary>
    public sealed class UEInstallQuickTimePlayerException : Exception
    {
    }
}
