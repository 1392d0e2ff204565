// Stand-in for BitMiracle.Docotic.Pdf: writing a saved document's objects into an object stream with a cross-reference
// stream (PDF 1.5), which PDFsharp does not write.
using System.Buffers.Binary;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace BitMiracle.Docotic.Pdf;

internal static class ObjectStreams
{
    /// <summary>
    /// Moves every object but the streams into one compressed object stream and replaces the cross-reference table
    /// with a compressed cross-reference stream. A file with an encryption dictionary, or without a plain
    /// cross-reference table, is returned as it is.
    /// </summary>
    internal static byte[] Pack(byte[] pdf, ISet<int> streamObjects)
    {
        var text = Encoding.Latin1.GetString(pdf);
        var startXref = int.Parse(Regex.Match(text, @"startxref\s+(\d+)\s+%%EOF\s*$").Groups[1].Value);
        var table = Regex.Match(text[startXref..], @"^xref\s+0\s+(\d+)\s+(.*?)trailer\s*<<(.*)>>", RegexOptions.Singleline);
        if (!table.Success || table.Groups[3].Value.Contains("/Encrypt"))
        {
            return pdf;
        }

        var entries = Regex.Matches(table.Groups[2].Value, @"(\d{10}) (\d{5}) ([nf])").ToList();
        var offsets = entries.Select((e, n) => (Number: n, Offset: int.Parse(e.Groups[1].Value), InUse: e.Groups[3].Value == "n", Generation: int.Parse(e.Groups[2].Value)))
            .Where(e => e.InUse).OrderBy(e => e.Offset).ToList();
        var size = entries.Count + 2;
        var (objectStreamNumber, xrefNumber) = (entries.Count, entries.Count + 1);

        using var output = new MemoryStream();
        var header = Regex.Replace(text[..offsets[0].Offset], @"^%PDF-1\.[0-4]", "%PDF-1.5");
        output.Write(Encoding.Latin1.GetBytes(header));

        var xref = new (byte Type, int Field2, int Field3)[size];
        xref[0] = (0, 0, 0xFFFF);
        var packedHeader = new StringBuilder();
        var packedBodies = new StringBuilder();
        var packed = 0;
        for (var i = 0; i < offsets.Count; i++)
        {
            var (number, offset, _, generation) = offsets[i];
            var end = i + 1 < offsets.Count ? offsets[i + 1].Offset : startXref;
            if (streamObjects.Contains(number) || generation != 0)
            {
                xref[number] = (1, (int)output.Length, generation);
                output.Write(pdf, offset, end - offset);
                continue;
            }

            var region = text[offset..end];
            var body = region[(region.IndexOf("obj", StringComparison.Ordinal) + 3)..region.LastIndexOf("endobj", StringComparison.Ordinal)].Trim();
            xref[number] = (2, objectStreamNumber, packed++);
            packedHeader.Append(number).Append(' ').Append(packedBodies.Length).Append(' ');
            packedBodies.Append(body).Append('\n');
        }

        xref[objectStreamNumber] = (1, (int)output.Length, 0);
        var first = packedHeader.Length;
        WriteStream(output, objectStreamNumber, $"/Type/ObjStm/N {packed}/First {first}", Encoding.Latin1.GetBytes(packedHeader.Append(packedBodies).ToString()));

        xref[xrefNumber] = (1, (int)output.Length, 0);
        var xrefData = new byte[size * 7];
        for (var n = 0; n < size; n++)
        {
            xrefData[n * 7] = xref[n].Type;
            BinaryPrimitives.WriteInt32BigEndian(xrefData.AsSpan(n * 7 + 1), xref[n].Field2);
            BinaryPrimitives.WriteUInt16BigEndian(xrefData.AsSpan(n * 7 + 5), (ushort)xref[n].Field3);
        }
        var trailer = table.Groups[3].Value;
        var keep = string.Concat(new[] { @"/Root\s*\d+\s+\d+\s+R", @"/Info\s*\d+\s+\d+\s+R", @"/ID\s*\[[^\]]*\]" }.Select(p => Regex.Match(trailer, p).Value));
        var xrefOffset = output.Length;
        WriteStream(output, xrefNumber, $"/Type/XRef/Size {size}/W[1 4 2]{keep}", xrefData);
        output.Write(Encoding.Latin1.GetBytes($"startxref\n{xrefOffset}\n%%EOF\n"));
        return output.ToArray();
    }

    private static void WriteStream(MemoryStream output, int number, string entries, byte[] data)
    {
        using var compressed = new MemoryStream();
        using (var zlib = new ZLibStream(compressed, CompressionLevel.SmallestSize, leaveOpen: true))
        {
            zlib.Write(data);
        }
        output.Write(Encoding.Latin1.GetBytes($"{number} 0 obj\n<<{entries}/Filter/FlateDecode/Length {compressed.Length}>>\nstream\n"));
        compressed.WriteTo(output);
        output.Write("\nendstream\nendobj\n"u8);
    }
}
