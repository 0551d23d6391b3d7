/*
 * Writes a research's cases as a single table in an A4 PDF using iTextSharp: one header row of
 * column names, then one row per case, with each cell taken from the case property that has the
 * column's name. Export creates or overwrites the file, opens the document, has CreatePages build
 * the table, then closes it. Fonts are looked up by the family name set through SetFont, Calibri
 * by default, among the font directories the static constructor registers once. They are embedded
 * with Identity-H encoding so that Unicode text such as Cyrillic can be drawn.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

using Core.Model.Column;
using Core.Model.Hierarchy;
using Core.Shared.Monads;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Core.Logic
{
    public class PdfExportManager
    {
        private string _fontFamily = "Calibri";

        /// <summary>
        /// Registers the system's fonts once, so the font named in the options can be found.
        /// </summary>
        static PdfExportManager()
        {
            FontFactory.RegisterDirectories();
        }

        public void Export(Research research, string filePath)
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
            {
                // Margins in points are left 10, right 10, top 90 and bottom 10.
                Document document = new Document(PageSize.A4, 10, 10, 90, 10);
                PdfWriter writer = PdfWriter.GetInstance(document, fileStream);

                document.AddTitle(string.Format("Research on {0}", research.Date));
                document.Open();

                CreatePages(research, document);

                // Close finishes the PDF and must happen before the using block disposes the
                // stream.
                document.Close();
            }
        }

        public void SetFont(string fontFamily)
        {
            _fontFamily = fontFamily;
        }

        private void CreatePages(Research research, Document document)
        {
            document.NewPage();

            // A table needs at least one column, so a research with no columns gets a one-column
            // table holding a single blank cell.
            int columnsCount = !research.Columns.Any() ? 1 : research.Columns.Count();

            var table = new PdfPTable(columnsCount);
            table.DefaultCell.Padding = 3;
            table.WidthPercentage = 100;
            table.DefaultCell.BorderWidth = 1;
            table.DefaultCell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;

            if (!research.Columns.Any())
            { 
                table.HeaderRows = 0;
                table.AddCell(FormatPhrase(" "));

            }
            else 
            {   //headers
                foreach (var column in research.Columns)
                    table.AddCell(FormatHeaderPhrase(column.Name)); 
                // With one header row, the column names repeat at the top of each page when the
                // table runs over several pages.
                table.HeaderRows = 1;                         
                table.DefaultCell.BorderWidth = 1;

                var columns = research.Columns.ToList();
                //cases
                if (research.Cases.Count == 0)
                {
                    // With columns but no cases, one blank row of columnsCount cells is added
                    // below the headers.
                    for (int i = 0; i < columnsCount; i++)
                    {
                        table.AddCell(FormatPhrase(" "));
                    }
                }
                else
                {
                    // Cells are added in the order of columns, so each case's row lines up with
                    // the header row; a case with three matching keys under four columns still
                    // fills four cells.
                    foreach (ExpandoObject element in research.Cases)
                    {
                        foreach (var column in columns)
                        {
                            // When no key equals the column name, FirstOrDefault gives a default
                            // pair whose Value is null, and that goes to Return together with
                            // string.Empty.
                            var pair = ((IEnumerable<KeyValuePair<string, object>>)element).FirstOrDefault(p => p.Key == column.Name);

                            table.AddCell(FormatPhrase(pair.Value.Return(c => c.ToString(), string.Empty)));
                        }
                    }
                }
            }            
            document.Add(table);
        }

        private Phrase FormatHeaderPhrase(string value)
        {
            // Header cells use the same size 8 normal face as body cells, with black set
            // explicitly.
            return new Phrase(value, FontFactory.GetFont(_fontFamily, BaseFont.IDENTITY_H, BaseFont.EMBEDDED, 8, Font.NORMAL, iTextSharp.text.BaseColor.Black));
        }

        private Phrase FormatPhrase(string value)
        {
            return new Phrase(value, FontFactory.GetFont(_fontFamily, BaseFont.IDENTITY_H, BaseFont.EMBEDDED, 8));
        }
    }
}
