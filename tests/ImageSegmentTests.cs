/*
 * Builds NITF files with NITFFileBuilder, opens each at image segment 0 through ISDModelFactory,
 * and checks the model's per-image-segment queries: identifiers, indexes, sensor types, cloud
 * cover and the mensuration capabilities of the RPC sensor model. Each test disposes its model
 * with using.
 */
using System;
using System.Linq;
using ESRI.SensorModel.CSM.Model;
using Xunit;

namespace SupportDataModels.Tests
{
    public class ImageSegmentTests
    {
        /// <summary>
        /// Six false values are the expected answer of a failed capability query, since Mensuration
        /// starts every flag as true.
        /// </summary>
        private static readonly bool[] s_none = new bool[6];

        /// <summary>
        /// Only the first of the four image segments carries an RPC00B, and its first error value
        /// is nonzero.
        /// </summary>
        private static ImageSupportDataModel OpenFourImages()
            => ISDModelFactory.CreateISDModel(new NITFFileBuilder().Image("VIS", aTREs: NITFFileBuilder.RPC00B("0000.50", "0000.00"))
                .Image("SAR").Image("CLOUD").Image("IR").Write("four-images.ntf"), 0);

        /// <summary>The result, then error propagation, monoscopic, multiscopic, shadow and stereoscopic.</summary>
        private static bool[] Mensuration(ImageSupportDataModel aModel, Object aImageSegment, String aSensorModel)
        {
            // Starting every flag as true shows which flags the call set to false and which it
            // left alone.
            bool error = true, mono = true, multi = true, shadow = true, stereo = true;
            // A string argument selects the segment by identifier and anything else by index, so
            // callers must pass a string or an int.
            bool result = aImageSegment is String id
                ? aModel.GetMensurationCapabilities(ref error, ref mono, ref multi, ref shadow, ref stereo, id, aSensorModel)
                : aModel.GetMensurationCapabilities(ref error, ref mono, ref multi, ref shadow, ref stereo, (int)aImageSegment, aSensorModel);
            return new[] { result, error, mono, multi, shadow, stereo };
        }

        [Fact]
        public void ImageSegmentsByIndexAndIdentifier()
        {
            using ImageSupportDataModel model = OpenFourImages();
            String first = model.GetImageIdentifier(0), second = model.GetImageIdentifier(1);
            Assert.NotEqual(first, second);
            Assert.Equal(0, model.GetImageSegmentIndex(first));
            // Padding with spaces still finds the segment, so identifier lookup trims its
            // argument.
            Assert.Equal(1, model.GetImageSegmentIndex(" " + second + " "));
            Assert.Equal(new[] { "EO", "SAR", "UNKNOWN", "IR" }, Enumerable.Range(0, 4).Select(model.GetSensorType));
            Assert.Equal("SAR", model.GetSensorType(second));
            Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(model.IsCloudCoverImageSegment));

            // Indexes past either end give null, false or -1 rather than throwing.
            Assert.Null(model.GetImageIdentifier(4));
            Assert.Null(model.GetImageIdentifier(-1));
            Assert.Null(model.GetSensorType(4));
            Assert.False(model.IsCloudCoverImageSegment(4));
            Assert.Equal(-1, model.GetImageSegmentIndex(Guid.NewGuid().ToString()));
            Assert.Null(model.GetSensorType("no such identifier"));
        }

        [Fact]
        public void MensurationWithRPCNeedsTheSegmentsRPC00B()
        {
            using ImageSupportDataModel model = OpenFourImages();
            // The order is result, error propagation, mono, multi, shadow, stereo; shadow stays
            // false even on success.
            Assert.Equal(new[] { true, true, true, true, false, true }, Mensuration(model, 0, "RPC"));
            Assert.Equal(new[] { true, true, true, true, false, true }, Mensuration(model, model.GetImageIdentifier(0), " RPC "));
            // A segment without RPC00B, an unknown or blank sensor model, a bad index or an
            // unknown identifier each give all false.
            Assert.Equal(s_none, Mensuration(model, 1, "RPC"));
            Assert.Equal(s_none, Mensuration(model, 0, "RSM"));
            Assert.Equal(s_none, Mensuration(model, 0, "  "));
            Assert.Equal(s_none, Mensuration(model, 7, "RPC"));
            Assert.Equal(s_none, Mensuration(model, -1, "RPC"));
            Assert.Equal(s_none, Mensuration(model, "no such identifier", "RPC"));
        }

        [Fact]
        public void ErrorPropagationFollowsErrBiasOrErrRandAndAnOverflowRPC00BCounts()
        {
            using ImageSupportDataModel model = ISDModelFactory.CreateISDModel(new NITFFileBuilder()
                .Image("VIS", aTREs: NITFFileBuilder.RPC00B("0000.00", "0000.00"))
                .Image("VIS", aTREs: NITFFileBuilder.RPC00B("0000.00", "0002.50"))
                .Image("VIS", aTREs: NITFFileBuilder.TRE("ZZTEST", "x"), aOverflow: 1)
                .DES("TRE_OVERFLOW", aArea: "IXSHD", aItem: 3, aData: NITFFileBuilder.RPC00B("0001.00", "0000.00"))
                .Write("error-propagation.ntf"), 0);
            // Both error values of segment 0 are zero, so only error propagation is false. Segment
            // 2 has no RPC00B in its own area, but its overflow index 1 leads to the DES holding
            // one.
            Assert.Equal(new[] { true, false, true, true, false, true }, Mensuration(model, 0, "RPC"));
            Assert.Equal(new[] { true, true, true, true, false, true }, Mensuration(model, 1, "RPC"));
            Assert.Equal(new[] { true, true, true, true, false, true }, Mensuration(model, 2, "RPC"));
        }
    }
}
