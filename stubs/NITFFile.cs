// The stand-in for the native layer: the parsed NITF file behind an ISD. It reads the file header and
// every segment's subheader field by field, splits the extension areas into TREs, follows overflow
// indexes into their DES, and owns the unmanaged memory that it hands out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Kind = RawNITFMetadata.Kind;

namespace NativeLayer
{
    internal sealed class NITFField
    {
        internal String Tag, Name, Type;
        internal byte[] Bytes;
        internal bool Editable, Binary;

        internal String Value => Binary ? Convert.ToHexString(Bytes) : Encoding.Latin1.GetString(Bytes).TrimEnd(' ');

        internal int ActualSize => Binary ? Bytes.Length : Value.Length;
    }

    internal sealed class NITFGroup
    {
        internal Kind Kind;
        internal int Version, DataOffset, DataLength;
        internal NITFFile Owner;
        internal byte[] Raw;
        /// <summary>The registry entry of a known TRE; null for a generic TRE or a header.</summary>
        internal String[] Entry;
        internal readonly List<NITFField> Fields = new();
        internal readonly List<NITFGroup> TREs = new(), OverflowTREs = new();
        internal readonly List<int> Overflows = new();

        internal String Value(String aTag) => Fields.Find(f => f.Tag == aTag)?.Value;

        internal NITFGroup FindTRE(String aTag) => TREs.Concat(OverflowTREs).FirstOrDefault(t => t.Entry?[0] == aTag);
    }

