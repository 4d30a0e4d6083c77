/*
 * Generates small NITF and NSIF files as strings with one character per byte, so tests can read
 * files whose field values they know. Segments are collected per kind in m_segments. Bytes then
 * writes the file header, whose counts table lists each segment's subheader and data lengths,
 * followed by every subheader and its data in slot order. The header is built twice because it
 * contains its own length and the file length. Write puts the bytes under the output folder's nitf
 * directory and returns the path the tests open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SupportDataModels.Tests
{
    /// <summary>
    /// Builds NITF 2.0, NITF 2.1 and NSIF 1.0 files in code: a header and the segments added, each
    /// with plain field values, written under the test output folder's nitf/.
    /// </summary>
    internal sealed class NITFFileBuilder
    {
        private readonly String m_version;
        // Slots in file order: images, graphics (2.0: symbols), labels (2.0), texts, DES, RES.
        private readonly List<(String Subheader, String Data)>[] m_segments = Enumerable.Range(0, 6).Select(_ => new List<(String, String)>()).ToArray();

        /// <summary>
        /// Header settings are read only by Bytes, so they can be changed at any time before Write.
        /// </summary>
        internal String Title = "Test file", HeaderTREs = "";
        internal char FileClass = 'U';
        /// <summary>
        /// HeaderOverflow goes into the header's extension field; FileLengthError is added to the
        /// written file length, so a test can produce a wrong FL.
        /// </summary>
        internal int HeaderOverflow, FileLengthError;

        internal NITFFileBuilder(String aVersion = "NITF02.10")
        {
            m_version = aVersion;
        }

        private bool V20 => m_version == "NITF02.00";

        /// <summary>
        /// Left-aligned text field, padded with spaces or cut to the width: A("ab", 4) is "ab  "
        /// and A("abcdef", 4) is "abcd".
        /// </summary>
        internal static String A(String aValue, int aLength) => aValue.PadRight(aLength).Substring(0, aLength);

        /// <summary>
        /// Right-aligned number field padded with zeros, so N(7, 3) is "007"; a longer number is
        /// written in full.
        /// </summary>
        internal static String N(long aValue, int aLength) => aValue.ToString().PadLeft(aLength, '0');

        /// <summary>
        /// A TRE is its 6-character tag, a 5-digit data length and the data, so TRE("ZZHDR1",
        /// "header") gives "ZZHDR100006header".
        /// </summary>
        internal static String TRE(String aTag, String aData) => A(aTag, 6) + N(aData.Length, 5) + aData;

        /// <summary>
        /// The data is 1 + 7 + 7 + 1026 = 1041 characters, all zeros after the two error fields.
        /// </summary>
        internal static String RPC00B(String aErrBias, String aErrRand) => TRE("RPC00B", "1" + A(aErrBias, 7) + A(aErrRand, 7) + new String('0', 1026));

        /// <summary>
        /// The classification letter followed by 166 spaces for the rest of the security block.
        /// </summary>
        private static String Security(char aClass) => aClass + new String(' ', 166);

        /// <summary>
        /// An empty list gives "00000" with no overflow field; otherwise the length also counts the
        /// 3-digit overflow field, so 20 TRE characters with aOverflow 1 give "00023" + "001".
        /// </summary>
        private static String Extension(String aTREs, int aOverflow) => aTREs.Length == 0 ? "00000" : N(aTREs.Length + 3, 5) + N(aOverflow, 3) + aTREs;

        /// <summary>
        /// Appends in call order within a slot, while Bytes writes slots in a fixed order whatever
        /// order the calls came in; returns this so calls can be chained.
        /// </summary>
        private NITFFileBuilder Add(int aSlot, String aSubheader, String aData)
        {
            m_segments[aSlot].Add((aSubheader, aData));
            return this;
        }

        /// <summary>One band with one two-entry LUT (00 FF).</summary>
        internal NITFFileBuilder Image(String aICAT, char aClass = 'U', String aTREs = "", int aOverflow = 0)
            => Add(0, "IM" + A("I" + m_segments[0].Count, 10) + A("20260101000000", 14) + A("", 17) + A("Image", 80) + Security(aClass) +
                "0" + A("", 42) + "00000001" + "00000001" + "INT" + A("MONO", 8) + A(aICAT, 8) + "08" + "R" + (V20 ? "N" : " ") +
                "0" + "NC" + "1" + "M " + A("", 6) + "N" + "   " + "1" + "00002" + "\u0000\u00FF" + "0" + "B" + "0001" + "0001" +
                "0001" + "0001" + "08" + "001" + "000" + N(0, 10) + "1.0 " + "00000" + Extension(aTREs, aOverflow), "\u0000");

        /// <summary>A graphic (2.1) or, in a 2.0 file, a symbol with a one-entry colour LUT.</summary>
        internal NITFFileBuilder Graphic(char aClass = 'U')
            => Add(1, V20
                ? "SY" + A("S1", 10) + A("Symbol", 20) + Security(aClass) + "0" + "B" + "0001" + "0001" + "0001" + "1" + "001" + "000" +
                    N(0, 10) + N(0, 10) + "C" + N(0, 6) + "000" + "001" + "\u00FF\u0000\u0000" + "00000"
                : "SY" + A("G1", 10) + A("Graphic", 20) + Security(aClass) + "0" + "C" + N(0, 13) + "001" + "000" + N(0, 10) +
                    N(0, 10) + "C" + N(0, 10) + "00" + "00000", "G");

        /// <summary>
        /// Labels are a 2.0 segment; for any other version, Bytes writes "000" in the label count
        /// slot.
        /// </summary>
        internal NITFFileBuilder Label(char aClass = 'U')
            => Add(2, "LA" + A("L1", 10) + Security(aClass) + "0" + "0" + "00" + "00" + "001" + "000" + N(0, 10) +
                "\u00FF\u00FF\u00FF" + "\u0000\u0000\u0000" + "00000", "Label");

        /// <summary>
        /// A text segment with an optional TRE list; its overflow number is always 0.
        /// </summary>
        internal NITFFileBuilder Text(char aClass = 'U', String aTREs = "")
            => Add(3, "TE" + A("T1", 7) + "000" + A("20260101000000", 14) + A("Text", 80) + Security(aClass) + "0" + "STA" +
                Extension(aTREs, 0), "Hello");

        /// <summary>A DES; an overflow DES (TRE_OVERFLOW, 2.0: Registered Extensions) names the area and item.</summary>
        internal NITFFileBuilder DES(String aId, char aClass = 'U', String aArea = null, int aItem = 0, String aData = "D")
            => Add(4, "DE" + A(aId, 25) + "01" + Security(aClass) + (aArea != null ? A(aArea, 6) + N(aItem, 3) : "") + "0000", aData);

        /// <summary>
        /// A RES with one character of data.
        /// </summary>
        internal NITFFileBuilder RES(char aClass = 'U')
            => Add(5, "RE" + A("RES1", 25) + "01" + Security(aClass) + "0000", "R");

        internal byte[] Bytes()
        {
            // Widths of the subheader length and data length fields for each slot, in the same
            // order as m_segments.
            int[] subheaderSizes = { 6, 4, 4, 4, 4, 4 }, dataSizes = { 10, 6, 3, 5, 9, 7 };
            // For each slot, this writes a 3-digit count and then a length pair per segment: one
            // image gives "001", its subheader length in 6 digits, and "0000000001" for its
            // one-character data.
            String counts = String.Concat(Enumerable.Range(0, 6).Select(slot => slot == 2 && !V20 ? "000" :
                N(m_segments[slot].Count, 3) + String.Concat(m_segments[slot].Select(s =>
                    N(s.Subheader.Length, subheaderSizes[slot]) + N(s.Data.Length, dataSizes[slot])))));
            // Subheaders and data in slot order, each subheader directly followed by its data.
            String segments = String.Concat(m_segments.SelectMany(s => s).Select(s => s.Subheader + s.Data));
            // 2.0 headers omit the three bytes before the originator and widen the originator from
            // 24 to 27 characters, so both layouts keep the same header length.
            Func<long, int, String> header = (fl, hl) => m_version + "03" + "BF01" + A("STATION", 10) + A("20260101000000", 14) +
                A(Title, 80) + Security(FileClass) + "00000" + "00000" + "0" + (V20 ? "" : "\u00FF\u0080\u0000") +
                A("Originator", V20 ? 27 : 24) + A("", 18) + N(fl, 12) + N(hl, 6) + counts + "00000" + Extension(HeaderTREs, HeaderOverflow);
            // A first pass with zero lengths measures the header; the real values are fixed-width,
            // so the second pass has the same length as long as they fit in 12 and 6 digits.
            int headerLength = header(0, 0).Length;
            // Latin1 maps each character up to U+00FF to a single byte, so the character counts
            // used as lengths are also byte counts.
            return Encoding.Latin1.GetBytes(header(headerLength + segments.Length + FileLengthError, headerLength) + segments);
        }

        /// <summary>
        /// Overwrites any existing file of the same name.
        /// </summary>
        internal String Write(String aName)
        {
            String path = Path.Combine(AppContext.BaseDirectory, "nitf", aName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Bytes());
            return path;
        }
    }
}
