// The stand-in for the native layer: the image support data (ISD) objects that the NITF reader hands
// to the wrappers. Each lives in unmanaged memory and reaches its parsed file through a GCHandle;
// ImageSupportDataNITF20/21 begin with an ImageSupportDataNITF, which begins with an ImageSupportData.
using System;
using System.Runtime.InteropServices;
using NativeLayer;

public unsafe struct ImageSupportData
{
    internal IntPtr m_file;

    internal NITFFile File => (NITFFile)GCHandle.FromIntPtr(m_file).Target;

    public int getCurrentImageSegment() => File.ImageSegment;

    public sbyte* getImageFilename() => File.Str(File.FileName);

    public sbyte* getImageFormat() => File.Str("NITF");

    /// <summary>The distinct classification codes of the file header and all segments, in file order.</summary>
    public sbyte* getSecurityClassificationCodes() => File.Str(File.ClassificationCodes);

    /// <summary>Frees the ISD with everything it owns.</summary>
    public static void release(ImageSupportData* aISD)
    {
        aISD->File.Release();
        GCHandle.FromIntPtr(aISD->m_file).Free();
        Marshal.FreeHGlobal((IntPtr)aISD);
    }
}

public unsafe struct ImageSupportDataNITF
{
    internal ImageSupportData m_base;

    private NITFGroup Header => m_base.File.Segments[(int)RawNITFMetadata.Kind.FileHeader][0];

    public sbyte* GetNITFFileSecurityClassification() => m_base.File.Str(Header.Value("FSCLAS"));

    public UInt64 GetNITFFileSize() => UInt64.Parse(Header.Value("FL"));

    public sbyte* GetNITFFileTitle() => m_base.File.Str(Header.Value("FTITLE"));

    public int GetNITFFileHeaderFieldCLEVEL() => int.Parse(Header.Value("CLEVEL"));

    public int GetNITFNativeVersionNumber() => m_base.File.Version;

    public bool IsNITFCloudCoverImageSegment(UInt32 aImageSegment)
    {
        var images = m_base.File.Segments[(int)RawNITFMetadata.Kind.ImageSegment];
        return aImageSegment < images.Count && images[(int)aImageSegment].Value("ICAT") == "CLOUD";
    }

    /// <summary>The file header counts as the one segment of its kind.</summary>
    public int GetNITFNumberOfSegments(RawNITFMetadata.Kind aKind) => m_base.File.Segments[(int)aKind].Count;

    public RawNITFMetadata* GetNITFSegmentMetadata(RawNITFMetadata.Kind aKind, int aIndex)
        => m_base.File.Native(m_base.File.Segments[(int)aKind][aIndex]);

    /// <summary>
    /// Asks the plug-in manager for the TRE that the sensor model is built from, and answers from the
    /// image segment's own or overflow TRE of that tag.
    /// </summary>
    public bool GetNITFMensurationCapabilities(UInt32 aImageSegment, String aSensorModel,
        ref bool aErrorPropagationCapable, ref bool aMonoscopicMensurationCapable,
        ref bool aMultiscopicMensurationCapable, ref bool aShadowMensurationCapable,
        ref bool aStereoscopicMensurationCapable)
    {
        var images = m_base.File.Segments[(int)RawNITFMetadata.Kind.ImageSegment];
        String treTag = PluginManager.PMGetPLuginManager()->GetSensorModelTRE(aSensorModel);
        NITFGroup tre = aImageSegment < images.Count && treTag != null ? images[(int)aImageSegment].FindTRE(treTag) : null;
        aErrorPropagationCapable = tre != null && (Above0(tre.Value("ERR_BIAS")) || Above0(tre.Value("ERR_RAND")));
        aMonoscopicMensurationCapable = aMultiscopicMensurationCapable = aStereoscopicMensurationCapable = tre != null;
        aShadowMensurationCapable = false;
        return tre != null;
    }

    private static bool Above0(String aValue)
        => double.TryParse(aValue, System.Globalization.CultureInfo.InvariantCulture, out double value) && value > 0;
}

public unsafe struct ImageSupportDataNITF20
{
    internal ImageSupportDataNITF m_base;

    public int GetNITFNativeVersionNumber() => m_base.GetNITFNativeVersionNumber();
}

public unsafe struct ImageSupportDataNITF21
{
    internal ImageSupportDataNITF m_base;

    public int GetNITFNativeVersionNumber() => m_base.GetNITFNativeVersionNumber();
}
