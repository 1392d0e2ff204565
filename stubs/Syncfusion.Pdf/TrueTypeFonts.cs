// Shared by the Syncfusion and the Docotic stand-in (linked into both): the strings that page content shows in each
// font, and what embedding or subsetting a TrueType font program needs (its metrics, its character map, its outlines).
using System.Buffers.Binary;
using System.Globalization;
using System.Text;

namespace StandIn;

internal static class ContentText
{
    /// <summary>The page's content streams, decoded and put together.</summary>
    internal static byte[] PageContent(PdfSharp.Pdf.PdfPage page) =>
        [.. page.Contents.Elements.OfType<PdfSharp.Pdf.Advanced.PdfReference>().SelectMany(r => ((PdfSharp.Pdf.PdfDictionary)r.Value).Stream?.UnfilteredValue ?? [])];

    /// <summary>The strings that the text operators (Tj, TJ, ', ") of a content stream show, with the font resource name in effect.</summary>
    internal static IEnumerable<(string Font, byte[] Codes)> ShownStrings(byte[] content)
    {
        string font = null;
        var operands = new List<object>();
        var i = 0;
        while (i < content.Length)
        {
            var c = (char)content[i];
            if (char.IsWhiteSpace(c) || c == '[' || c == ']' || c == '{' || c == '}')
            {
                i++;
            }
            else if (c == '%')
            {
                while (i < content.Length && content[i] != '\n' && content[i] != '\r') i++;
            }
            else if (c == '(')
            {
                operands.Add(ReadLiteral(content, ref i));
            }
            else if (c == '<' && i + 1 < content.Length && content[i + 1] != '<')
            {
                var end = Array.IndexOf(content, (byte)'>', i);
                var hex = new string(Encoding.ASCII.GetString(content, i + 1, end - i - 1).Where(Uri.IsHexDigit).ToArray());
                operands.Add(Convert.FromHexString(hex.Length % 2 == 0 ? hex : hex + "0"));
                i = end + 1;
            }
            else if (c == '<' || c == '>')
            {
                i += 2;
            }
            else
            {
                var start = i++;
                while (i < content.Length && !char.IsWhiteSpace((char)content[i]) && "/[]()<>{}%".IndexOf((char)content[i]) < 0) i++;
                var token = Encoding.Latin1.GetString(content, start, i - start);
                if (c == '/' || double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                {
                    operands.Add(token);
                    continue;
                }

                if (token == "Tf")
                {
                    font = operands.OfType<string>().FirstOrDefault(o => o.StartsWith('/'));
                }
                else if (token is "Tj" or "TJ" or "'" or "\"" && font != null)
                {
                    foreach (var codes in operands.OfType<byte[]>())
                    {
                        yield return (font, codes);
                    }
                }
                else if (token == "ID")
                {
                    // Inline image data: skip to its end (EI after white space).
                    while (i + 2 < content.Length && !(char.IsWhiteSpace((char)content[i]) && content[i + 1] == 'E' && content[i + 2] == 'I')) i++;
                    i += 3;
                }
                operands.Clear();
            }
        }
    }

    private static byte[] ReadLiteral(byte[] content, ref int i)
    {
        var bytes = new List<byte>();
        var depth = 0;
        for (i++; i < content.Length; i++)
        {
            var b = content[i];
            if (b == '\\' && i + 1 < content.Length)
            {
                var next = content[++i];
                if (next >= '0' && next <= '7')
                {
                    var value = 0;
                    for (var n = 0; n < 3 && i < content.Length && content[i] >= '0' && content[i] <= '7'; n++, i++) value = value * 8 + content[i] - '0';
                    i--;
                    bytes.Add((byte)value);
                }
                else if (next != '\r' && next != '\n')
                {
                    bytes.Add(next switch { (byte)'n' => 10, (byte)'r' => 13, (byte)'t' => 9, (byte)'b' => 8, (byte)'f' => 12, _ => next });
                }
                continue;
            }
            if (b == '(') depth++;
            if (b == ')' && depth-- == 0) break;
            bytes.Add(b);
        }
        i++;
        return [.. bytes];
    }
}

internal sealed class TrueTypeFont
{
    private readonly byte[] _Data;
    private readonly Dictionary<string, int> _Tables;

    internal TrueTypeFont(byte[] data)
    {
        _Data = data;
        _Tables = Enumerable.Range(0, U16(4)).Select(t => 12 + 16 * t).ToDictionary(r => Encoding.ASCII.GetString(data, r, 4), r => U32(r + 8));
    }

    private int U16(int at) => BinaryPrimitives.ReadUInt16BigEndian(_Data.AsSpan(at));
    private int S16(int at) => BinaryPrimitives.ReadInt16BigEndian(_Data.AsSpan(at));
    private int U32(int at) => (int)BinaryPrimitives.ReadUInt32BigEndian(_Data.AsSpan(at));

    /// <summary>A length in font units as thousandths of the text size.</summary>
    internal int Scale(int units) => units * 1000 / U16(_Tables["head"] + 18);

    internal int[] BoundingBox => [.. new[] { 36, 38, 40, 42 }.Select(o => Scale(S16(_Tables["head"] + o)))];
    internal int Ascent => Scale(S16(_Tables["hhea"] + 4));
    internal int Descent => Scale(S16(_Tables["hhea"] + 6));

    internal int AdvanceWidth(int glyph) => Scale(U16(_Tables["hmtx"] + 4 * Math.Min(glyph, U16(_Tables["hhea"] + 34) - 1)));

