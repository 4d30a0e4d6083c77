/*
 * Keeps NUL-terminated ANSI copies of the class's string constants in unmanaged memory, so they
 * can be handed out as byte pointers. Each field is set by NewNativeConstant in its static
 * initializer, and C# runs those initializers before the static constructor body, which then
 * registers DeleteNativeConstants for teardown. DeleteNativeConstants frees every field through
 * DeleteNativeConstant, which nulls the field so a repeat call frees nothing twice. A new constant
 * needs both a field here and a matching line in DeleteNativeConstants, or its memory is never
 * released.
 */
using System;
using System.Runtime.InteropServices;
using CrtImplementationDetails;

namespace ESRI.SensorModel.CSM.Model
{
    public partial class ISDModelCnst
    {
        #region Native constants

        /// <summary>
        /// NUL-terminated ANSI copies of the constants, made once when the type is first used and
        /// freed by the handler that the static constructor registers with the module uninitializer.
        /// </summary>
        private static unsafe byte* g_StrKeyCSMNITFMetadataDataExtensionSegment = NewNativeConstant("DataExtensionSegment");
        /// <summary>
        /// Each field owns a separate allocation even when its text matches another's. For example,
        /// "C" is held by both g_StrNITFFieldTypeConditional and
        /// g_StrSecurityClassificationConfidential, so each must be freed on its own.
        /// </summary>
        private static unsafe byte* g_StrKeyCSMNITFMetadataGraphicSegment = NewNativeConstant("GraphicSegment");
        private static unsafe byte* g_StrKeyCSMNITFMetadataImageSegment = NewNativeConstant("ImageSegment");
        private static unsafe byte* g_StrKeyCSMNITFMetadataLabelSegment = NewNativeConstant("LabelSegment");
        private static unsafe byte* g_StrKeyCSMNITFMetadataNITFFileHeader = NewNativeConstant("NITFFileHeader");
        private static unsafe byte* g_StrKeyCSMNITFMetadataReservedExtensionSegment = NewNativeConstant("ReservedExtensionSegment");
        private static unsafe byte* g_StrKeyCSMNITFMetadataReservedSegment = NewNativeConstant("ReservedSegment");
        private static unsafe byte* g_StrKeyCSMNITFMetadataSymbolSegment = NewNativeConstant("SymbolSegment");
        private static unsafe byte* g_StrKeyCSMNITFMetadataTextSegment = NewNativeConstant("TextSegment");
        private static unsafe byte* g_StrKeyTRE = NewNativeConstant("TRE");
        private static unsafe byte* g_StrNA = NewNativeConstant("N/A");
        /// <summary>
        /// One-letter field type markers; the SpaceOK forms wrap the same letter in angle brackets.
        /// </summary>
        private static unsafe byte* g_StrNITFFieldTypeConditional = NewNativeConstant("C");
        private static unsafe byte* g_StrNITFFieldTypeConditionalSpaceOK = NewNativeConstant("<C>");
        /// <summary>
        /// The XmlOutput forms hold the SpaceOK markers with &lt; and &gt; written as the XML
        /// entities &amp;lt; and &amp;gt;.
        /// </summary>
        private static unsafe byte* g_StrNITFFieldTypeConditionalSpaceOKXmlOutput = NewNativeConstant("&lt;C&gt;");
        private static unsafe byte* g_StrNITFFieldTypeOptional = NewNativeConstant("O");
        private static unsafe byte* g_StrNITFFieldTypeRequired = NewNativeConstant("R");
        private static unsafe byte* g_StrNITFFieldTypeRequiredSpaceOK = NewNativeConstant("<R>");
        private static unsafe byte* g_StrNITFFieldTypeRequiredSpaceOKXmlOutput = NewNativeConstant("&lt;R&gt;");
        private static unsafe byte* g_StrNITFFieldTypeUnknown = NewNativeConstant("Unknown");
        private static unsafe byte* g_StrNITFHeaderDataExtensionSegment = NewNativeConstant("Data Extension Segment");
        private static unsafe byte* g_StrNITFHeaderGraphicSegment = NewNativeConstant("Graphic Segment");
        /// <summary>
        /// Header ID texts of the three file versions, nine characters each plus the terminating
        /// NUL.
        /// </summary>
        private static unsafe byte* g_StrNITFHeaderIDNITF20 = NewNativeConstant("NITF02.00");
        private static unsafe byte* g_StrNITFHeaderIDNITF21 = NewNativeConstant("NITF02.10");
        private static unsafe byte* g_StrNITFHeaderIDNSIF10 = NewNativeConstant("NSIF01.00");
        private static unsafe byte* g_StrNITFHeaderImageSegment = NewNativeConstant("Image Segment");
        private static unsafe byte* g_StrNITFHeaderLabelSegment = NewNativeConstant("Label Segment");
        private static unsafe byte* g_StrNITFHeaderNITFFileHeader = NewNativeConstant("NITF File Header");
        private static unsafe byte* g_StrNITFHeaderReservedExtensionSegment = NewNativeConstant("Reserved Extension Segment");
        private static unsafe byte* g_StrNITFHeaderReservedSegment = NewNativeConstant("Reserved Segment");
        private static unsafe byte* g_StrNITFHeaderSymbolSegment = NewNativeConstant("Symbol Segment");
        private static unsafe byte* g_StrNITFHeaderTaggedRecordExtension = NewNativeConstant("Tagged Record Extension");
        private static unsafe byte* g_StrNITFHeaderTextSegment = NewNativeConstant("Text Segment");
        /// <summary>
        /// Spelled-out classification names; the one-letter codes matching them follow further
        /// down.
        /// </summary>
        private static unsafe byte* g_StrSCConfidential = NewNativeConstant("CONFIDENTIAL");
        private static unsafe byte* g_StrSCRestricted = NewNativeConstant("RESTRICTED");
        private static unsafe byte* g_StrSCSecret = NewNativeConstant("SECRET");
        private static unsafe byte* g_StrSCTopSecret = NewNativeConstant("TOP SECRET");
        private static unsafe byte* g_StrSCUnclassified = NewNativeConstant("UNCLASSIFIED");
        private static unsafe byte* g_StrSCUnknown = NewNativeConstant("UNKNOWN");
        private static unsafe byte* g_StrSecurityClassificationConfidential = NewNativeConstant("C");
        private static unsafe byte* g_StrSecurityClassificationRestricted = NewNativeConstant("R");
        private static unsafe byte* g_StrSecurityClassificationSecret = NewNativeConstant("S");
        private static unsafe byte* g_StrSecurityClassificationTopSecret = NewNativeConstant("T");
        private static unsafe byte* g_StrSecurityClassificationUnclassified = NewNativeConstant("U");
        private static unsafe byte* g_StrSupportedISDRasterFormatNITF = NewNativeConstant("NITF");
        private static unsafe byte* g_StrSupportedISDRasterFormatTFRD = NewNativeConstant("TFRD");
        /// <summary>
        /// Holds the same "UNKNOWN" text as g_StrSCUnknown but in its own allocation.
        /// </summary>
        private static unsafe byte* g_StrUpperUnknown = NewNativeConstant("UNKNOWN");

