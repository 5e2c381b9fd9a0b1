/*
 * Uses the same numbers as DSProjectData.AspectRatio: none is 0, 4x3 is 1 and 16x9 is 2.
 */
namespace Cyrofen.MyDVDApp.Models.DVDProject
{
    public enum MyDVDAspectRatio
    {
        aspectratio_none = 0,
        aspectratio_4x3,
        aspectratio_16x9
    }
}
