/*
 * Declares the close-query delegate, which receives a single QueryAppCanCloseEventArgs object.
 */
namespace Cyrofen.MyDVDApp.Interfaces
{
    public delegate void QueryAppCanCloseEventHandler(QueryAppCanCloseEventArgs args);
}
