/*
 * Wraps one title from the project data by copying its source, label and numeric ID at
 * construction, and compares titles by ID alone.
 */
namespace Cyrofen.MyDVDApp.Models
{
    internal sealed class UEDVDTitle : IUEDVDTitle
    {
        #region data

        string   m_source;
        string   m_label;
        int      m_id;

        #endregion data

        #region construction
        
        /// <summary>
        /// The argument must implement DSProjectData.IDSTitle; otherwise the as-cast yields null
        /// and reading Source throws NullReferenceException.
        /// </summary>
        public UEDVDTitle (object dsTitle)
        {            
            // cast to project type
            DSProjectData.IDSTitle dsUETitle = dsTitle as DSProjectData.IDSTitle;
            Source = dsUETitle.Source;
            Label = dsUETitle.Label;
            ID = dsUETitle.ID;
        }

        #endregion construction

        #region public properties

        // source file for the title
        public string Source
        {
            get { return m_source; }
            // Only Source can be replaced after construction; Label and ID stay as first copied.
            set { m_source = value; }
        }

        // label for the title
        public string Label
        {
            get { return m_label; }
            private set { m_label = value; }
        }

        // title ID
        public int ID                        
        {
            get { return m_id; }
            private set { m_id = value; }
        }

        #endregion public properties

        #region IUEDVDTitle

        // is this the same UE DVD title
        public bool IsSameUEDVDTitle(IUEDVDTitle title)
        {
            bool isSame = false;
            if (title != null)
            {
                // Source and label are ignored, so two titles both with ID 3 count as the same; a
                // null title never matches.
                isSame = (title.ID == this.ID);
            }
            return isSame;
        }

        #endregion IUEDVDTitle
    }
}
