/*
 * Lists project kinds, numbered 0 to 2 starting from DVDProject.
 */
namespace Cyrofen.MyDVDApp.Models.DVDProject
{
    public enum MyDVDProjectType
    {
        DVDProject = 0,
        AVCHDProject,
        BlurayProject
    }
}