    internal sealed unsafe class NITFFile
    {
        private static readonly Dictionary<String, String> s_names = String.Concat(
            "FS.=File|IS.=Image|SS.=Graphic|LS.=Label|TS.=Text|DES.=DES|RES.=RES|CLAS=Security Classification|",
            "CLSY=Security Classification System|CODE=Codewords|CTLH=Control and Handling|REL=Releasing Instructions|",
            "DCTP=Declassification Type|DCDT=Declassification Date|DCXM=Declassification Exemption|DG=Downgrade|",
            "DGDT=Downgrade Date|CLTX=Classification Text|CATP=Classification Authority Type|CAUT=Classification Authority|",
            "CRSN=Classification Reason|SRDT=Security Source Date|CTLN=Security Control Number|DWNG=Security Downgrade|",
            "DEVT=Downgrading Event|FHDR=File Profile Name|FVER=File Version|CLEVEL=Complexity Level|STYPE=Standard Type|",
            "OSTAID=Originating Station ID|FDT=File Date and Time|FTITLE=File Title|FSCOP=File Copy Number|",
            "FSCPYS=File Number of Copies|ENCRYP=Encryption|FBKGC=File Background Color|ONAME=Originator's Name|",
            "OPHONE=Originator's Phone Number|FL=File Length|HL=NITF File Header Length|NUMI=Number of Image Segments|",
            "LISH=Length of nth Image Subheader|LI=Length of nth Image Segment|NUMS=Number of Graphic Segments|",
            "LSSH=Length of nth Graphic Subheader|LS=Length of nth Graphic Segment|NUML=Number of Label Segments|",
            "LLSH=Length of nth Label Subheader|LL=Length of nth Label Segment|NUMX=Reserved for Future Use|",
            "NUMT=Number of Text Segments|LTSH=Length of nth Text Subheader|LT=Length of nth Text Segment|",
            "NUMDES=Number of Data Extension Segments|LDSH=Length of nth Data Extension Segment Subheader|",
            "LD=Length of nth Data Extension Segment|NUMRES=Number of Reserved Extension Segments|",
            "LRESH=Length of nth Reserved Extension Segment Subheader|LRE=Length of nth Reserved Extension Segment|",
            "UDHDL=User Defined Header Data Length|UDHOFL=User Defined Header Overflow|XHDL=Extended Header Data Length|",
            "XHDLOFL=Extended Header Data Overflow|IM=File Part Type|IID1=Image Identifier 1|IID=Image ID|",
            "IDATIM=Image Date and Time|TGTID=Target Identifier|IID2=Image Identifier 2|ITITLE=Image Title|ISORCE=Image Source|",
            "NROWS=Number of Significant Rows in Image|NCOLS=Number of Significant Columns in Image|PVTYPE=Pixel Value Type|",
            "IREP=Image Representation|ICAT=Image Category|ABPP=Actual Bits-Per-Pixel Per Band|PJUST=Pixel Justification|",
            "ICORDS=Image Coordinate Representation|IGEOLO=Image Geographic Location|NICOM=Number of Image Comments|",
            "ICOM=Image Comment|IC=Image Compression|COMRAT=Compression Rate Code|NBANDS=Number of Bands|",
            "XBANDS=Number of Multispectral Bands|IREPBAND=nth Band Representation|ISUBCAT=nth Band Subcategory|",
            "IFC=nth Band Image Filter Condition|IMFLT=nth Band Standard Image Filter Code|",
            "NLUTS=Number of LUTs for the nth Image Band|NELUT=Number of LUT Entries for the nth Image Band|",
            "LUTD=nth Image Band, mth LUT|ISYNC=Image Sync Code|IMODE=Image Mode|NBPR=Number of Blocks per Row|",
            "NBPC=Number of Blocks per Column|NPPBH=Number of Pixels per Block Horizontal|",
            "NPPBV=Number of Pixels per Block Vertical|NBPP=Number of Bits per Pixel per Band|IDLVL=Image Display Level|",
            "IALVL=Image Attachment Level|ILOC=Image Location|IMAG=Image Magnification|UDIDL=User Defined Image Data Length|",
            "UDOFL=User Defined Overflow|IXSHDL=Image Extended Subheader Data Length|IXSOFL=Image Extended Subheader Overflow|",
            "SY=File Part Type|SID=Graphic Identifier|SNAME=Graphic Name|SFMT=Graphic Type|SSTRUCT=Reserved for Future Use|",
            "SDLVL=Graphic Display Level|SALVL=Graphic Attachment Level|SLOC=Graphic Location|",
            "SBND1=First Graphic Bound Location|SCOLOR=Graphic Color|SBND2=Second Graphic Bound Location|",
            "SRES2=Reserved for Future Use|SXSHDL=Graphic Extended Subheader Data Length|",
            "SXSOFL=Graphic Extended Subheader Overflow|SymbolSegment.STYPE=Symbol Type|NLIPS=Number of Lines Per Symbol|",
            "NPIXPL=Number of Pixels Per Line|NWDTH=Line Width|SymbolSegment.NBPP=Number of Bits Per Pixel|",
            "SLOC2=Second Symbol Location|SNUM=Symbol Number|SROT=Symbol Rotation|SymbolSegment.NELUT=Number of LUT Entries|",
            "DLUT=Symbol Color LUT|LA=File Part Type|LID=Label ID|LFS=Label Font Style|LCW=Label Cell Width|",
            "LCH=Label Cell Height|LDLVL=Label Display Level|LALVL=Label Attachment Level|LLOC=Label Location|",
            "LTC=Label Text Color|LBC=Label Background Color|LXSHDL=Extended Subheader Data Length|",
            "LXSOFL=Extended Subheader Overflow|TE=File Part Type|TEXTID=Text ID|TXTALVL=Text Attachment Level|",
            "TXTDT=Text Date and Time|TXTITL=Text Title|TXTFMT=Text Format|TXSHDL=Text Extended Subheader Data Length|",
            "TXSOFL=Text Extended Subheader Overflow|DE=File Part Type|DESID=Unique DES Type Identifier|",
            "DESTAG=Unique DES Type Identifier|DESVER=Version of the Data Definition|DESOFLW=DES Overflowed Header Type|",
            "DESITEM=DES Data Item Overflowed|DESSHL=DES User-defined Subheader Length|",
            "DESSHF=DES User-defined Subheader Fields|RE=File Part Type|RESID=Unique RES Type Identifier|",
            "RESTAG=Unique RES Type Identifier|RESVER=Version of the Data Definition|",
            "RESSHL=RES User-defined Subheader Length|RESSHF=RES User-defined Subheader Fields|",
            "CETAG=Unique Extension Type Identifier|CEL=Length of CEDATA Field|CEDATA=User-Defined Data")
            .Split('|').Select(n => n.Split('=')).ToDictionary(n => n[0], n => n[1]);

        /// <summary>The TRE registry beside the assembly, each layout with its repeats spelled out.</summary>
        private static readonly Dictionary<String, String[]> s_registry = File.ReadAllLines(
                Path.Combine(Path.GetDirectoryName(typeof(NITFFile).Assembly.Location), "TRERegistry.txt"))
            .Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split('|'))
            .ToDictionary(e => e[0], e => { e[6] = String.Join(" ", e[6].Split(' ').SelectMany(Expand)); return e; });

