/*
 * Exports researches with PdfExportManager and reads the first page back with iTextSharp to check
 * which texts it draws, in order. Export finds the page's single font and decodes strings through
 * that font's ToUnicode map when it has one, else reads them byte by byte as ISO-8859-1,
 * collecting the operand of every Tj operator. The tests cover a Russian case in a registered
 * TrueType font, headings followed by each case's values, the row drawn for a research without
 * cases, and a case that lacks a column.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Core.Logic;
using Core.Model.Column;
using Core.Model.Hierarchy;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace RAE.Tests
{
    public class PdfTests
    {
        /// <summary>
        /// Only the Russian test registers this folder; the other tests export with whatever font a
        /// new manager starts with.
        /// </summary>
        private const string FontFolder = "/usr/share/fonts/truetype/dejavu";

        /// <summary>
        /// Exports the research and returns the texts that its first page shows, read through the
        /// ToUnicode map of the page's one font where it has one, and that font.
        /// </summary>
        private static Tuple<string[], PdfDictionary> Export(Research research, PdfExportManager manager)
        {
            var path = Path.GetTempFileName();
            manager.Export(research, path);
            var reader = new PdfReader(path);
            var fonts = reader.GetPageN(1).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
            // Single throws unless the page uses exactly one font, so every test's export must
            // draw with one font.
            var font = fonts.GetAsDict(fonts.Keys.Single());
            // ISO-8859-1 maps each byte 0 to 255 to the character with the same code, so each byte
            // stays one character.
            Func<byte[], string> decode = Encoding.GetEncoding("ISO-8859-1").GetString;
            var toUnicode = font.GetAsStream(PdfName.Tounicode);
            // The regex takes only ranges whose start and end are the same four hex digits, each
            // mapping one glyph; for example, <0005> <0005> <0041> maps glyph 5 to A.
            if (toUnicode != null)
            {
                // Identity-H writes each character as its two-byte glyph number, which the map turns back.
                var characters = Regex.Matches(Encoding.ASCII.GetString(PdfReader.GetStreamBytes((PrStream)toUnicode)), @"<(\w{4})>\s*<\1>\s*<(\w{4})>")
                                      .Cast<Match>().ToDictionary(match => Convert.ToInt32(match.Groups[1].Value, 16),
                                                                  match => (char)Convert.ToInt32(match.Groups[2].Value, 16));
                // Bytes are read in pairs, high byte first: 0x00 then 0x05 give glyph 5; a glyph
                // missing from the map throws KeyNotFoundException.
                decode = bytes => new string(Enumerable.Range(0, bytes.Length / 2).Select(i => characters[bytes[2 * i] << 8 | bytes[2 * i + 1]]).ToArray());
            }

            var parser = new PdfContentParser(new PrTokeniser(reader.GetPageContent(1)));
            var operands = new List<PdfObject>();
            var texts = new List<string>();
            // Parse fills the list with an operator's operands followed by the operator itself,
            // and an empty list means the content has ended.
            while (parser.Parse(operands).Count > 0)
            {
                if (operands[operands.Count - 1].ToString() == "Tj")
                {
                    // Tj takes a single string operand, so the first entry is the text drawn.
                    texts.Add(decode(((PdfString)operands[0]).GetBytes()));
                }
            }
            reader.Close();
            File.Delete(path);
            return Tuple.Create(texts.ToArray(), font);
        }

        private static string[] ExportedTexts(Research research)
        {
            return Export(research, new PdfExportManager()).Item1;
        }

        [Fact]
        public void ExportWritesRussianTextInTheOptionsFont()
        {
            // FontFactory registers every font file in the folder under its names, so a lookup by
            // family name can find DejaVu Sans.
            FontFactory.RegisterDirectory(FontFolder);
            var research = Research.CreateResearch();
            research.Columns = new List<ExaminationColumn> { new ExaminationColumn("Элемент", ColumnType.Element) };
            research.Cases.Add(ProjectsTests.Case("Элемент", "Насос"));
            var manager = new PdfExportManager();
            manager.SetFont("DejaVu Sans");

            var exported = Export(research, manager);

            // Identity-H encoding and a base font name carrying a subset tag before the plus sign
            // show the font was embedded as a subset.
            Assert.Equal(new PdfName(BaseFont.IDENTITY_H), exported.Item2.GetAsName(PdfName.Encoding));
            Assert.Contains("+DejaVuSans", exported.Item2.GetAsName(PdfName.Basefont).ToString());
            Assert.Equal(new[] { "Элемент", "Насос" }, exported.Item1);
        }

        [Fact]
        public void ExportWritesHeadingsAndValues()
        {
            // The texts come in order: the two headings, then each case's cells in column order.
            Assert.Equal(new[] { "Element", "Keyword", "Pump", "More", "Valve", "Less" },
                         ExportedTexts(ProjectsTests.CreateResearch()));
        }

        [Fact]
        public void AResearchWithoutCasesGetsOneBlankRow()
        {
            var research = ProjectsTests.CreateResearch();
            research.Cases.Clear();

            // With no cases, two empty strings, one for each column, follow the headings.
            Assert.Equal(new[] { "Element", "Keyword", "", "" }, ExportedTexts(research));
        }

        [Fact]
        public void ACaseWithoutAColumnGivesAnEmptyCell()
        {
            var research = ProjectsTests.CreateResearch();
            research.Cases.Add(ProjectsTests.Case("Keyword", "Late"));

            // Unlike the blank row, the missing Element cell draws no text at all, so only Late
            // follows Less.
            Assert.Equal(new[] { "Element", "Keyword", "Pump", "More", "Valve", "Less", "Late" },
                         ExportedTexts(research));
        }
    }
}
