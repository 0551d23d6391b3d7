using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Core.Logic;
using iTextSharp.text.pdf;
using Xunit;

namespace RAE.Tests
{
    public class PdfTests
    {
        private static string[] ExportedTexts(Core.Model.Hierarchy.Research research)
        {
            var path = Path.GetTempFileName();
            new PdfExportManager().Export(research, path);
            var reader = new PdfReader(path);
            var content = Encoding.GetEncoding("ISO-8859-1").GetString(reader.GetPageContent(1));
            reader.Close();
            File.Delete(path);
            return Regex.Matches(content, @"\((.*?)\)\s*Tj").Cast<Match>().Select(match => match.Groups[1].Value).ToArray();
        }

        [Fact]
        public void ExportWritesHeadingsAndValues()
        {
            Assert.Equal(new[] { "Element", "Keyword", "Pump", "More", "Valve", "Less" },
                         ExportedTexts(ProjectsTests.CreateResearch()));
        }

        [Fact]
        public void AResearchWithoutCasesGetsOneBlankRow()
        {
            var research = ProjectsTests.CreateResearch();
            research.Cases.Clear();

            Assert.Equal(new[] { "Element", "Keyword", "", "" }, ExportedTexts(research));
        }

        [Fact]
        public void ACaseWithoutAColumnGivesAnEmptyCell()
        {
            var research = ProjectsTests.CreateResearch();
            research.Cases.Add(ProjectsTests.Case("Keyword", "Late"));

            Assert.Equal(new[] { "Element", "Keyword", "Pump", "More", "Valve", "Less", "Late" },
                         ExportedTexts(research));
        }
    }
}