        internal readonly String FileName;
        internal readonly int ImageSegment, Version;
        internal readonly List<NITFGroup>[] Segments = Enum.GetValues<Kind>().Select(_ => new List<NITFGroup>()).ToArray();
        internal readonly List<String> Warnings = new();
        internal String ClassificationCodes = "";

        private readonly byte[] m_data;
        private int m_pos, m_end;
        private NITFGroup m_group;
        private String m_loop;
        private readonly Dictionary<object, IntPtr> m_native = new();
        private readonly List<GCHandle> m_handles = new();

        internal NITFFile(String aFileName, int aImageSegment)
        {
            FileName = aFileName;
            ImageSegment = aImageSegment;
            m_data = File.ReadAllBytes(aFileName);
            String id = Encoding.Latin1.GetString(m_data, 0, Math.Min(9, m_data.Length));
            Version = id == "NITF02.00" ? 20 : id == "NITF02.10" ? 21 : id == "NSIF01.00" ? 10
                : throw new FormatException($"{aFileName} is not a NITF 2.0, NITF 2.1 or NSIF 1.0 file.");

            var lengths = new List<(Kind Kind, int Subheader, long Data)>();
            NITFGroup header = Read(Kind.FileHeader, 0, m_data.Length, () => FileHeader(lengths));
            Segments[(int)Kind.FileHeader].Add(header);
            long offset = header.Raw.Length;
            foreach (var (kind, subheader, data) in lengths)
            {
                if (offset + subheader + data > m_data.Length) throw PastTheEnd(kind);
                NITFGroup group = Read(kind, (int)offset, subheader, () => Subheader(kind));
                group.DataOffset = (int)offset + subheader;
                group.DataLength = (int)data;
                Segments[(int)kind].Add(group);
                offset += subheader + data;
            }

            List<NITFGroup> des = Segments[(int)Kind.DataExtensionSegment];
            foreach (NITFGroup group in Segments.SelectMany(s => s).ToList())
            {
                foreach (int n in group.Overflows.Where(n => n > 0 && n <= des.Count))
                {
                    ReadTREs(group.OverflowTREs, des[n - 1].DataOffset, des[n - 1].DataLength, "DES " + n);
                }
            }
            int images = Segments[(int)Kind.ImageSegment].Count;
            if (aImageSegment < 0 || aImageSegment >= images)
            {
                throw new FormatException($"Image segment {aImageSegment} is not in {aFileName}, which has {images}.");
            }
        }

        #region Unmanaged memory, owned until Release

        internal sbyte* Str(String aValue) => aValue == null ? null : (sbyte*)Native(aValue, () => Marshal.StringToHGlobalAnsi(aValue));

        internal byte* Bytes(byte[] aBytes) => (byte*)Native(aBytes, () =>
        {
            IntPtr block = Marshal.AllocHGlobal(aBytes.Length);
            Marshal.Copy(aBytes, 0, block, aBytes.Length);
            return block;
        });

        internal RawNITFMetadata* Native(NITFGroup aGroup) => (RawNITFMetadata*)Native(aGroup, () =>
        {
            GCHandle handle = GCHandle.Alloc(aGroup);
            m_handles.Add(handle);
            IntPtr block = Marshal.AllocHGlobal(sizeof(RawNITFMetadata));
            ((RawNITFMetadata*)block)->m_group = GCHandle.ToIntPtr(handle);
            return block;
        });

        private IntPtr Native(object aKey, Func<IntPtr> aAllocate)
        {
            if (!m_native.TryGetValue(aKey, out IntPtr block)) m_native[aKey] = block = aAllocate();
            return block;
        }

        internal void Release()
        {
            foreach (IntPtr block in m_native.Values) Marshal.FreeHGlobal(block);
            foreach (GCHandle handle in m_handles) handle.Free();
            m_native.Clear();
            m_handles.Clear();
        }

        #endregion

        #region Layouts

