namespace Cyrofen.MyDVDApp.Interfaces
{
    public class QueryAppCanCloseEventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void QueryAppCanCloseEventHandler(QueryAppCanCloseEventArgs args);
}
