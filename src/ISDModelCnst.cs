using System;
using System.Runtime.ExceptionServices;

namespace ESRI.SensorModel.CSM.Model
{
    public partial class ISDModelCnst : IDisposable
    {
        /// <summary>
        /// Code values that tell apart the two NITF metadata model kinds: the standard data segment
        /// and the TRE.
        /// </summary>
        public static Int32 CODE_STD_DATA_SEGMENT_NITF_METADATA_MODEL = 0;
        public static Int32 CODE_TRE_NITF_METADATA_MODEL = 1;

        /// <summary>
        /// NITF version numbers as integers: 20 and 21, with 0 meaning uninitialized and -1
        /// unknown.
        /// </summary>
        public static Int32 IntNITFVersionNumber20()
        {
            return 20;
        }
        public static Int32 IntNITFVersionNumber21()
        {
            return 21;
        }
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
        /// Each accessor builds a new managed string from a null-terminated native ANSI constant on
        /// every call; cache the result in tight loops.
        /// </summary>
        public static unsafe String StrKeyCSMNITFMetadataDataExtensionSegment()
        {
            byte* value = g_StrKeyCSMNITFMetadataDataExtensionSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrKeyCSMNITFMetadataGraphicSegment()
        {
            byte* value = g_StrKeyCSMNITFMetadataGraphicSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrKeyCSMNITFMetadataImageSegment()
        {
            byte* value = g_StrKeyCSMNITFMetadataImageSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrKeyCSMNITFMetadataLabelSegment()
        {
            byte* value = g_StrKeyCSMNITFMetadataLabelSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrKeyCSMNITFMetadataNITFFileHeader()
        {
            byte* value = g_StrKeyCSMNITFMetadataNITFFileHeader;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrKeyCSMNITFMetadataReservedExtensionSegment()
        {
            byte* value = g_StrKeyCSMNITFMetadataReservedExtensionSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrKeyCSMNITFMetadataReservedSegment()
        {
            byte* value = g_StrKeyCSMNITFMetadataReservedSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrKeyCSMNITFMetadataSymbolSegment()
        {
            byte* value = g_StrKeyCSMNITFMetadataSymbolSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrKeyCSMNITFMetadataTextSegment()
        {
            byte* value = g_StrKeyCSMNITFMetadataTextSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        /// <summary>
        /// Key used for tagged record extension metadata.
        /// </summary>
        public static unsafe String StrKeyTRE()
        {
            byte* value = g_StrKeyTRE;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        /// <summary>
        /// The StrSC and StrSecurityClassification groups are separate constant sets; compare
        /// values only within the same group.
        /// </summary>
        public static unsafe String StrNA()
        {
            byte* value = g_StrNA;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFFieldTypeConditional()
        {
            byte* value = g_StrNITFFieldTypeConditional;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFFieldTypeConditionalSpaceOK()
        {
            byte* value = g_StrNITFFieldTypeConditionalSpaceOK;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFFieldTypeConditionalSpaceOKXmlOutput()
        {
            byte* value = g_StrNITFFieldTypeConditionalSpaceOKXmlOutput;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFFieldTypeOptional()
        {
            byte* value = g_StrNITFFieldTypeOptional;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFFieldTypeRequired()
        {
            byte* value = g_StrNITFFieldTypeRequired;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFFieldTypeRequiredSpaceOK()
        {
            byte* value = g_StrNITFFieldTypeRequiredSpaceOK;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFFieldTypeRequiredSpaceOKXmlOutput()
        {
            byte* value = g_StrNITFFieldTypeRequiredSpaceOKXmlOutput;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFFieldTypeUnknown()
        {
            byte* value = g_StrNITFFieldTypeUnknown;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderDataExtensionSegment()
        {
            byte* value = g_StrNITFHeaderDataExtensionSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderGraphicSegment()
        {
            byte* value = g_StrNITFHeaderGraphicSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        /// <summary>
        /// Header identifiers per format version, matching the version numbers above.
        /// </summary>
        public static unsafe String StrNITFHeaderIDNITF20()
        {
            byte* value = g_StrNITFHeaderIDNITF20;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderIDNITF21()
        {
            byte* value = g_StrNITFHeaderIDNITF21;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderIDNSIF10()
        {
            byte* value = g_StrNITFHeaderIDNSIF10;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderImageSegment()
        {
            byte* value = g_StrNITFHeaderImageSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderLabelSegment()
        {
            byte* value = g_StrNITFHeaderLabelSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderNITFFileHeader()
        {
            byte* value = g_StrNITFHeaderNITFFileHeader;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderReservedExtensionSegment()
        {
            byte* value = g_StrNITFHeaderReservedExtensionSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderReservedSegment()
        {
            byte* value = g_StrNITFHeaderReservedSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderSymbolSegment()
        {
            byte* value = g_StrNITFHeaderSymbolSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderTaggedRecordExtension()
        {
            byte* value = g_StrNITFHeaderTaggedRecordExtension;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrNITFHeaderTextSegment()
        {
            byte* value = g_StrNITFHeaderTextSegment;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSCConfidential()
        {
            byte* value = g_StrSCConfidential;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSCRestricted()
        {
            byte* value = g_StrSCRestricted;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSCSecret()
        {
            byte* value = g_StrSCSecret;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSCTopSecret()
        {
            byte* value = g_StrSCTopSecret;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSCUnclassified()
        {
            byte* value = g_StrSCUnclassified;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSCUnknown()
        {
            byte* value = g_StrSCUnknown;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSecurityClassificationConfidential()
        {
            byte* value = g_StrSecurityClassificationConfidential;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSecurityClassificationRestricted()
        {
            byte* value = g_StrSecurityClassificationRestricted;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSecurityClassificationSecret()
        {
            byte* value = g_StrSecurityClassificationSecret;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSecurityClassificationTopSecret()
        {
            byte* value = g_StrSecurityClassificationTopSecret;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSecurityClassificationUnclassified()
        {
            byte* value = g_StrSecurityClassificationUnclassified;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        /// <summary>
        /// Raster format names; they pair with the NITF and TFRD values of ISDModelType.
        /// </summary>
        public static unsafe String StrSupportedISDRasterFormatNITF()
        {
            byte* value = g_StrSupportedISDRasterFormatNITF;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        public static unsafe String StrSupportedISDRasterFormatTFRD()
        {
            byte* value = g_StrSupportedISDRasterFormatTFRD;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }
        /// <summary>
        /// Fallback used by CsmPluginInfoModel when sensor category or type is unset.
        /// </summary>
        public static unsafe String StrUpperUnknown()
        {
            byte* value = g_StrUpperUnknown;
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)value);
        }

        /// <summary>
        /// Private constructor: only the static members are meant to be used.
        /// </summary>
        private ISDModelCnst()
        {

        }
        protected virtual void Dispose(bool disposing)
        {
        }

        #region IDisposable Member

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
