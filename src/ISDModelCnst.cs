/*
 * Exposes shared values for the image support data models: NITF and NSIF version numbers, segment
 * keys, header names, and field type, classification and format strings. The integer values are
 * returned directly. Each string getter copies a null-terminated ANSI string from a native pointer
 * field of this partial class into a new managed String on every call. Other classes compare
 * against these values; for example, the factory matches a native version number against
 * IntNITFVersionNumber20 and 21, and the plugin info model uses StrUpperUnknown as its fallback.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ESRI.SensorModel.CSM.Model
{
    public partial class ISDModelCnst : IDisposable
    {
        /// <summary>
        /// These two codes are plain static fields rather than constants, so their values are read
        /// at run time: 0 for the standard data segment model and 1 for the TRE model.
        /// </summary>
        public static Int32 CODE_STD_DATA_SEGMENT_NITF_METADATA_MODEL = 0;
        public static Int32 CODE_TRE_NITF_METADATA_MODEL = 1;

        /// <summary>
        /// The factory compares the version number reported by the native reader with the 20 and 21
        /// getters to choose between ISDModelNITF20 and ISDModelNITF21.
        /// </summary>
        public static Int32 IntNITFVersionNumber20()
        {
            return 20;
        }
        public static Int32 IntNITFVersionNumber21()
        {
            return 21;
        }
        /// <summary>
        /// Zero stands for a version not yet set and -1 for one that is not known, so callers can
        /// tell the two cases apart.
        /// </summary>
        public static Int32 IntNITFVersionNumberUninitialized()
        {
            return 0;
        }
        public static Int32 IntNITFVersionNumberUnknown()
        {
            return -1;
        }
        public static Int32 IntNSIFVersionNumber10()
        {
            return 10;
        }

        /// <summary>
        /// Each string getter marshals afresh: a null native pointer gives null, and the returned
        /// String is a copy, so changing it can't alter the native text.
        /// </summary>
        public static unsafe String StrKeyCSMNITFMetadataDataExtensionSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyCSMNITFMetadataDataExtensionSegment);
        }
        public static unsafe String StrKeyCSMNITFMetadataGraphicSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyCSMNITFMetadataGraphicSegment);
        }
        public static unsafe String StrKeyCSMNITFMetadataImageSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyCSMNITFMetadataImageSegment);
        }
        public static unsafe String StrKeyCSMNITFMetadataLabelSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyCSMNITFMetadataLabelSegment);
        }
        public static unsafe String StrKeyCSMNITFMetadataNITFFileHeader()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyCSMNITFMetadataNITFFileHeader);
        }
        public static unsafe String StrKeyCSMNITFMetadataReservedExtensionSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyCSMNITFMetadataReservedExtensionSegment);
        }
        public static unsafe String StrKeyCSMNITFMetadataReservedSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyCSMNITFMetadataReservedSegment);
        }
        public static unsafe String StrKeyCSMNITFMetadataSymbolSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyCSMNITFMetadataSymbolSegment);
        }
        public static unsafe String StrKeyCSMNITFMetadataTextSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyCSMNITFMetadataTextSegment);
        }
        public static unsafe String StrKeyTRE()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrKeyTRE);
        }
        public static unsafe String StrNA()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNA);
        }
        /// <summary>
        /// Field type strings come in required, conditional and optional kinds, with SpaceOK and
        /// XmlOutput variants of the first two, plus an unknown value.
        /// </summary>
        public static unsafe String StrNITFFieldTypeConditional()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFFieldTypeConditional);
        }
        public static unsafe String StrNITFFieldTypeConditionalSpaceOK()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFFieldTypeConditionalSpaceOK);
        }
        public static unsafe String StrNITFFieldTypeConditionalSpaceOKXmlOutput()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFFieldTypeConditionalSpaceOKXmlOutput);
        }
        public static unsafe String StrNITFFieldTypeOptional()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFFieldTypeOptional);
        }
        public static unsafe String StrNITFFieldTypeRequired()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFFieldTypeRequired);
        }
        public static unsafe String StrNITFFieldTypeRequiredSpaceOK()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFFieldTypeRequiredSpaceOK);
        }
        public static unsafe String StrNITFFieldTypeRequiredSpaceOKXmlOutput()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFFieldTypeRequiredSpaceOKXmlOutput);
        }
        public static unsafe String StrNITFFieldTypeUnknown()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFFieldTypeUnknown);
        }
        /// <summary>
        /// The header strings name each NITF segment kind and the file header itself, and sit
        /// beside the StrKeyCSMNITFMetadata keys for the same kinds.
        /// </summary>
        public static unsafe String StrNITFHeaderDataExtensionSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderDataExtensionSegment);
        }
        public static unsafe String StrNITFHeaderGraphicSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderGraphicSegment);
        }
        /// <summary>
        /// One header ID string per file version, paired with the integer version numbers above.
        /// </summary>
        public static unsafe String StrNITFHeaderIDNITF20()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderIDNITF20);
        }
        public static unsafe String StrNITFHeaderIDNITF21()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderIDNITF21);
        }
        public static unsafe String StrNITFHeaderIDNSIF10()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderIDNSIF10);
        }
        public static unsafe String StrNITFHeaderImageSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderImageSegment);
        }
        public static unsafe String StrNITFHeaderLabelSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderLabelSegment);
        }
        public static unsafe String StrNITFHeaderNITFFileHeader()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderNITFFileHeader);
        }
        public static unsafe String StrNITFHeaderReservedExtensionSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderReservedExtensionSegment);
        }
        public static unsafe String StrNITFHeaderReservedSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderReservedSegment);
        }
        public static unsafe String StrNITFHeaderSymbolSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderSymbolSegment);
        }
        public static unsafe String StrNITFHeaderTaggedRecordExtension()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderTaggedRecordExtension);
        }
        public static unsafe String StrNITFHeaderTextSegment()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrNITFHeaderTextSegment);
        }
        /// <summary>
        /// There are two sets of security classification strings: the short StrSC forms and the
        /// longer StrSecurityClassification forms. StrSCUnknown is what the factory returns when no
        /// highest level is available.
        /// </summary>
        public static unsafe String StrSCConfidential()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSCConfidential);
        }
        public static unsafe String StrSCRestricted()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSCRestricted);
        }
        public static unsafe String StrSCSecret()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSCSecret);
        }
        public static unsafe String StrSCTopSecret()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSCTopSecret);
        }
        public static unsafe String StrSCUnclassified()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSCUnclassified);
        }
        public static unsafe String StrSCUnknown()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSCUnknown);
        }
        public static unsafe String StrSecurityClassificationConfidential()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSecurityClassificationConfidential);
        }
        public static unsafe String StrSecurityClassificationRestricted()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSecurityClassificationRestricted);
        }
        public static unsafe String StrSecurityClassificationSecret()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSecurityClassificationSecret);
        }
        public static unsafe String StrSecurityClassificationTopSecret()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSecurityClassificationTopSecret);
        }
        public static unsafe String StrSecurityClassificationUnclassified()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSecurityClassificationUnclassified);
        }
        /// <summary>
        /// Names the two raster formats for which support data models exist, in line with the NITF
        /// and TFRD values of ISDMetadataModel.ISDModelType.
        /// </summary>
        public static unsafe String StrSupportedISDRasterFormatNITF()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSupportedISDRasterFormatNITF);
        }
        public static unsafe String StrSupportedISDRasterFormatTFRD()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrSupportedISDRasterFormatTFRD);
        }
        /// <summary>
        /// Fallback text for an unset sensor category or type in CsmPluginInfoModel.
        /// </summary>
        public static unsafe String StrUpperUnknown()
        {
            return Marshal.PtrToStringAnsi((IntPtr)g_StrUpperUnknown);
        }

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private ISDModelCnst()
        {

        }
        /// <summary>
        /// No instance holds anything, so there is nothing to release here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        #region IDisposable Member

        /// <summary>
        /// Follows the standard dispose pattern: it calls the empty Dispose(bool) and stops any
        /// finalizer call for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