        #endregion //Native constants

        /// <summary>
        /// The handler matches EventHandler's (object, EventArgs) signature, so one method can
        /// serve every teardown event it is registered for.
        /// </summary>
        static ISDModelCnst()
        {
            ModuleUninitializer._ModuleUninitializer.AddHandler(new EventHandler(DeleteNativeConstants));
        }

        /// <summary>
        /// StringToHGlobalAnsi allocates the string's length plus one byte for the terminating NUL.
        /// For example, "TRE" takes 4 bytes and "N/A" takes 4. Characters missing from the system
        /// ANSI code page are not kept as they are, but every value passed here is plain ASCII. A
        /// null aValue gives IntPtr.Zero, which becomes a null pointer that DeleteNativeConstant
        /// skips. The block must be released with FreeHGlobal.
        /// </summary>
        private static unsafe byte* NewNativeConstant(String aValue)
        {
            return (byte*) Marshal.StringToHGlobalAnsi(aValue);
        }

        /// <summary>
        /// Frees one constant and clears its field, so a second call does nothing.
        /// </summary>
        private static unsafe void DeleteNativeConstant(ref byte* aConstant)
        {
            // A null pointer means the constant was already freed or never allocated, so nothing
            // is released twice.
            if (aConstant != null)
            {
                // FreeHGlobal is the counterpart of the StringToHGlobalAnsi allocation made in
                // NewNativeConstant.
                Marshal.FreeHGlobal((IntPtr) aConstant);
                // Because the pointer is passed by ref, this clears the static field itself and
                // not a copy.
                aConstant = null;
            }
        }

