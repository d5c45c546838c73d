using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using InDesign;
using InDesignStandIn;
using PdfNormalizer.Client;
using Xunit;

namespace PdfNormalizer.Tests
{
    public class Pdf2PdfTests : IDisposable
    {
        /// <summary>
        /// A random hex GUID name under the temp path keeps runs apart. The folder is not created
        /// here, so it exists only once an export has made it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Pdf2Pdf _pdf2Pdf = new Pdf2Pdf();

        public void Dispose()
        {
            _pdf2Pdf.Dispose();
            // A test that wrote nothing leaves no folder, and Directory.Delete throws for a
            // missing one.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Valid only while connected: after Dispose, CurrentApplication is null and the cast gives
        /// null.
        /// </summary>
        private InDesignApplication Application { get { return (InDesignApplication)_pdf2Pdf.CurrentApplication; } }

        private Document NewDocument(int pageCount)
        {
            var document = _pdf2Pdf.CurrentApplication.Documents.Add();
            for (int i = 1; i < pageCount; i++)
                document.Pages.Add();
            return document;
        }

        private string PathOf(string name) { return Path.Combine(_folder, name); }

        private string Read(string name) { return File.ReadAllText(PathOf(name)).Trim(); }

        /// <summary>
        /// File names only, sorted, so the comparisons do not depend on the order in which the file
        /// system lists them.
        /// </summary>
        private string[] Written() { return Directory.GetFiles(_folder).Select(Path.GetFileName).OrderBy(n => n).ToArray(); }

        /// <summary>
        /// Always passes p.jpg. The tests show that a single page keeps that name and that several
        /// pages get _N suffixes.
        /// </summary>
        private bool ExportPages(Document document, string pageIndexes, Pdf2Pdf.Export.ExportRanges range = Pdf2Pdf.Export.ExportRanges.Range)
        {
            return _pdf2Pdf.ExportToJpg(document, PathOf("p.jpg"), new Pdf2Pdf.Export { PageIndexes = pageIndexes, ExportRange = range });
        }

        [Fact]
        public void Connect_CreatesTheApplicationRunsTheScriptAndTakesTheDefaultPreset()
        {
            // A culture with a comma decimal separator is set before connecting; the last
            // assertion shows the constructor switches the thread to the invariant culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            using (var pdf2Pdf = new Pdf2Pdf("library.jsx"))
            {
                Assert.Equal("library.jsx", ((InDesignApplication)pdf2Pdf.CurrentApplication).Script);
                Assert.Equal("[PdfNormalizer]", pdf2Pdf.PdfPresetName);
                Assert.Equal(CultureInfo.InvariantCulture, Thread.CurrentThread.CurrentCulture);
            }
        }

        [Fact]
        public void ExportToPdf_WritesAllPagesWithTheNamedPresetIntoANewFolder()
        {
            // The subfolder new does not exist yet, so a passing test shows that ExportToPdf
            // creates missing folders.
            var pdf = Path.Combine(_folder, "new", "out.pdf");

            Assert.True(_pdf2Pdf.ExportToPdf(NewDocument(2), pdf, "[Screen]"));

            Assert.Equal("PDF with preset [Screen], 2 pages", File.ReadAllText(pdf).Trim());
            // The page range ends up on the application's PDF export preferences, not in the
            // Export call.
            Assert.Equal(idPageRange.idAllPages, Application.PDFExportPreferences.PageRange);
        }

        [Fact]
        public void ExportToPdf_ChoosesThePreset()
        {
            var document = NewDocument(1);

            Assert.True(_pdf2Pdf.ExportToPdf(document, PathOf("default.pdf")));
            // An unknown preset name still succeeds; the written text shows that [Print], the
            // first preset, was used.
            Assert.True(_pdf2Pdf.ExportToPdf(document, PathOf("unknown.pdf"), "[Unknown]"));
            // A null document returns false instead of throwing, and no file is written.
            Assert.False(_pdf2Pdf.ExportToPdf(null, PathOf("null.pdf"), "[Screen]"));
            ((PresetList)Application.PDFExportPresets).Items.Clear();
            // With the preset list emptied, the export returns false and writes nothing, so
            // Written lists only two files.
            Assert.False(_pdf2Pdf.ExportToPdf(document, PathOf("none.pdf"), "[Screen]"));

            Assert.Equal("PDF with preset [PdfNormalizer], 1 pages", Read("default.pdf"));
            Assert.Equal("PDF with preset [Print], 1 pages", Read("unknown.pdf"));
            Assert.Equal(new[] { "default.pdf", "unknown.pdf" }, Written());
        }

        [Fact]
        public void ExportToJpg_WritesEachListedPage()
        {
            // Traced on 10 pages, 1 gives page 1 and 3-5 gives 3, 4 and 5. The reversed range 9-7
            // still gives 7, 8 and 9, and pages 2, 6 and 10 are skipped.
            Assert.True(ExportPages(NewDocument(10), "1;3-5;9-7"));

            Assert.Equal(new[] { "p_1.jpg", "p_3.jpg", "p_4.jpg", "p_5.jpg", "p_7.jpg", "p_8.jpg", "p_9.jpg" }, Written());
            // With nothing set on Export, these are the values used: 72 ppi, maximum quality, RGB,
            // progressive rendering and no spread.
            Assert.Equal("JPEG of page 4, 612 x 792 pt, 72 ppi, quality idMaximum, colour idRGB, rendering idProgressive, spread False", Read("p_4.jpg"));
        }

        [Fact]
        public void ExportToJpg_DropsUnreadablePartsOfThePageList()
        {
            // Traced on 8 pages, a is not a number and 0 is no page. 2-b and 5- are incomplete
            // ranges, so only 3-3-6 yields pages, 3 to 6.
            Assert.True(ExportPages(NewDocument(8), "a;0;2-b;5-;3-3-6"));

            Assert.Equal(new[] { "p_3.jpg", "p_4.jpg", "p_5.jpg", "p_6.jpg" }, Written());
        }

        [Fact]
        public void ExportToJpg_NamesFilesByThePagesRequested()
        {
            var document = NewDocument(3);

            // A single page keeps the plain name p.jpg, with no page suffix.
            Assert.True(ExportPages(document, "2"));
            Assert.Equal("JPEG of page 2, 612 x 792 pt, 72 ppi, quality idMaximum, colour idRGB, rendering idProgressive, spread False", Read("p.jpg"));
            // ExportRanges.All ignores the page list and writes every page, suffixed _1 to _3,
            // beside the earlier p.jpg.
            Assert.True(ExportPages(document, "2", Pdf2Pdf.Export.ExportRanges.All));
            Assert.Equal(new[] { "p.jpg", "p_1.jpg", "p_2.jpg", "p_3.jpg" }, Written());
        }

        [Fact]
        public void ExportToJpg_FindsThePageWithItsSectionPrefix()
        {
            var document = NewDocument(2);
            var section = ((Page)document.Pages[1]).AppliedSection;
            section.SectionPrefix = "A";

            Assert.True(ExportPages(document, "1"));
            Assert.StartsWith("JPEG of page A1,", Read("p.jpg"));
            // Now the page name itself is A2, and the expected text shows the prefix only once.
            section.IncludeSectionPrefix = true;
            Assert.True(ExportPages(document, "2"));
            Assert.StartsWith("JPEG of page A2,", Read("p.jpg"));
        }

        [Fact]
        public void ExportToJpg_SizeLimitShrinksPagesAndItemsButNeverEnlarges()
        {
            var document = NewDocument(1);
            var page = (InDesignPage)document.Pages[1];
            var rectangle = (InDesignRectangle)page.Rectangles.Add();

            // Traced on a 612 x 792 pt page, the 306 width limit gives the factor 0.5 and the 1000
            // height limit needs none, so the page becomes 306 x 396. The rectangle 0,0,792,612
            // shrinks about its centre (396, 306) to 198,153,594,459.
            Assert.True(_pdf2Pdf.ExportToJpg(document, PathOf("small.jpg"), new Pdf2Pdf.Export { Width = 306, Height = 1000 }));
            // A 1000 limit exceeds the page, which is now 306 wide, so nothing is enlarged; the
            // shrink from the first export stays on the document.
            Assert.True(_pdf2Pdf.ExportToJpg(document, PathOf("large.jpg"), new Pdf2Pdf.Export { Width = 1000 }));

            Assert.Equal(new[] { 306.0, 396.0 }, new[] { page.PageWidth, page.PageHeight });
            Assert.Equal(new[] { 198.0, 153.0, 594.0, 459.0 }, (double[])rectangle.GeometricBounds);
            Assert.StartsWith("JPEG of page 1, 306 x 396 pt,", Read("large.jpg"));
            // The export leaves the view units in millimetres.
            Assert.Equal(idMeasurementUnits.idMillimeters, document.ViewPreferences.HorizontalMeasurementUnits);
        }

        [Fact]
        public void ExportToJpg_PutsTheJpegPreferencesBack()
        {
            // Non-default values set before the export. The written file shows the export's own
            // settings, and the next assertion shows that these values are back afterwards.
            var preferences = Application.JPEGExportPreferences;
            preferences.ExportingSpread = true;
            preferences.ExportResolution = 300;
            preferences.JPEGQuality = idJPEGOptionsQuality.idLow;
            preferences.JpegColorSpace = idJpegColorSpaceEnum.idGray;
            preferences.JPEGRenderingStyle = idJPEGOptionsFormat.idBaseline;

            Assert.True(_pdf2Pdf.ExportToJpg(NewDocument(1), PathOf("p.jpg"), new Pdf2Pdf.Export { ExportResolution = 150, ExportColor = Pdf2Pdf.Export.ExportColors.CMYK }));

            Assert.Equal("JPEG of page 1, 612 x 792 pt, 150 ppi, quality idMaximum, colour idCMYK, rendering idProgressive, spread False", Read("p.jpg"));
            Assert.Equal(new object[] { true, 300.0, idJPEGOptionsQuality.idLow, idJpegColorSpaceEnum.idGray, idJPEGOptionsFormat.idBaseline },
                new object[] { preferences.ExportingSpread, preferences.ExportResolution, preferences.JPEGQuality, preferences.JpegColorSpace, preferences.JPEGRenderingStyle });
        }

        [Fact]
        public void Metadata_IsWrittenAndReadBackAndAFailedReadGivesNull()
        {
            var document = NewDocument(1);

            _pdf2Pdf.SetMetadata(document, new Pdf2Pdf.MetaData { Title = "Title", Author = "Author", Description = "Description" });
            var metaData = _pdf2Pdf.GetMetaData(document);

            Assert.Equal(new[] { "Title", "Author", "Description" }, new[] { metaData.Title, metaData.Author, metaData.Description });
            // A null document gives null metadata rather than an exception.
            Assert.Null(_pdf2Pdf.GetMetaData(null));
        }

        [Fact]
        public void Dispose_QuitsOnceWithoutSaving()
        {
            var application = Application;

            // The second Dispose must not quit again; Quits records each Quit call with its save
            // option.
            _pdf2Pdf.Dispose();
            _pdf2Pdf.Dispose();

            Assert.Equal(new[] { idSaveOptions.idNo }, application.Quits.ToArray());
            Assert.Null(_pdf2Pdf.CurrentApplication);
        }
    }
}
