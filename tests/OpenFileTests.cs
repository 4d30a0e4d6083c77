/*
 * Opens generated NITF files through ISDModelFactory.CreateISDModel and checks the model type
 * chosen for each version and the header values it exposes. The tests also cover failed opens, the
 * process-wide highest classification level, Cleanup, and handing a native support data pointer to
 * a model. The factory keeps its last error message, its last warning message and the highest
 * level seen across calls, and reading a message clears it. The level is recorded when the
 * assembly loads, so one test can compare against the state before any file was read.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using ESRI.SensorModel.CSM.Model;
using Xunit;

namespace SupportDataModels.Tests
{
    public class OpenFileTests
    {
        /// <summary>
        /// Set once by the module initializer and read only by the classification test.
        /// </summary>
        private static String s_levelBeforeAnyRead;

        /// <summary>Runs when the test assembly loads, before any test reads a file.</summary>
        [ModuleInitializer]
        internal static void RecordLevelBeforeAnyRead()
        {
            // Recorded before any test runs, because every test that opens a file may raise the
            // level.
            s_levelBeforeAnyRead = ISDModelFactory.GetHighestClassificationLevel();
        }

        /// <summary>
        /// Writes the builder's file under aName and opens it at the given image segment.
        /// </summary>
        private static ImageSupportDataModel Open(NITFFileBuilder aBuilder, String aName, int aImageSegment = 0)
            => ISDModelFactory.CreateISDModel(aBuilder.Write(aName), aImageSegment);

        [Fact]
        public void OpensANITF21File()
        {
            // The path is passed with surrounding spaces and image segment 1, the second image, to
            // show that the path is trimmed and the requested segment is selected.
            String path = new NITFFileBuilder { Title = "Harbour" }.Image("VIS").Image("SAR").Text().Write("open21.ntf");
            using ImageSupportDataModel model = ISDModelFactory.CreateISDModel(" " + path + " ", 1);

            // A 2.1 file yields an ISDModelNITF21.
            ISDModelNITF21 nitf = Assert.IsType<ISDModelNITF21>(model);
            Assert.True(nitf.IsValid());
            Assert.True(nitf.IsInitialized());
            Assert.Equal(21, nitf.GetNITFVersionNumber());
            Assert.Equal("NITF02.10", nitf.GetFileTypeAndVersion());
            Assert.Equal("Harbour", nitf.GetNITFFileTitle());
            // The file size is the full byte count of the file on disk.
            Assert.Equal((UInt64)new FileInfo(path).Length, nitf.GetFileSize());
            Assert.Equal("U", nitf.GetFileSecurityClassification());
            // CLEVEL 3 comes from the "03" the builder writes after the version.
            Assert.Equal(3, nitf.GetNITFFileHeaderFieldCLEVEL());
            // The stored file name is the trimmed path.
            Assert.Equal(path, nitf.GetImageFileName());
            Assert.Equal("NITF", nitf.GetImageFormat());
            Assert.Equal(1, nitf.GetCurrentImageSegment());
            Assert.True(Guid.TryParse(nitf.GetUniqueIdentifier(), out _));
            // A successful open leaves no error message.
            Assert.Null(ISDModelFactory.GetLastErrorMessage());
        }

        [Fact]
        public void OpensANITF20File()
        {
            using ImageSupportDataModel model = Open(new NITFFileBuilder("NITF02.00").Image("VIS"), "open20.ntf");

            // A 2.0 file yields an ISDModelNITF20 with the builder's default title.
            ISDModelNITF20 nitf = Assert.IsType<ISDModelNITF20>(model);
            Assert.True(nitf.IsValid());
            Assert.Equal(20, nitf.GetNITFVersionNumber());
            Assert.Equal("NITF02.00", nitf.GetFileTypeAndVersion());
            Assert.Equal("Test file", nitf.GetNITFFileTitle());
        }

        [Fact]
        public void FailedOpensSayWhyAndAWrongFileLengthWarns()
        {
            String notNITF = Path.Combine(AppContext.BaseDirectory, "nitf", "not-nitf.ntf");
            Directory.CreateDirectory(Path.GetDirectoryName(notNITF));
            File.WriteAllText(notNITF, "GIF89a, not a NITF file");
            // Inputs are paired by index with imageSegments and reasons: a missing file, a
            // non-NITF file, segment 1 of a one-image file, segment 0 of a file with no image, an
            // NSIF 1.0 file, and a blank path.
            String[] failures =
            {
                Path.Combine(AppContext.BaseDirectory, "nitf", "missing.ntf"), notNITF,
                new NITFFileBuilder().Image("VIS").Write("one-image.ntf"), new NITFFileBuilder().Text().Write("no-image.ntf"),
                new NITFFileBuilder("NSIF01.00").Image("VIS").Write("nsif10.ntf"), "   "
            };
            int[] imageSegments = { 0, 0, 1, 0, 0, 0 };
            String[] reasons = { "missing.ntf", "is not a NITF", "Image segment 1", "Image segment 0", "not supported", "No image file" };
            for (int i = 0; i < failures.Length; i++)
            {
                Assert.Null(ISDModelFactory.CreateISDModel(failures[i], imageSegments[i]));
                // Each failure returns null and leaves a message containing the reason; reading
                // the message clears it, so the next read gives null.
                Assert.Contains(reasons[i], ISDModelFactory.GetLastErrorMessage());
                Assert.Null(ISDModelFactory.GetLastErrorMessage());
            }

            using ImageSupportDataModel model = Open(new NITFFileBuilder { FileLengthError = 7 }.Image("VIS"), "wrong-fl.ntf");
            Assert.True(model.IsValid());
            Assert.Null(ISDModelFactory.GetLastErrorMessage());
            Assert.Contains("FL", ISDModelFactory.GetLastWarningMessage());
            Assert.Null(ISDModelFactory.GetLastWarningMessage());
        }

        [Fact]
        public void HighestClassificationLevelRisesWithTheFilesReadAndNeverFalls()
        {
            // No other test reads a file above UNCLASSIFIED.
            Assert.Equal("UNKNOWN", s_levelBeforeAnyRead);
            // The text segment's 'S' counts even though the file header is 'U', so segment
            // classifications also raise the level.
            Open(new NITFFileBuilder().Image("VIS").Text('S'), "secret-text.ntf").Dispose();
            Assert.Equal("SECRET", ISDModelFactory.GetHighestClassificationLevel());
            // Opening an unclassified file afterwards does not bring the level down.
            Open(new NITFFileBuilder().Image("VIS"), "unclassified.ntf").Dispose();
            Assert.Equal("SECRET", ISDModelFactory.GetHighestClassificationLevel());
            // A file header classification of 'T' raises the level to TOP SECRET.
            Open(new NITFFileBuilder { FileClass = 'T' }.Image("VIS"), "top-secret.ntf").Dispose();
            Assert.Equal("TOP SECRET", ISDModelFactory.GetHighestClassificationLevel());
        }

        [Fact]
        public void CleanupReleasesTheModelAndIsDoneOnce()
        {
            // Not opened with a using declaration, so that the getters can be read after Cleanup
            // and before the explicit Dispose.
            ISDModelNITF21 model = (ISDModelNITF21)Open(new NITFFileBuilder().Image("VIS", aTREs: NITFFileBuilder.RPC00B("0001.00", "0")), "cleanup.ntf");
            // A child metadata model taken before Cleanup, to check that it is invalidated along
            // with its parent.
            ISDMetadataModel image = model.GetMetadataModels(ISDModelCnst.StrKeyCSMNITFMetadataImageSegment())[0];

            // After Cleanup, each getter checked here gives its empty value: null texts, size 0,
            // -1 for CLEVEL and the current segment, "Unknown" classification, version 0, and just
            // "NITF" as the type and version.
            model.Cleanup();
            bool flag = true;
            Assert.Null(model.GetNITFFileTitle());
            Assert.Equal(0UL, model.GetFileSize());
            Assert.Equal(-1, model.GetNITFFileHeaderFieldCLEVEL());
            Assert.Equal("Unknown", model.GetFileSecurityClassification());
            Assert.Equal(-1, model.GetCurrentImageSegment());
            Assert.Null(model.GetImageFileName());
            Assert.Null(model.GetImageFormat());
            Assert.Equal(0, model.GetNITFVersionNumber());
            Assert.Equal("NITF", model.GetFileTypeAndVersion());
            Assert.False(model.IsInitialized());
            Assert.Null(model.GetMetadataModels(ISDModelCnst.StrKeyCSMNITFMetadataImageSegment()));
            // The child model taken earlier is no longer valid.
            Assert.False(image.IsValid());
            Assert.Null(model.GetImageIdentifier(0));
            // Mensuration queries return false rather than throwing.
            Assert.False(model.GetMensurationCapabilities(ref flag, ref flag, ref flag, ref flag, ref flag, 0, "RPC"));

            // A second Cleanup followed by Dispose is allowed and leaves the getters as they were.
            model.Cleanup();
            model.Dispose();
            Assert.Null(model.GetNITFFileTitle());
        }

        [Fact]
        public unsafe void SetNativeImageSupportDataTakesThePointerOverOnceAndChecksTheVersion()
        {
            // A 2.0 file, read natively and handed to a 2.1 model, so that the version check
            // fails.
            String path = new NITFFileBuilder("NITF02.00").Image("VIS").Write("set-native.ntf");
            sbyte* error = null, warning = null;
            using ISDModelNITF21 model = new ISDModelNITF21();
            // A null address is refused.
            Assert.False(model.SetNativeImageSupportData(null));

            // The native reader's result is cast to the 2.1 type, although its real version is
            // 2.0.
            ImageSupportDataNITF21* isd20 = (ImageSupportDataNITF21*)NITFSupportData.readImageSupportData(path, 0, &error, &warning);
            // The call returns false for the version mismatch yet takes the pointer over: it
            // writes null into isd20, and the model stays invalid while reporting version 20.
            Assert.False(model.SetNativeImageSupportData(&isd20));
            Assert.True(isd20 == null);
            Assert.False(model.IsValid());
            Assert.Equal(20, model.GetNITFVersionNumber());

            // A second pointer is refused because the model already holds one, and it stays with
            // the caller.
            ImageSupportDataNITF21* another = (ImageSupportDataNITF21*)NITFSupportData.readImageSupportData(path, 0, &error, &warning);
            Assert.False(model.SetNativeImageSupportData(&another));
            Assert.True(another != null);
            // Released here, because the model did not take this pointer over.
            ImageSupportData.release((ImageSupportData*)another);
        }
    }
}