    /// <summary>The glyph of a Unicode character, from the font's format 4 Unicode character map; 0 when it has none.</summary>
    internal int GlyphOf(int character)
    {
        var cmap = _Tables["cmap"];
        var map = Enumerable.Range(0, U16(cmap + 2)).Select(i => cmap + 4 + 8 * i)
            .Where(r => U16(r) is 0 or 3 && U16(cmap + U32(r + 4)) == 4).Select(r => cmap + U32(r + 4)).FirstOrDefault();
        if (map == 0)
        {
            return 0;
        }

        var segments = U16(map + 6) / 2;
        for (var i = 0; i < segments; i++)
        {
            if (U16(map + 14 + 2 * i) < character)
            {
                continue;
            }
            var start = U16(map + 16 + 2 * segments + 2 * i);
            var delta = U16(map + 16 + 4 * segments + 2 * i);
            var rangeOffsetAt = map + 16 + 6 * segments + 2 * i;
            if (start > character)
            {
                return 0;
            }
            if (U16(rangeOffsetAt) == 0)
            {
                return (character + delta) & 0xFFFF;
            }
            var glyph = U16(rangeOffsetAt + U16(rangeOffsetAt) + 2 * (character - start));
            return glyph == 0 ? 0 : (glyph + delta) & 0xFFFF;
        }
        return 0;
    }
}

internal static class TrueTypeGlyphs
{
    /// <summary>The font program with empty outlines for every glyph but the kept ones and the glyphs they are composed of.</summary>
    internal static byte[] KeepOnly(byte[] font, HashSet<int> keep)
    {
        int U16(int at) => BinaryPrimitives.ReadUInt16BigEndian(font.AsSpan(at));
        int U32(int at) => (int)BinaryPrimitives.ReadUInt32BigEndian(font.AsSpan(at));

        var numTables = U16(4);
        var tables = Enumerable.Range(0, numTables).Select(t => 12 + 16 * t)
            .Select(r => (Tag: Encoding.ASCII.GetString(font, r, 4), Offset: U32(r + 8), Length: U32(r + 12))).ToList();
        var table = tables.ToDictionary(t => t.Tag);
        var longLoca = U16(table["head"].Offset + 50) == 1;
        var numGlyphs = U16(table["maxp"].Offset + 4);
        var glyf = table["glyf"].Offset;
        int Offset(int g) => longLoca ? U32(table["loca"].Offset + 4 * g) : U16(table["loca"].Offset + 2 * g) * 2;

        var kept = new HashSet<int>();
        var pending = new Stack<int>(keep.Where(g => g < numGlyphs));
        while (pending.Count > 0)
        {
            var g = pending.Pop();
            if (!kept.Add(g) || Offset(g + 1) - Offset(g) < 10 || (short)U16(glyf + Offset(g)) >= 0)
            {
                continue;
            }
            for (var p = glyf + Offset(g) + 10; ; )
            {
                var flags = U16(p);
                pending.Push(U16(p + 2));
                p += 4 + ((flags & 1) != 0 ? 4 : 2) + ((flags & 8) != 0 ? 2 : (flags & 0x40) != 0 ? 4 : (flags & 0x80) != 0 ? 8 : 0);
                if ((flags & 0x20) == 0) break;
            }
        }

        var newGlyf = new MemoryStream();
        var offsets = new int[numGlyphs + 1];
        for (var g = 0; g < numGlyphs; g++)
        {
            offsets[g] = (int)newGlyf.Length;
            if (kept.Contains(g))
            {
                newGlyf.Write(font, glyf + Offset(g), Offset(g + 1) - Offset(g));
                while (newGlyf.Length % 4 != 0) newGlyf.WriteByte(0);
            }
        }
        offsets[numGlyphs] = (int)newGlyf.Length;
        var newLoca = longLoca
            ? offsets.SelectMany(o => new[] { (byte)(o >> 24), (byte)(o >> 16), (byte)(o >> 8), (byte)o }).ToArray()
            : offsets.SelectMany(o => new[] { (byte)(o >> 9), (byte)(o >> 1) }).ToArray();

        var output = new MemoryStream();
        output.Write(font, 0, 12 + 16 * numTables);
        var directory = output.GetBuffer();
        for (var t = 0; t < numTables; t++)
        {
            var data = tables[t].Tag switch
            {
                "glyf" => newGlyf.ToArray(),
                "loca" => newLoca,
                _ => font.AsSpan(tables[t].Offset, tables[t].Length).ToArray(),
            };
            var record = 12 + 16 * t;
            uint checksum = 0;
            for (var k = 0; k < data.Length; k += 4) checksum += (uint)(data[k] << 24 | (k + 1 < data.Length ? data[k + 1] << 16 : 0) | (k + 2 < data.Length ? data[k + 2] << 8 : 0) | (k + 3 < data.Length ? data[k + 3] : 0));
            directory = output.GetBuffer();
            BinaryPrimitives.WriteUInt32BigEndian(directory.AsSpan(record + 4), checksum);
            BinaryPrimitives.WriteUInt32BigEndian(directory.AsSpan(record + 8), (uint)output.Length);
            BinaryPrimitives.WriteUInt32BigEndian(directory.AsSpan(record + 12), (uint)data.Length);
            output.Write(data);
            while (output.Length % 4 != 0) output.WriteByte(0);
        }
        return output.ToArray();
    }
}