        /// <summary>
        /// Hooked to both the domain unload and the process exit, so it bears a second call.
        /// </summary>
        private static unsafe void DeleteNativeConstants(object aSource, EventArgs aArguments)
        {
            // The constants do not depend on each other, so the order of these calls does not
            // matter. After this method runs, any code that reads one of these fields sees a null
            // pointer instead of the string.
            DeleteNativeConstant(ref g_StrKeyCSMNITFMetadataDataExtensionSegment);
            DeleteNativeConstant(ref g_StrKeyCSMNITFMetadataGraphicSegment);
            DeleteNativeConstant(ref g_StrKeyCSMNITFMetadataImageSegment);
            DeleteNativeConstant(ref g_StrKeyCSMNITFMetadataLabelSegment);
            DeleteNativeConstant(ref g_StrKeyCSMNITFMetadataNITFFileHeader);
            DeleteNativeConstant(ref g_StrKeyCSMNITFMetadataReservedExtensionSegment);
            DeleteNativeConstant(ref g_StrKeyCSMNITFMetadataReservedSegment);
            DeleteNativeConstant(ref g_StrKeyCSMNITFMetadataSymbolSegment);
            DeleteNativeConstant(ref g_StrKeyCSMNITFMetadataTextSegment);
            DeleteNativeConstant(ref g_StrKeyTRE);
            DeleteNativeConstant(ref g_StrNA);
            DeleteNativeConstant(ref g_StrNITFFieldTypeConditional);
            DeleteNativeConstant(ref g_StrNITFFieldTypeConditionalSpaceOK);
            DeleteNativeConstant(ref g_StrNITFFieldTypeConditionalSpaceOKXmlOutput);
            DeleteNativeConstant(ref g_StrNITFFieldTypeOptional);
            DeleteNativeConstant(ref g_StrNITFFieldTypeRequired);
            DeleteNativeConstant(ref g_StrNITFFieldTypeRequiredSpaceOK);
            DeleteNativeConstant(ref g_StrNITFFieldTypeRequiredSpaceOKXmlOutput);
            DeleteNativeConstant(ref g_StrNITFFieldTypeUnknown);
            DeleteNativeConstant(ref g_StrNITFHeaderDataExtensionSegment);
            DeleteNativeConstant(ref g_StrNITFHeaderGraphicSegment);
            DeleteNativeConstant(ref g_StrNITFHeaderIDNITF20);
            DeleteNativeConstant(ref g_StrNITFHeaderIDNITF21);
            DeleteNativeConstant(ref g_StrNITFHeaderIDNSIF10);
            DeleteNativeConstant(ref g_StrNITFHeaderImageSegment);
            DeleteNativeConstant(ref g_StrNITFHeaderLabelSegment);
            DeleteNativeConstant(ref g_StrNITFHeaderNITFFileHeader);
            DeleteNativeConstant(ref g_StrNITFHeaderReservedExtensionSegment);
            DeleteNativeConstant(ref g_StrNITFHeaderReservedSegment);
            DeleteNativeConstant(ref g_StrNITFHeaderSymbolSegment);
            DeleteNativeConstant(ref g_StrNITFHeaderTaggedRecordExtension);
            DeleteNativeConstant(ref g_StrNITFHeaderTextSegment);
            DeleteNativeConstant(ref g_StrSCConfidential);
            DeleteNativeConstant(ref g_StrSCRestricted);
            DeleteNativeConstant(ref g_StrSCSecret);
            DeleteNativeConstant(ref g_StrSCTopSecret);
            DeleteNativeConstant(ref g_StrSCUnclassified);
            DeleteNativeConstant(ref g_StrSCUnknown);
            DeleteNativeConstant(ref g_StrSecurityClassificationConfidential);
            DeleteNativeConstant(ref g_StrSecurityClassificationRestricted);
            DeleteNativeConstant(ref g_StrSecurityClassificationSecret);
            DeleteNativeConstant(ref g_StrSecurityClassificationTopSecret);
            DeleteNativeConstant(ref g_StrSecurityClassificationUnclassified);
            // The raster format names are freed like the rest, even though they are only four
            // letters each.
            DeleteNativeConstant(ref g_StrSupportedISDRasterFormatNITF);
            DeleteNativeConstant(ref g_StrSupportedISDRasterFormatTFRD);
            DeleteNativeConstant(ref g_StrUpperUnknown);
        }
    }
}