        private void FileHeader(List<(Kind, int, long)> aLengths)
        {
            bool v20 = Version == 20;
            Fs("FHDR:4:S FVER:5:S");
            I(F("CLEVEL", 2));
            Fs("STYPE:4 OSTAID:10 FDT:14 FTITLE:80:r");
            Security("FS");
            Fs(v20 ? "FSCOP:5 FSCPYS:5 ENCRYP:1 ONAME:27:r OPHONE:18:r" : "FSCOP:5 FSCPYS:5 ENCRYP:1 FBKGC:3:B ONAME:24:r OPHONE:18:r");
            long fl = L(F("FL", 12, 'S'));
            int hl = I(F("HL", 6, 'S'));
            if (hl > m_data.Length) throw PastTheEnd(Kind.FileHeader);
            m_end = hl;
            if (fl != m_data.Length) Warnings.Add($"FL ({fl}) differs from the length of {FileName} ({m_data.Length}).");

            Lengths(aLengths, Kind.ImageSegment, "NUMI", "LISH", 6, "LI", 10);
            Lengths(aLengths, v20 ? Kind.SymbolSegment : Kind.GraphicSegment, "NUMS", "LSSH", 4, "LS", 6);
            if (v20) Lengths(aLengths, Kind.LabelSegment, "NUML", "LLSH", 4, "LL", 3);
            else F("NUMX", 3, 'S');
            Lengths(aLengths, Kind.TextSegment, "NUMT", "LTSH", 4, "LT", 5);
            Lengths(aLengths, Kind.DataExtensionSegment, "NUMDES", "LDSH", 4, "LD", 9);
            Lengths(aLengths, Kind.ReservedExtensionSegment, "NUMRES", "LRESH", 4, "LRE", 7);
            Extension("UDHDL", "UDHOFL", "UDHD");
            Extension("XHDL", "XHDLOFL", "XHD");
        }

        private void Subheader(Kind aKind)
        {
            bool v20 = Version == 20;
            switch (aKind)
            {
                case Kind.ImageSegment:
                    Image(v20);
                    break;
                case Kind.GraphicSegment:
                    Fs("SY:2:S SID:10 SNAME:20:r");
                    Security("SS");
                    Fs("ENCRYP:1 SFMT:1 SSTRUCT:13 SDLVL:3 SALVL:3 SLOC:10 SBND1:10 SCOLOR:1 SBND2:10 SRES2:2");
                    Extension("SXSHDL", "SXSOFL", "SXSHD");
                    break;
                case Kind.SymbolSegment:
                    Fs("SY:2:S SID:10 SNAME:20:r");
                    Security("SS");
                    Fs("ENCRYP:1 STYPE:1 NLIPS:4 NPIXPL:4 NWDTH:4 NBPP:1 SDLVL:3 SALVL:3 SLOC:10 SLOC2:10 SCOLOR:1 SNUM:6 SROT:3");
                    F("DLUT", 3 * I(F("NELUT", 3, 'S')), 'B');
                    Extension("SXSHDL", "SXSOFL", "SXSHD");
                    break;
                case Kind.LabelSegment:
                    Fs("LA:2:S LID:10");
                    Security("LS");
                    Fs("ENCRYP:1 LFS:1 LCW:2 LCH:2 LDLVL:3 LALVL:3 LLOC:10 LTC:3:B LBC:3:B");
                    Extension("LXSHDL", "LXSOFL", "LXSHD");
                    break;
                case Kind.TextSegment:
                    Fs(v20 ? "TE:2:S TEXTID:10 TXTDT:14 TXTITL:80:r" : "TE:2:S TEXTID:7 TXTALVL:3 TXTDT:14 TXTITL:80:r");
                    Security("TS");
                    Fs("ENCRYP:1 TXTFMT:3");
                    Extension("TXSHDL", "TXSOFL", "TXSHD");
                    break;
                case Kind.DataExtensionSegment:
                    F("DE", 2, 'S');
                    String id = F(v20 ? "DESTAG" : "DESID", 25);
                    F("DESVER", 2);
                    Security("DES");
                    if (v20 ? id == "Registered Extensions" || id == "Controlled Extensions" : id == "TRE_OVERFLOW")
                    {
                        Fs("DESOFLW:6:S DESITEM:3:S", null, true);
                    }
                    UserDefined("DESSHL", "DESSHF");
                    break;
                default:
                    Fs(v20 ? "RE:2:S RESTAG:25 RESVER:2" : "RE:2:S RESID:25 RESVER:2");
                    Security("RES");
                    UserDefined("RESSHL", "RESSHF");
                    break;
            }
        }

