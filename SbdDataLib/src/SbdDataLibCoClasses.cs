/*
 * Type-library glue beside the given *Class files: the coclass interfaces that managed code names
 * and news (each carries the Guid of its class's default interface), and the two interfaces that
 * class base lists name without a declaration. IColorObject and IParentProduction add no members to
 * those their classes implement, and their GUIDs are not in the given files, so theirs are
 * placeholders.
 */
namespace SbdDataLib
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("E398A63F-1FD5-438B-A6C3-2D36ADEE58FB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IColorObject
    {
    }

    [ComImport, Guid("07E247ED-C563-4E9E-8176-9BD02AE013A5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParentProduction
    {
    }

    [ComImport, Guid("F6133417-9477-4299-AD1E-148772076E65"), CoClass(typeof(VCEProductionClass))]
    public interface VCEProduction : IVCEProductionData, IVCEProductionDataEvents_Event
    {
    }

    [ComImport, Guid("F838BF3F-90E9-4E8E-B8FD-E961F6BFE061"), CoClass(typeof(VCEClipObjectClass))]
    public interface VCEClipObject : IBaseObject
    {
    }

    [ComImport, Guid("EF7F891F-7F6E-4EBF-BB73-83CAD5CC8F63"), CoClass(typeof(VCEProductionObjectClass))]
    public interface VCEProductionObject : IProductionInfo
    {
    }

    [ComImport, Guid("2CB50CFC-8450-4E8E-B060-FCE1F118CCE1"), CoClass(typeof(VCESourceFileObjectClass))]
    public interface VCESourceFileObject : ISourceFile
    {
    }

    [ComImport, Guid("33D2D169-D170-4C48-8969-6CC522EA18DC"), CoClass(typeof(VCETranzitionObjectClass))]
    public interface VCETranzitionObject : ITranzitionInfo
    {
    }

    [ComImport, Guid("B9CA3DAC-0CEB-4071-85DE-3BE5448D82AD"), CoClass(typeof(VCEEffectObjectClass))]
    public interface VCEEffectObject : IEffectInfo
    {
    }

    [ComImport, Guid("A4F6F493-6B31-415E-BCC1-2C3F1673B1CD"), CoClass(typeof(VCEGroupObjectClass))]
    public interface VCEGroupObject : IGroupInfo
    {
    }

    [ComImport, Guid("B9CA3DAC-0CEB-4071-85DE-3BE5448D82AD"), CoClass(typeof(VCEMotionObjectClass))]
    public interface VCEMotionObject : IEffectInfo
    {
    }

    [ComImport, Guid("DF41BC80-5C50-481A-AC47-AEFDC562917F"), CoClass(typeof(VCEPSSDImporterClass))]
    public interface VCEPSSDImporter : IPSSDImporter
    {
    }

    [ComImport, Guid("E398A63F-1FD5-438B-A6C3-2D36ADEE58FB"), CoClass(typeof(VCEColorObjectClass))]
    public interface VCEColorObject : IColorObject
    {
    }
}
