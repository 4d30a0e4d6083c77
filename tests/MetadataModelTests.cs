/*
 * Reads the metadata models of generated NITF files through GetMetadataModels and checks each
 * segment kind's field tables, binary fields and TREs. Files come from NITFFileBuilder and are
 * opened with ISDModelFactory.CreateISDModel at image segment 0, and each test disposes its model
 * through a using declaration. A kind that the file's version has but the file lacks gives an
 * empty list. A kind the version lacks, or an unknown key, gives null; the 2.1 and 2.0 tests both
 * check this rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.SensorModel.CSM.Model;
using Xunit;

namespace SupportDataModels.Tests
{
    /// <summary>
    /// OpenSample21 rewrites sample21.ntf on every call, so each test works on a fresh model;
    /// because tests run one at a time, no two tests write the file at once.
    /// </summary>
    public class MetadataModelTests
    {
        /// <summary>
        /// A 2.1 file with every kind it may hold: a header TRE, an image with RPC00B, a generic TRE and an
        /// overflow TRE in a TRE_OVERFLOW DES, a graphic, a text, a second DES and a RES. The README's example reads it.
        /// </summary>
        private static ImageSupportDataModel OpenSample21()
            => ISDModelFactory.CreateISDModel(new NITFFileBuilder { HeaderTREs = NITFFileBuilder.TRE("ZZHDR1", "header") }
                .Image("VIS", aTREs: NITFFileBuilder.RPC00B("0000.50", "0000.00") + NITFFileBuilder.TRE("ZZTEST", "bin\u0001"), aOverflow: 1)
                .Graphic().Text().DES("TRE_OVERFLOW", aArea: "IXSHD", aItem: 1, aData: NITFFileBuilder.TRE("ZZOVER", "overflow")).DES("PLAIN_DES").RES()
                .Write("sample21.ntf"), 0);

        /// <summary>
        /// Fails the test unless the key yields exactly one model, and returns that model as a
        /// NITFMetadataModel.
        /// </summary>
        private static NITFMetadataModel Single(ImageSupportDataModel aModel, String aKey)
            => (NITFMetadataModel)Assert.Single(aModel.GetMetadataModels(aKey));

        /// <summary>
        /// Calls GetMatadata, which fills ten ref outputs and must return true, and returns only
        /// the seven tables the tests inspect; values are read through GetMetadataValue instead.
        /// </summary>
        private static (Dictionary<String, Boolean> Editable, Dictionary<String, Int32> ActualSizes, Dictionary<String, Int32> Sizes,
            Dictionary<String, String> Types, List<String> Names, List<String> Tags, List<String> Ordered) Metadata(NITFMetadataModel aModel)
        {
            Dictionary<String, Boolean> editable = null;
            Dictionary<String, Int32> actualSizes = null, sizes = null;
            Dictionary<String, String> types = null, values = null;
            List<String> descriptions = null, names = null, tags = null, ordered = null;
            String dataType = null;
            Assert.True(aModel.GetMatadata(ref editable, ref actualSizes, ref sizes, ref types, ref values, ref descriptions, ref names,
                ref tags, ref ordered, ref dataType));
            return (editable, actualSizes, sizes, types, names, tags, ordered);
        }

        [Fact]
        public void MetadataModelsOfEveryKindInA21File()
        {
            using ImageSupportDataModel model = OpenSample21();
            // The header's type is its spaced display name, and its version is the header's file
            // type and version text.
            NITFMetadataModel header = Single(model, "NITFFileHeader");
            var fields = Metadata(header);
            Assert.Equal(("NITF File Header", "NITFFileHeader", "NITF02.10"), (header.GetMetadataType(), header.GetMetadataTypeKey(), header.GetNITFFileVersion()));
            // Names and Tags are parallel lists, so a tag's index gives its display name.
            Assert.Equal("File Title", fields.Names[fields.Tags.IndexOf("FTITLE")]);
            // Tags are trimmed, so " FTITLE " finds FTITLE.
            Assert.Equal("Test file", header.GetMetadataValue(" FTITLE "));
            // Sizes holds the field width and ActualSizes the length of the value: the builder
            // pads the 9-character "Test file" to 80.
            Assert.Equal((80, 9), (fields.Sizes["FTITLE"], fields.ActualSizes["FTITLE"]));
            // Field types use the constants: "R" for required, "<R>" for required with spaces
            // allowed, and "C" for the nested NUMI.LISH001.
            Assert.Equal(("R", "<R>", "C"), (fields.Types["FHDR"], fields.Types["FTITLE"], fields.Types["NUMI.LISH001"]));
            // Of these three fields, only FTITLE is editable.
            Assert.Equal((false, false, true), (fields.Editable["FHDR"], fields.Editable["NUMI.LISH001"], fields.Editable["FTITLE"]));
            Assert.Contains("NUMI.LISH001", fields.Tags);
            // Ordered lists exactly the top-level tags, in Tags order; nested tags such as
            // NUMI.LISH001, whose names contain a dot, are left out.
            Assert.Equal(fields.Tags.Where(t => !t.Contains('.')), fields.Ordered);
            // Binary fields are returned as upper-case hex, two digits per byte: the three bytes
            // the builder writes before the originator come back as "FF8000".
            Assert.Equal(new[] { "FBKGC" }, header.GetBinaryFieldList());
            Assert.Equal("FF8000", header.GetMetadataValue("FBKGC"));
            // The raw stream is the header text as read, so it starts with the version field.
            Assert.StartsWith("NITF02.10", header.GetRawDataStream());
            // The description is the display name followed by the raw stream's length in bytes.
            Assert.Equal($"NITF File Header, {header.GetRawDataStream().Length} bytes", header.GetRawDataStreamDescription());

            NITFMetadataModel image = Single(model, "ImageSegment");
            // Per-band fields are nested under NBANDS with the band number appended, and the
            // image's two LUT bytes come back as the hex "00FF".
            Assert.Equal("M", image.GetMetadataValue("NBANDS.IREPBAND1"));
            Assert.Equal("00FF", image.GetMetadataValue("NBANDS.LUTD11"));
            Assert.Equal(new[] { "NBANDS.LUTD11" }, image.GetBinaryFieldList());
            Assert.StartsWith("Image Segment subheader, ", image.GetRawDataStreamDescription());
            // For each remaining kind, the test checks the expected count, display name and key,
            // all tagged with the 2.1 version; the two DES are the overflow DES and PLAIN_DES.
            foreach (var (key, type, count) in new[] { ("GraphicSegment", "Graphic Segment", 1), ("TextSegment", "Text Segment", 1),
                ("DataExtensionSegment", "Data Extension Segment", 2), ("ReservedExtensionSegment", "Reserved Extension Segment", 1) })
            {
                List<ISDMetadataModel> segments = model.GetMetadataModels(key);
                Assert.Equal(count, segments.Count);
                Assert.All(segments.Cast<NITFMetadataModel>(), segment => Assert.Equal((type, key, "NITF02.10"),
                    (segment.GetMetadataType(), segment.GetMetadataTypeKey(), segment.GetNITFFileVersion())));
            }
            // Models come back in file order, so the last DES is the one added last.
            Assert.Equal("PLAIN_DES", model.GetMetadataModels("DataExtensionSegment").Cast<NITFMetadataModel>().Last().GetMetadataValue("DESID"));
            // 2.1 has reserved segments but this file has none, giving an empty list; labels do
            // not exist in 2.1 and an unknown key names no kind, so both give null.
            Assert.Empty(model.GetMetadataModels("ReservedSegment"));
            Assert.Null(model.GetMetadataModels("LabelSegment"));
            Assert.Null(model.GetMetadataModels("NoSuchKind"));
        }

        /// <summary>
        /// In a 2.0 file, the builder's Graphic() writes a symbol segment, so symbols and labels
        /// are present and graphics are absent.
        /// </summary>
        [Fact]
        public void LabelAndSymbolModelsOfA20File()
        {
            using ImageSupportDataModel model = ISDModelFactory.CreateISDModel(
                new NITFFileBuilder("NITF02.00").Image("VIS").Graphic().Label().Write("sample20.ntf"), 0);
            NITFMetadataModel symbol = Single(model, "SymbolSegment"), label = Single(model, "LabelSegment");
            Assert.Equal(("Symbol Segment", "SymbolSegment", "NITF02.00"), (symbol.GetMetadataType(), symbol.GetMetadataTypeKey(), symbol.GetNITFFileVersion()));
            // The symbol's one-entry colour LUT is read back as hex.
            Assert.Equal("FF0000", symbol.GetMetadataValue("DLUT"));
            Assert.Equal(("Label Segment", "LabelSegment", "NITF02.00"), (label.GetMetadataType(), label.GetMetadataTypeKey(), label.GetNITFFileVersion()));
            // The label colour fields are binary and are listed in subheader order; LTC's three
            // 0xFF bytes give "FFFFFF".
            Assert.Equal(new[] { "LTC", "LBC" }, label.GetBinaryFieldList());
            Assert.Equal("FFFFFF", label.GetMetadataValue("LTC"));
            // Graphics do not exist in 2.0, so the result is null; texts do exist but this file
            // has none, so the result is an empty list.
            Assert.Null(model.GetMetadataModels("GraphicSegment"));
            Assert.Empty(model.GetMetadataModels("TextSegment"));
        }

        /// <summary>
        /// GetMetadataModels returns a new list on each call, missing or blank tags give null, and
        /// Cleanup empties a segment model.
        /// </summary>
        [Fact]
        public void ListsAreCopiesAndMissingTagsOrCleanedModelsGiveNull()
        {
            using ImageSupportDataModel model = OpenSample21();
            // Clearing the returned lists must not touch the model, since Single still finds one
            // text and one graphic; the padded key is trimmed just as tags are.
            model.GetMetadataModels(" TextSegment ").Clear();
            model.GetMetadataModels("GraphicSegment").Clear();
            // The cast shows that text segments use NITFMetadataModelStdDataSegment, the type that
            // carries TRE lists.
            NITFMetadataModelStdDataSegment text = (NITFMetadataModelStdDataSegment)Single(model, "TextSegment");
            Single(model, "GraphicSegment");
            // COMRAT is not a tag of this text subheader, and blank or null tags also give null
            // rather than an exception.
            Assert.Null(text.GetMetadataValue("COMRAT"));
            Assert.Null(text.GetMetadataValue("  "));
            Assert.Null(text.GetMetadataValue(null));

            // After Cleanup, the TRE getter returns false and sets the caller's list to null, even
            // when a non-null list was passed in, and values read as null.
            text.Cleanup();
            List<NITFMetadataModelTRE> tres = new List<NITFMetadataModelTRE>();
            Assert.False(text.GetAllNITFMetadataModelTREs(ref tres));
            Assert.Null(tres);
            Assert.Null(text.GetMetadataValue("TE"));
        }

        [Fact]
        public void TREsOfTheHeaderAndOfASegmentWithItsOverflow()
        {
            using ImageSupportDataModel model = OpenSample21();
            var header = (NITFMetadataModelStdDataSegment)Single(model, "NITFFileHeader");
            var image = (NITFMetadataModelStdDataSegment)Single(model, "ImageSegment");
            List<NITFMetadataModelTRE> tres = null;
            // The same ref list is reused, and each call replaces it with the TREs of that
            // segment.
            Assert.True(header.GetAllNITFMetadataModelTREs(ref tres));
            // The header lists only its own TRE; the image's TREs are kept separately.
            Assert.Equal("ZZHDR1", Assert.Single(tres).GetTRECERETag());
            Assert.True(image.GetAllNITFMetadataModelTREs(ref tres));
            // Image TREs are listed in file order, without the one held in the overflow DES.
            Assert.Equal(new[] { "RPC00B", "ZZTEST" }, tres.Select(t => t.GetTRECERETag()));

            NITFMetadataModelTRE rpc = tres[0];
            // RPC00B is a known TRE, so it is parsed into named fields rather than kept as generic
            // data.
            Assert.True(rpc.IsTRE());
            Assert.False(rpc.IsGenericTRE() || rpc.IsGenericData());
            Assert.Equal(new[] { "Controlled Extension", "Rapid Positioning Capability", "STDI-0002 Appendix E", "RPC00B", "U" },
                new[] { rpc.GetTREType(), rpc.GetTREDescription(), rpc.GetTRERegistrationGroup(), rpc.GetTREName(), rpc.GetSecurityClassification() });
            // A TRE's metadata type is its tag and its key is "TRE"; it has no file version
            // ("N/A"), and its type code is 1, against 0 for the image segment at the end.
            Assert.Equal(("RPC00B", "TRE", "N/A", 1), (rpc.GetMetadataType(), rpc.GetMetadataTypeKey(), rpc.GetNITFFileVersion(), rpc.GetMetadataTypeCode()));
            // ERR_BIAS holds the builder's argument, while SAMP_DEN_COEFF20 is read from the zero
            // padding the builder adds.
            Assert.Equal("0000.50", rpc.GetMetadataValue("ERR_BIAS"));
            Assert.Equal("000000000000", rpc.GetMetadataValue("SAMP_DEN_COEFF20"));
            // The 1052 bytes are the whole TRE: an 11-character tag and length header plus 1 + 7 +
            // 7 + 1026 = 1041 data characters.
            Assert.Equal("Tagged Record Extension RPC00B, 1052 bytes", rpc.GetRawDataStreamDescription());

            NITFMetadataModelTRE generic = tres[1];
            // ZZTEST is not a known TRE, so it stays generic: it has no TRE type, and its bytes
            // form one CEDATA field.
            Assert.True(generic.IsGenericTRE() && generic.IsGenericData());
            Assert.Null(generic.GetTREType());
            // CEDATA is binary here, so its four bytes come back as eight hex digits.
            Assert.Equal("62696E01", generic.GetMetadataValue("CEDATA"));
            Assert.Equal(new[] { "CEDATA" }, generic.GetBinaryFieldList());

            // Overflow TREs are fetched separately; the image's overflow number 1 matches DES item
            // 1, whose data holds ZZOVER.
            Assert.True(image.GetAllNITFMetadataModelOverflowTREs(ref tres));
            NITFMetadataModelTRE overflow = Assert.Single(tres);
            // Unlike ZZTEST's data, this CEDATA comes back as plain text.
            Assert.Equal(("ZZOVER", "overflow"), (overflow.GetTRECERETag(), overflow.GetMetadataValue("CEDATA")));
            Assert.Equal(0, image.GetMetadataTypeCode());
        }
    }
}