        private void Image(bool aV20)
        {
            Fs(aV20 ? "IM:2:S IID:10 IDATIM:14 TGTID:17:r ITITLE:80:r" : "IM:2:S IID1:10 IDATIM:14 TGTID:17:r IID2:80:r");
            Security("IS");
            Fs("ENCRYP:1 ISORCE:42:r NROWS:8 NCOLS:8 PVTYPE:3 IREP:8 ICAT:8 ABPP:2 PJUST:1");
            String icords = F("ICORDS", 1, 'r');
            if (aV20 ? icords != "N" : icords.Length > 0) F("IGEOLO", 60, 'R', true);
            Loop("NICOM", I(F("NICOM", 1, 'S')), n => F("ICOM" + n, 80, 'r'));
            String ic = F("IC", 2);
            if (ic != "NC" && ic != "NM") F("COMRAT", 4, 'R', true);
            int bands = I(F("NBANDS", 1, 'S'));
            String bandCount = "NBANDS";
            if (!aV20 && bands == 0)
            {
                bands = I(F("XBANDS", 5, 'S', true));
                bandCount = "XBANDS";
            }
            Loop(bandCount, bands, n =>
            {
                Fs($"IREPBAND{n}:2:r ISUBCAT{n}:6:r IFC{n}:1 IMFLT{n}:3:r");
                int luts = I(F("NLUTS" + n, 1, 'S'));
                int entries = luts > 0 ? I(F("NELUT" + n, 5, 'S')) : 0;
                for (int m = 1; m <= luts; m++) F($"LUTD{n}{m}", entries, 'B');
            });
            Fs("ISYNC:1 IMODE:1 NBPR:4 NBPC:4 NPPBH:4 NPPBV:4 NBPP:2 IDLVL:3 IALVL:3 ILOC:10 IMAG:4");
            Extension("UDIDL", "UDOFL", "UDID");
            Extension("IXSHDL", "IXSOFL", "IXSHD");
        }

        private void Security(String aPrefix)
        {
            if (Version == 20)
            {
                Fs("CLAS:1 CODE:40:r CTLH:40:r REL:40:r CAUT:20:r CTLN:20:r DWNG:6:r", aPrefix);
                if (m_group.Value(aPrefix + "DWNG") == "999998") Fs("DEVT:40:r", aPrefix, true);
            }
            else
            {
                Fs("CLAS:1 CLSY:2:r CODE:11:r CTLH:2:r REL:20:r DCTP:2:r DCDT:8:r DCXM:4:r DG:1:r DGDT:8:r CLTX:43:r " +
                    "CATP:1:r CAUT:40:r CRSN:1:r SRDT:8:r CTLN:15:r", aPrefix);
            }
            String code = m_group.Value(aPrefix + "CLAS");
            if (code.Length > 0 && !ClassificationCodes.Contains(code)) ClassificationCodes += code;
        }

        private void TRE()
        {
            String cetag = F("CETAG", 6, 'S');
            int cel = I(F("CEL", 5, 'S'));
            if (s_registry.TryGetValue(cetag, out String[] entry) && entry[6].Split(' ').Sum(f => int.Parse(f.Split(':')[1])) == cel)
            {
                m_group.Entry = entry;
                Fs(entry[6]);
            }
            else
            {
                F("CEDATA", cel, m_data[m_pos..m_end].All(b => b >= 0x20 && b < 0x7F) ? 'R' : 'B');
            }
        }

        #endregion

        #region Reading

        /// <summary>Reads one group with a layout, keeping the state of the group it may sit in.</summary>
        private NITFGroup Read(Kind aKind, int aStart, int aLength, Action aLayout)
        {
            var outer = (m_pos, m_end, m_group);
            m_group = new NITFGroup { Kind = aKind, Version = aKind == Kind.TaggedRecordExtension ? -1 : Version, Owner = this };
            (m_pos, m_end) = (aStart, aStart + aLength);
            aLayout();
            m_group.Raw = m_data[aStart..m_end];
            NITFGroup group = m_group;
            (m_pos, m_end, m_group) = outer;
            return group;
        }

