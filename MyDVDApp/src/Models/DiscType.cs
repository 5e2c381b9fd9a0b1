/*
 * Numbers run from 0 for UNKNOWN to 5 for BD50, unlike DSProjectData.DiscSizeEnum, so a direct
 * integer cast between them changes meaning: DVD47 is 2 here but 4 there.
 */
namespace Cyrofen.MyDVDApp.Models
{
    public enum DiscType
    {
        UNKNOWN = 0,
        DVD14,
        DVD47,
        DVD85,
        BD25,
        BD50,
    }
}
