/*
 * Unit tests for four parts of the support data library, each in its own xUnit class. They cover
 * the plug-in description model and how its setters trim, store or refuse values, and the fixed
 * strings and version numbers of the constants class. They also cover a small derived TFRD model,
 * checking what its base reports and what Dispose resets, and the freeing of a native error string
 * returned by a failed NITF read. Each test builds its own objects, so the only state shared
 * between classes is the factory state named in the assembly attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ESRI.SensorModel.CSM.Model;
using ESRI.SensorModel.CSM.Model.Util;
using Xunit;

// The factory's messages and the classification level are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SupportDataModels.Tests
{
    /// <summary>
    /// Covers CsmPluginInfoModel: its defaults, the trimming setters, the copy returned for the
    /// model name list, and what Cleanup resets.
    /// </summary>
    public class PluginInfoTests
    {
        [Fact]
        public void DescribesAPluginAndCleansUp()
        {
            // A fresh model reports "UNKNOWN" for category and type, while other text fields start
            // out null or empty, as the next test shows.
            CsmPluginInfoModel info = new CsmPluginInfoModel();
            Assert.Equal("UNKNOWN", info.GetSensorCategory());
            Assert.Equal("UNKNOWN", info.GetSensorType());
            // Setters trim surrounding white space before storing and return true on success, so "
            // RPC plug-in  " is read back as "RPC plug-in".
            Assert.True(info.SetPluginName("  RPC plug-in  "));
            Assert.Equal("RPC plug-in", info.GetPluginName());
            Assert.True(info.SetSensorCategory(" Frame "));
            Assert.Equal("Frame", info.GetSensorCategory());
            Assert.True(info.SetSensorModelNames(new List<String> { " RPC ", "RSM" }));
            // GetAllSensorModelNames hands out a copy: adding "copy only" to it leaves the stored
            // list at two names, as the next two asserts check.
            info.GetAllSensorModelNames().Add("copy only");
            Assert.Equal(new[] { "RPC", "RSM" }, info.GetAllSensorModelNames());
            Assert.Equal(2, info.GetNumOfSensorModels());

            // Cleanup leaves the model name list empty rather than null, clears the plug-in name
            // to null and puts the category back to "UNKNOWN".
            info.Cleanup();
            Assert.Empty(info.GetAllSensorModelNames());
            Assert.Null(info.GetPluginName());
            Assert.Equal("UNKNOWN", info.GetSensorCategory());
        }

        /// <summary>
        /// Each setter has its own rule for blank or null input, and in every case here a refused
        /// value leaves the stored one unchanged.
        /// </summary>
        [Fact]
        public void BlankValuesAreStoredOrRefusedAsEachSetterSays()
        {
            CsmPluginInfoModel info = new CsmPluginInfoModel();
            // Before any names are set, the list getter returns null rather than the empty list
            // seen after Cleanup.
            Assert.Null(info.GetAllSensorModelNames());
            // A blank description is accepted (true) but stored as null.
            Assert.True(info.SetDescription("   "));
            Assert.Null(info.GetDescription());
            // A blank library directory is refused, and the getter keeps its initial empty string.
            Assert.False(info.SetLibraryDirectory("  "));
            Assert.Equal("", info.GetLibraryDirectory());
            Assert.False(info.SetManufacturer(null));
            Assert.Null(info.GetManufacturer());
            Assert.True(info.SetSensorType("SAR"));
            // A blank sensor type is refused, and the earlier "SAR" stays.
            Assert.False(info.SetSensorType(" "));
            Assert.Equal("SAR", info.GetSensorType());
            // A blank entry makes the call fail, yet names before it are kept: "A" is stored,
            // while "B" after the blank is not.
            Assert.False(info.SetSensorModelNames(new List<String> { "A", " ", "B" }));
            Assert.Equal(new[] { "A" }, info.GetAllSensorModelNames());
            // An empty list is refused and leaves the earlier "A" in place.
            Assert.False(info.SetSensorModelNames(new List<String>()));
            Assert.Equal(new[] { "A" }, info.GetAllSensorModelNames());
        }
    }

    /// <summary>
    /// Pins the exact text and numbers of ISDModelCnst, so a changed constant fails here; the
    /// metadata and open-file tests compare against the same literals.
    /// </summary>
    public class ConstantsTests
    {
        [Fact]
        public void ConstantsHoldTheirValues()
        {
            // Metadata keys are segment names without spaces, and the StrNITFHeader values below
            // are the spaced display names; MetadataModelTests reads each pair back from
            // GetMetadataTypeKey and GetMetadataType.
            Assert.Equal("NITFFileHeader", ISDModelCnst.StrKeyCSMNITFMetadataNITFFileHeader());
            Assert.Equal("ImageSegment", ISDModelCnst.StrKeyCSMNITFMetadataImageSegment());
            Assert.Equal("GraphicSegment", ISDModelCnst.StrKeyCSMNITFMetadataGraphicSegment());
            Assert.Equal("LabelSegment", ISDModelCnst.StrKeyCSMNITFMetadataLabelSegment());
            Assert.Equal("SymbolSegment", ISDModelCnst.StrKeyCSMNITFMetadataSymbolSegment());
            Assert.Equal("TextSegment", ISDModelCnst.StrKeyCSMNITFMetadataTextSegment());
            Assert.Equal("DataExtensionSegment", ISDModelCnst.StrKeyCSMNITFMetadataDataExtensionSegment());
            Assert.Equal("ReservedExtensionSegment", ISDModelCnst.StrKeyCSMNITFMetadataReservedExtensionSegment());
            Assert.Equal("ReservedSegment", ISDModelCnst.StrKeyCSMNITFMetadataReservedSegment());
            Assert.Equal("TRE", ISDModelCnst.StrKeyTRE());
            Assert.Equal("NITF File Header", ISDModelCnst.StrNITFHeaderNITFFileHeader());
            Assert.Equal("Image Segment", ISDModelCnst.StrNITFHeaderImageSegment());
            Assert.Equal("Graphic Segment", ISDModelCnst.StrNITFHeaderGraphicSegment());
            Assert.Equal("Label Segment", ISDModelCnst.StrNITFHeaderLabelSegment());
            Assert.Equal("Symbol Segment", ISDModelCnst.StrNITFHeaderSymbolSegment());
            Assert.Equal("Text Segment", ISDModelCnst.StrNITFHeaderTextSegment());
            Assert.Equal("Data Extension Segment", ISDModelCnst.StrNITFHeaderDataExtensionSegment());
            Assert.Equal("Reserved Extension Segment", ISDModelCnst.StrNITFHeaderReservedExtensionSegment());
            Assert.Equal("Reserved Segment", ISDModelCnst.StrNITFHeaderReservedSegment());
            Assert.Equal("Tagged Record Extension", ISDModelCnst.StrNITFHeaderTaggedRecordExtension());
            Assert.Equal("NITF02.00", ISDModelCnst.StrNITFHeaderIDNITF20());
            Assert.Equal("NITF02.10", ISDModelCnst.StrNITFHeaderIDNITF21());
            Assert.Equal("NSIF01.00", ISDModelCnst.StrNITFHeaderIDNSIF10());
            // The single-letter classification codes come first, then the spelled-out levels that
            // GetHighestClassificationLevel reports.
            Assert.Equal("U", ISDModelCnst.StrSecurityClassificationUnclassified());
            Assert.Equal("R", ISDModelCnst.StrSecurityClassificationRestricted());
            Assert.Equal("C", ISDModelCnst.StrSecurityClassificationConfidential());
            Assert.Equal("S", ISDModelCnst.StrSecurityClassificationSecret());
            Assert.Equal("T", ISDModelCnst.StrSecurityClassificationTopSecret());
            Assert.Equal("UNCLASSIFIED", ISDModelCnst.StrSCUnclassified());
            Assert.Equal("RESTRICTED", ISDModelCnst.StrSCRestricted());
            Assert.Equal("CONFIDENTIAL", ISDModelCnst.StrSCConfidential());
            Assert.Equal("SECRET", ISDModelCnst.StrSCSecret());
            Assert.Equal("TOP SECRET", ISDModelCnst.StrSCTopSecret());
            Assert.Equal("UNKNOWN", ISDModelCnst.StrSCUnknown());
            Assert.Equal("R", ISDModelCnst.StrNITFFieldTypeRequired());
            Assert.Equal("<R>", ISDModelCnst.StrNITFFieldTypeRequiredSpaceOK());
            // The XmlOutput forms are the "<R>" and "<C>" markers with their angle brackets
            // written as XML character entities.
            Assert.Equal("&lt;R&gt;", ISDModelCnst.StrNITFFieldTypeRequiredSpaceOKXmlOutput());
            Assert.Equal("C", ISDModelCnst.StrNITFFieldTypeConditional());
            Assert.Equal("<C>", ISDModelCnst.StrNITFFieldTypeConditionalSpaceOK());
            Assert.Equal("&lt;C&gt;", ISDModelCnst.StrNITFFieldTypeConditionalSpaceOKXmlOutput());
            Assert.Equal("O", ISDModelCnst.StrNITFFieldTypeOptional());
            Assert.Equal("Unknown", ISDModelCnst.StrNITFFieldTypeUnknown());
            Assert.Equal("NITF", ISDModelCnst.StrSupportedISDRasterFormatNITF());
            Assert.Equal("TFRD", ISDModelCnst.StrSupportedISDRasterFormatTFRD());
            Assert.Equal("UNKNOWN", ISDModelCnst.StrUpperUnknown());
            Assert.Equal("N/A", ISDModelCnst.StrNA());
            // Version numbers in one array: 20, 21 and 10 for the three versions, 0 for
            // uninitialized and -1 for unknown.
            Assert.Equal(new[] { 20, 21, 10, 0, -1 }, new[] { ISDModelCnst.IntNITFVersionNumber20(), ISDModelCnst.IntNITFVersionNumber21(),
                ISDModelCnst.IntNSIFVersionNumber10(), ISDModelCnst.IntNITFVersionNumberUninitialized(), ISDModelCnst.IntNITFVersionNumberUnknown() });
        }
    }

    /// <summary>
    /// Checks the base TFRD behaviour through a subclass that supplies only stub image segment
    /// members.
    /// </summary>
    public class TFRDModelTests
    {
        /// <summary>A caller's TFRD model: ISDModelTFRD leaves the image segment members to it.</summary>
        private sealed class TFRDModel : ISDModelTFRD
        {
            /// <summary>
            /// Writes the base class fields directly, so the test can see Dispose clear state that
            /// was never set through a setter.
            /// </summary>
            internal TFRDModel(String aCompressionType)
            {
                m_dataCompressionType = aCompressionType;
                m_initialized = true;
            }

            /// <summary>
            /// The stubs return null, -1 or false; the test calls none of them.
            /// </summary>
            public override String GetImageIdentifier(int aImageSegmentIdx) => null;
            public override int GetImageSegmentIndex(String aUniqueImageSegmentID) => -1;
            public override String GetSensorType(int aImageSegmentIdx) => null;
            public override String GetSensorType(String aImageUniqueID) => null;
            public override bool GetMensurationCapabilities(ref bool a, ref bool b, ref bool c, ref bool d, ref bool e, String f, String g) => false;
            public override bool GetMensurationCapabilities(ref bool a, ref bool b, ref bool c, ref bool d, ref bool e, int f, String g) => false;
        }

        [Fact]
        public void DerivedTFRDModelKeepsItsStateUntilCleanup()
        {
            // The model reports "TFRD" and has no image segment metadata, even though it is marked
            // initialized.
            TFRDModel model = new TFRDModel("JPEG");
            Assert.Equal("TFRD", model.GetFileTypeAndVersion());
            Assert.Null(model.GetMetadataModels(ISDModelCnst.StrKeyCSMNITFMetadataImageSegment()));
            Assert.Equal("JPEG", model.GetDataCompressionType());
            Assert.True(model.IsInitialized());

            // Dispose clears the compression type, drops the initialized flag and resets the
            // current image segment to -1.
            model.Dispose();
            Assert.Null(model.GetDataCompressionType());
            Assert.False(model.IsInitialized());
            Assert.Equal(-1, model.GetCurrentImageSegment());
        }
    }

    /// <summary>
    /// Checks that DeleteCString frees a native string returned by the reader and leaves the
    /// caller's pointer null.
    /// </summary>
    public class CStringTests
    {
        [Fact]
        public unsafe void DeleteCStringFreesANativeStringAndClearsThePointer()
        {
            // Both out pointers start null, so the asserts can tell whether the reader set them.
            sbyte* error = null, warning = null;
            String missing = Path.Combine(AppContext.BaseDirectory, "nitf", "no-such-file.ntf");
            // Reading a file that does not exist gives no support data and returns a native error
            // string through the error pointer.
            Assert.True(NITFSupportData.readImageSupportData(missing, 0, &error, &warning) == null);
            Assert.True(error != null);

            // DeleteCString takes the address of the pointer, so it can free the string and write
            // null back into the caller's variable.
            CppCLIGenericUtil.DeleteCString(&error);
            Assert.True(error == null);
            // Calling it on a pointer that may already be null, and with a null address, must not
            // throw; afterwards warning is null in either case.
            CppCLIGenericUtil.DeleteCString(&warning);
            CppCLIGenericUtil.DeleteCString(null);
            Assert.True(warning == null);
        }
    }
}