        /// <summary>
        /// Reads one field. aKind: 'R' required, 'r' required but may be all spaces, 'S' structural (not
        /// editable), 'B' binary. A field in a loop is conditional and its tag is nested under the count.
        /// </summary>
        private String F(String aTag, int aLength, char aKind = 'R', bool aConditional = false, String aName = null)
        {
            int start = Take(aTag, aLength);
            String key = m_loop != null ? aTag.TrimEnd("0123456789".ToCharArray()) : aTag;
            bool conditional = aConditional || m_loop != null, spaceOK = aKind == 'r';
            NITFField field = new NITFField
            {
                Tag = m_loop != null ? m_loop + "." + aTag : aTag,
                Name = aName ?? (s_names.TryGetValue(m_group.Kind + "." + key, out String name) || s_names.TryGetValue(key, out name) ? name : aTag),
                Type = spaceOK ? (conditional ? "<C>" : "<R>") : (conditional ? "C" : "R"),
                Bytes = m_data[start..m_pos],
                Editable = aKind != 'S',
                Binary = aKind == 'B'
            };
            m_group.Fields.Add(field);
            return field.Value;
        }

        /// <summary>Reads the fields of a spec "TAG:length[:kind] ...", security fields under a prefix.</summary>
        private void Fs(String aSpec, String aPrefix = null, bool aConditional = false)
        {
            foreach (String[] item in aSpec.Split(' ').Select(s => s.Split(':')))
            {
                F(aPrefix + item[0], int.Parse(item[1]), item.Length > 2 ? item[2][0] : 'R', aConditional,
                    aPrefix != null ? s_names[aPrefix + "."] + " " + s_names[item[0]] : null);
            }
        }

        private int Take(String aTag, int aLength)
        {
            if (aLength < 0 || m_pos + aLength > m_end)
            {
                throw new FormatException($"The {m_group.Kind} of {FileName} is shorter than its fields ({aTag}).");
            }
            m_pos += aLength;
            return m_pos - aLength;
        }

        private void Loop(String aCount, int aTimes, Action<int> aBody)
        {
            m_loop = aCount;
            for (int n = 1; n <= aTimes; n++) aBody(n);
            m_loop = null;
        }

        private void Lengths(List<(Kind, int, long)> aLengths, Kind aKind, String aCount, String aSubheader, int aSubheaderSize,
            String aData, int aDataSize)
        {
            Loop(aCount, I(F(aCount, 3, 'S')), n => aLengths.Add((aKind,
                I(F(aSubheader + n.ToString("000"), aSubheaderSize, 'S')), L(F(aData + n.ToString("000"), aDataSize, 'S')))));
        }

        /// <summary>An extension area: its length, its overflow index when it has data, and its TREs.</summary>
        private void Extension(String aLength, String aOverflow, String aArea)
        {
            int length = I(F(aLength, 5, 'S'));
            if (length > 0)
            {
                m_group.Overflows.Add(I(F(aOverflow, 3, 'S', true)));
                ReadTREs(m_group.TREs, Take(aArea, length - 3), length - 3, aArea);
            }
        }

        private void UserDefined(String aLength, String aFields)
        {
            int length = I(F(aLength, 4, 'S'));
            if (length > 0) F(aFields, length, 'R', true);
        }

        private void ReadTREs(List<NITFGroup> aTREs, int aStart, int aLength, String aArea)
        {
            for (int pos = aStart, end = aStart + aLength; pos < end;)
            {
                int cel = -1;
                if (end - pos < 11 || !int.TryParse(Encoding.Latin1.GetString(m_data, pos + 6, 5), out cel) || cel < 0 || pos + 11 + cel > end)
                {
                    Warnings.Add($"A TRE in {aArea} of {FileName} runs past the end of its area and was dropped.");
                    return;
                }
                aTREs.Add(Read(Kind.TaggedRecordExtension, pos, 11 + cel, TRE));
                pos += 11 + cel;
            }
        }

        private long L(String aValue)
            => long.TryParse(aValue, out long value) ? value : throw new FormatException($"'{aValue}' in {FileName} is not a number.");

        private int I(String aValue) => (int)L(aValue);

        private FormatException PastTheEnd(Kind aKind) => new FormatException($"A length of the {aKind} points past the end of {FileName}.");

        private static IEnumerable<String> Expand(String aField)
        {
            String[] parts = aField.Split(':', '*');
            return parts.Length < 3 ? new[] { aField } : Enumerable.Range(1, int.Parse(parts[2])).Select(n => $"{parts[0]}{n}:{parts[1]}");
        }

        #endregion
    }
}
