// The library's start: opens a NITF file through ISDModelFactory and prints what its models hold.
// Usage: dotnet run --project example -- FILE [IMAGE_SEGMENT]
using System;
using System.Collections.Generic;
using ESRI.SensorModel.CSM.Model;

// With no file argument, the usage line goes to standard error and the program exits with 2. A
// file the factory cannot open exits with 1, and a complete run returns 0.
if (args.Length < 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- FILE [IMAGE_SEGMENT]");
    return 2;
}

// The optional second argument picks the image segment and defaults to 0. int.Parse throws on text
// that is not a number, so "x" ends the run with an exception, not the usage line. A null model
// means the factory failed, and its reason is then read from GetLastErrorMessage.
ImageSupportDataModel model = ISDModelFactory.CreateISDModel(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
if (model == null)
{
    Console.WriteLine("Error: " + ISDModelFactory.GetLastErrorMessage());
    return 1;
}

// The using block disposes the model when it ends, even if a print throws, so its native data is
// released.
using (model)
{
    // The cast throws InvalidCastException for a model that is not ISDModelNITF; the header
    // getters below exist only on that type.
    ISDModelNITF nitf = (ISDModelNITF)model;
    Console.WriteLine("Model: " + model.GetType().Name);
    Console.WriteLine("Valid: " + model.IsValid());
    Console.WriteLine("NITF version number: " + nitf.GetNITFVersionNumber());
    Console.WriteLine("File type and version: " + model.GetFileTypeAndVersion());
    Console.WriteLine("Title: " + nitf.GetNITFFileTitle());
    Console.WriteLine("Size: " + nitf.GetFileSize());
    Console.WriteLine("File classification: " + nitf.GetFileSecurityClassification());
    Console.WriteLine("CLEVEL: " + nitf.GetNITFFileHeaderFieldCLEVEL());
    Console.WriteLine("File name: " + model.GetImageFileName());
    Console.WriteLine("Format: " + model.GetImageFormat());
    Console.WriteLine("Current image segment: " + model.GetCurrentImageSegment());
    Console.WriteLine("Highest classification level read: " + ISDModelFactory.GetHighestClassificationLevel());
    // The warning comes from the factory, not the model, and is printed only when it is non-empty.
    String warning = ISDModelFactory.GetLastWarningMessage();
    if (!String.IsNullOrEmpty(warning)) Console.WriteLine("Warning: " + warning);

    String[] keys =
    {
        ISDModelCnst.StrKeyCSMNITFMetadataNITFFileHeader(), ISDModelCnst.StrKeyCSMNITFMetadataImageSegment(),
        ISDModelCnst.StrKeyCSMNITFMetadataGraphicSegment(), ISDModelCnst.StrKeyCSMNITFMetadataSymbolSegment(),
        ISDModelCnst.StrKeyCSMNITFMetadataLabelSegment(), ISDModelCnst.StrKeyCSMNITFMetadataTextSegment(),
        ISDModelCnst.StrKeyCSMNITFMetadataDataExtensionSegment(), ISDModelCnst.StrKeyCSMNITFMetadataReservedExtensionSegment(),
        ISDModelCnst.StrKeyCSMNITFMetadataReservedSegment(), ISDModelCnst.StrKeyTRE()
    };
    foreach (String key in keys)
    {
        // A null list means no models for that key. It prints "none", and the loop below then
        // walks an empty list.
        List<ISDMetadataModel> models = model.GetMetadataModels(key);
        Console.WriteLine(key + ": " + (models == null ? "none" : models.Count + " model(s)"));
        // The foreach casts each ISDMetadataModel to NITFMetadataModelStdDataSegment, so an
        // element of any other type throws InvalidCastException.
        foreach (NITFMetadataModelStdDataSegment segment in models ?? new List<ISDMetadataModel>())
        {
            Print(segment, "  ");
            List<NITFMetadataModelTRE> tres = null;
            segment.GetAllNITFMetadataModelTREs(ref tres);
            tres.ForEach(tre => Print(tre, "    TRE "));
            // The same tres variable is filled again through ref, so the TREs are printed before
            // this call replaces them with the overflow TREs.
            segment.GetAllNITFMetadataModelOverflowTREs(ref tres);
            tres.ForEach(tre => Print(tre, "    overflow TRE "));
        }
    }

    // Segments are walked from 0 until GetImageIdentifier returns null, which it does past the
    // last image segment. With two image segments, i takes 0 and 1 and stops at 2.
    for (int i = 0; model.GetImageIdentifier(i) != null; i++)
    {
        bool errorPropagation = false, monoscopic = false, multiscopic = false, shadow = false, stereoscopic = false;
        // The flags are reset and filled through ref. The result tells whether the "RPC" sensor
        // model can be built for segment i.
        bool rpc = model.GetMensurationCapabilities(ref errorPropagation, ref monoscopic, ref multiscopic, ref shadow,
            ref stereoscopic, i, "RPC");
        Console.WriteLine($"Image segment {i}: {model.GetImageIdentifier(i)}, sensor type {model.GetSensorType(i)}, " +
            $"cloud cover {model.IsCloudCoverImageSegment(i)}, RPC {rpc} (error propagation {errorPropagation}, " +
            $"monoscopic {monoscopic}, multiscopic {multiscopic}, shadow {shadow}, stereoscopic {stereoscopic})");
    }
}
return 0;

static void Print(NITFMetadataModel aModel, String aIndent)
{
    Dictionary<String, Boolean> editability = null;
    Dictionary<String, Int32> actualSizes = null, sizes = null;
    Dictionary<String, String> types = null, values = null;
    List<String> descriptions = null, names = null, tags = null, orderedTags = null;
    String dataType = null;

    // GetMatadata fills all ten ref outputs, but only dataType, tags and values are used here.
    aModel.GetMatadata(ref editability, ref actualSizes, ref sizes, ref types, ref values, ref descriptions, ref names,
        ref tags, ref orderedTags, ref dataType);
    Console.WriteLine($"{aIndent}{dataType} ({aModel.GetMetadataTypeKey()}, {aModel.GetNITFFileVersion()})");
    // Tags print in list order; values must hold an entry for every tag, or its indexer throws
    // KeyNotFoundException.
    foreach (String tag in tags)
    {
        Console.WriteLine($"{aIndent}  {tag} = {values[tag]}");
    }
}
