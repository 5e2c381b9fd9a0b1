/*
 * Declares the parameterless delegate used by the project reload and close events.
 */
namespace Cyrofen.MyDVDApp.Interfaces
{
    public delegate void ProjectEventHandler();
}
