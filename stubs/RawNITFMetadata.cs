// The stand-in for the native layer: one parsed group of a NITF file (the file header, one segment's
// subheader, or one TRE), as the reader hands it to the wrappers. Its strings and bytes belong to the
// ISD that it came from and are freed with it.
using System;
using System.Runtime.InteropServices;
using NativeLayer;

public unsafe struct RawNITFMetadata
{
    public enum Kind
    {
        FileHeader, ImageSegment, GraphicSegment, SymbolSegment, LabelSegment, TextSegment,
        DataExtensionSegment, ReservedExtensionSegment, ReservedSegment, TaggedRecordExtension
    }

    internal IntPtr m_group;

    private NITFGroup Group => (NITFGroup)GCHandle.FromIntPtr(m_group).Target;

    private sbyte* Str(String aValue) => Group.Owner.Str(aValue);

    public Kind getKind() => Group.Kind;

    /// <summary>20, 21 or 10 for a header or subheader; -1 (unknown) for a TRE.</summary>
    public int getNITFVersionNumber() => Group.Version;

    #region Fields, in file order

    public int getNumFields() => Group.Fields.Count;

    public sbyte* getFieldTag(int aField) => Str(Group.Fields[aField].Tag);

    public sbyte* getFieldName(int aField) => Str(Group.Fields[aField].Name);

    /// <summary>The stand-in has no better description than the name.</summary>
    public sbyte* getFieldDescription(int aField) => Str(Group.Fields[aField].Name);

    public sbyte* getFieldValue(int aField) => Str(Group.Fields[aField].Value);

    public int getFieldSize(int aField) => Group.Fields[aField].Bytes.Length;

    public int getFieldActualSize(int aField) => Group.Fields[aField].ActualSize;

    public sbyte* getFieldType(int aField) => Str(Group.Fields[aField].Type);

    public bool isFieldEditable(int aField) => Group.Fields[aField].Editable;

    public bool isFieldBinary(int aField) => Group.Fields[aField].Binary;

    #endregion

    public byte* getRawData() => Group.Owner.Bytes(Group.Raw);

    public int getRawDataLength() => Group.Raw.Length;

    #region TREs of a header or subheader

    public int getNumTREs(bool aOverflow) => (aOverflow ? Group.OverflowTREs : Group.TREs).Count;

    public RawNITFMetadata* getTRE(bool aOverflow, int aIndex)
        => Group.Owner.Native((aOverflow ? Group.OverflowTREs : Group.TREs)[aIndex]);

    #endregion

    #region A TRE and its registry entry (null strings for a TRE that the registry does not describe)

    public sbyte* getCETAG() => Str(Group.Value("CETAG"));

    public bool isRegisteredTRE() => Group.Entry != null;

    public sbyte* getTREType() => Str(Group.Entry?[1]);

    public sbyte* getTREDescription() => Str(Group.Entry?[2]);

    public sbyte* getTRERegistrationGroup() => Str(Group.Entry?[3]);

    public sbyte* getTREName() => Str(Group.Entry?[4]);

    public sbyte* getTRESecurityClassification() => Str(Group.Entry?[5]);

    #endregion
}
