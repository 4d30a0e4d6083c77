// The stand-in for the native layer's NITF reader: reads a NITF 2.0, NITF 2.1 or NSIF 1.0 file into an
// ISD, and names the classification high-water mark that the plug-in manager keeps.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using NativeLayer;

public unsafe struct NITFSupportData
{
    /// <summary>The native layer's own copy of the classification level names, lowest first.</summary>
    private static readonly IntPtr[] s_classificationLevels =
        new[] { "UNCLASSIFIED", "RESTRICTED", "CONFIDENTIAL", "SECRET", "TOP SECRET" }.Select(Marshal.StringToHGlobalAnsi).ToArray();

    /// <summary>
    /// Reads the file for the given image segment (0-based). Returns null with an error string on
    /// error; a warning string may come with an ISD. The caller frees both strings.
    /// </summary>
    public static ImageSupportDataNITF* readImageSupportData(String aImageFileName, int aImageSegment,
        sbyte** aErrorMessage, sbyte** aWarningMessage)
    {
        NITFFile file;
        try
        {
            file = new NITFFile(aImageFileName, aImageSegment);
        }
        catch (Exception e)
        {
            *aErrorMessage = (sbyte*)Marshal.StringToHGlobalAnsi(e.Message);
            return null;
        }
        if (file.Warnings.Count > 0)
        {
            *aWarningMessage = (sbyte*)Marshal.StringToHGlobalAnsi(String.Join(" ", file.Warnings));
        }
        PluginManager.PMGetPLuginManager()->RaiseClassification(file.ClassificationCodes);

        int size = file.Version == 20 ? sizeof(ImageSupportDataNITF20)
            : file.Version == 21 ? sizeof(ImageSupportDataNITF21) : sizeof(ImageSupportDataNITF);
        ImageSupportDataNITF* isd = (ImageSupportDataNITF*)Marshal.AllocHGlobal(size);
        isd->m_base.m_file = GCHandle.ToIntPtr(GCHandle.Alloc(file));
        return isd;
    }

    /// <summary>The name of the highest classification of all files read; null before any.</summary>
    public static sbyte* getHighestClassificationLevel(PluginManager* aPluginManager)
    {
        int level = aPluginManager->HighestClassification;
        return level < 0 ? null : (sbyte*)s_classificationLevels[level];
    }
}
