namespace Cyrofen.MyDVDApp.Models
{
    /// <summary>
    /// UE DVD IUEDVDTitle interface.
    /// </summary>
    public interface IUEDVDTitle
    {
        string Source { get; set; }
        string Label { get; }
        int ID { get; }

        object GetProjectData();

        bool IsSameUEDVDTitle(IUEDVDTitle title);
    }
}
