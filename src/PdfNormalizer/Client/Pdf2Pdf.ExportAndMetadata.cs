/*
 * Drives the host application's document objects to export a document as PDF or as per-page JPEG
 * files, and to read or write its title, author and description. ExportToPdf picks a PDF preset by
 * name, then falls back to PdfPresetName, then to the first preset, before exporting. ExportToJpg
 * may first shrink the document through ResizeDocument when a target size is given. It then saves
 * the application-wide JPEG preferences, applies an Export object's settings, exports the selected
 * pages one file at a time and restores the saved preferences. Export, Import and MetaData are
 * plain settings holders. The public methods log failures and return false or null instead of
 * throwing.
 */
namespace PdfNormalizer.Client
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using IXVEZO_Library.Client;
    using InDesign;
    using PdfNormalizer;

    using NLog;

    public partial class Pdf2Pdf : InddConnector, IDisposable
    {
        #region Export

        /// <summary>
        /// Returns false for a null document, for no usable preset, or for any exception thrown
        /// inside the body, and true once the export call returns.
        /// </summary>
        public bool ExportToPdf(Document document, string pdfFullFileName, string pdfPressetName = null)
        {
            Log.Trace(String.Format("Exporting the document to PDf '{0}' with the preset '{1}'", pdfFullFileName, pdfPressetName));

            try
            {
                if (document == null)
                {
                    Log.Error("Variable document is not a document");
                    return false;
                }
                // An empty name is handled like null, so "" also selects PdfPresetName.
                if (String.IsNullOrEmpty(pdfPressetName))
                    pdfPressetName = PdfPresetName;

                var pdfExportPressets = CurrentApplication.PDFExportPresets;
                PDFExportPreset pdfPreset = null;
                // The application-wide PDF page range is set to all pages and stays that way after
                // this method returns.
                CurrentApplication.PDFExportPreferences.PageRange = idPageRange.idAllPages;
                if (pdfExportPressets.Count > 0)
                {
                    // A name missing from the collection makes the indexer throw; the exception is
                    // only logged at Info level so the first-preset fallback below can run. When
                    // the collection is empty the lookup is skipped and pdfPreset stays null.
                    try { pdfPreset = (PDFExportPreset)pdfExportPressets[pdfPressetName]; }
                    catch { Log.Info(String.Format("Preset {0} not found", pdfPressetName)); }
                }
                if (pdfPreset == null)
                {
                    // If FirstItem throws, no preset can be used and the method returns false
                    // without exporting.
                    try { pdfPreset = (PDFExportPreset)pdfExportPressets.FirstItem(); }
                    catch (Exception ex)
                    {
                        Log.ErrorException("No preset found", ex);
                        return false;
                    }
                }

                Log.Info(string.Format("Using preset : {0}", pdfPreset.Name));

                // Export Pdf
                var dirName = Path.GetDirectoryName(pdfFullFileName);
                // CreateDirectory creates every missing parent folder and does nothing if the
                // folder exists. A bare file name gives an empty directory name, and
                // CreateDirectory throws on that; the catch below turns it into false.
                Directory.CreateDirectory(dirName);
                // Missing.Value fills an optional COM parameter so that it keeps its default.
                document.Export(idExportFormat.idPDFType, pdfFullFileName, false, pdfPreset, Missing.Value, true);
                Log.Trace("ExportToPdf - Export done");
                return true;
            }
            catch (Exception ex) { Log.ErrorException(String.Format("Unable to export the pdf '{0}' with the preset '{1}'", pdfFullFileName, pdfPressetName), ex); return false; }
        }

        /// <summary>
        /// A null exportParameter becomes a default Export: mode Range with no page list, 72 dpi,
        /// maximum quality, RGB, progressive, no resize. That list then falls back to "1", so only
        /// the first page is exported.
        /// </summary>
        public bool ExportToJpg(Document document, string jpgFullFileName, Export exportParameter = null)
        {
            if (exportParameter == null)
                exportParameter = new Export();

            Log.Trace(String.Format("Exporting the document to JPG '{0}' with the preset '{1}'", jpgFullFileName, exportParameter.ToString()));

            try
            {
                if (document == null)
                {
                    Log.Error("Variable document is not a document");
                    return false;
                }

                // Resizing runs only when Width or Height is non-zero. Units are switched to
                // pixels first so that page size and requested size are compared in the same unit.
                // Example: an 800x600 px page with Width 400 and Height 0 gives widthRatio 0.5 and
                // heightRatio 0, reset to 1, so ratio is 0.5 and the document is halved. Width
                // 1600 gives ratio 1, and no resize happens, so pages are only ever shrunk. The
                // resize changes the document itself and is not undone here.
                if (!exportParameter.Width.Equals(0) || !exportParameter.Height.Equals(0))
                {
                    document.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idPixels;
                    document.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idPixels;
                    double documentWidth = document.DocumentPreferences.PageWidth;
                    double documentHeight = document.DocumentPreferences.PageHeight;
                    var heightRatio = exportParameter.Height/documentHeight;
                    var widthRatio = exportParameter.Width/documentWidth;
                    if (widthRatio == 0) widthRatio = 1;
                    if (heightRatio == 0) heightRatio = 1;
                    var ratio = heightRatio<widthRatio ? heightRatio : widthRatio;
                    if (ratio < 1)
                        ResizeDocument(document, ratio);

                    // Units are set to millimetres afterwards, whatever they were before the call.
                    document.ViewPreferences.HorizontalMeasurementUnits = idMeasurementUnits.idMillimeters;
                    document.ViewPreferences.VerticalMeasurementUnits = idMeasurementUnits.idMillimeters;
                }

                var dirName = Path.GetDirectoryName(jpgFullFileName);
                Directory.CreateDirectory(dirName);
                var name = Path.GetFileNameWithoutExtension(jpgFullFileName);
                var exten = Path.GetExtension(jpgFullFileName);

                // These six preference values are captured so the finally block can put them back.
                var exportPrefs = CurrentApplication.JPEGExportPreferences;
                var spread = exportPrefs.ExportingSpread;
                var range = exportPrefs.JPEGExportRange;
                var resol = exportPrefs.ExportResolution;
                var quality = exportPrefs.JPEGQuality;
                var colorSpace = exportPrefs.JpegColorSpace;
                var format = exportPrefs.JPEGRenderingStyle;

                // The application-wide JPEG preferences are overwritten here. They are put back
                // from the values saved above in the finally block, even when an export throws.
                try
                {
                    exportPrefs.ExportingSpread = exportParameter.ExportSpread;
                    // The application range is always set to an explicit range. Both branches
                    // below export one page per call through PageString, so Export.ExportRange
                    // only decides which pages are chosen.
                    exportPrefs.JPEGExportRange = idExportRangeOrAllPages.idExportRange;
                    exportPrefs.ExportResolution = exportParameter.ExportResolution;
                    // These casts pass values through unchanged because each Export enum member is
                    // defined as the matching application constant.
                    exportPrefs.JPEGQuality = (idJPEGOptionsQuality)exportParameter.ExportQuality;
                    exportPrefs.JpegColorSpace = (idJpegColorSpaceEnum)exportParameter.ExportColor;
                    exportPrefs.JPEGRenderingStyle = (idJPEGOptionsFormat)exportParameter.ExportFormat;

                    if (exportParameter.ExportRange == Export.ExportRanges.Range)
                    {
                        // An empty or null page list selects page 1.
                        if (String.IsNullOrEmpty(exportParameter.PageIndexes))
                            exportParameter.PageIndexes = "1";


                        var  pageIndexes = new HashSet<int>();
                        // The list holds entries separated by semicolons, each a page number or an
                        // "a-b" range. Example: "1;3-5;9-7" yields {1,3,4,5,7,8,9}, with reversed
                        // ranges counted downward. The HashSet drops duplicates such as "2;2".
                        var intervals = exportParameter.PageIndexes.Split(new[]{";"},StringSplitOptions.RemoveEmptyEntries);

                        foreach (var interval in intervals)
                        {
                            if (interval.Contains("-"))
                            {
                                var lst = interval.Split(new[]{"-"},StringSplitOptions.RemoveEmptyEntries);
                                // Only the first and last parts are used, so "2-4-6" means 2 to 6.
                                // "3-" leaves one part after empty entries are removed and is read
                                // as page 3.
                                if(lst.Length > 1)
                                {
                                    int start = 0;
                                    Int32.TryParse(lst[0], out start);
                                    int end = 0;
                                    Int32.TryParse(lst[lst.Length-1], out end);

                                    // TryParse leaves 0 for text that is not a number, so a range
                                    // with an unreadable end is skipped entirely.
                                    if (start != 0 && end != 0)
                                    {
                                        // When start equals end, the else loop runs once and adds
                                        // that single page.
                                        if(start < end)
                                            do
                                            {
                                                pageIndexes.Add(start);
                                                start++;
                                            } while (start <= end);
                                        else
                                            do
                                            {
                                                pageIndexes.Add(start);
                                                start--;
                                            } while (start >= end);
                                    }
                                }
                                else if(lst.Length == 1)
                                {
                                    int pageNumber = 0;
                                    Int32.TryParse(lst[0], out pageNumber);
                                    if (pageNumber != 0)
                                        pageIndexes.Add(pageNumber);
                                }
                            
                            }
                            else
                            {
                                int pageNumber = 0;
                                Int32.TryParse(interval, out pageNumber);
                                if (pageNumber != 0)
                                    pageIndexes.Add(pageNumber);
                            }
                        }

                        var pages = document.Pages;
                        // Indexes are matched against the 1-based position of a page in the
                        // document, not its page name. Numbers above the page count match nothing
                        // and produce no file.
                        for (int i = 1, l = pages.Count; i <= l; i++)
                        {
                            if (pageIndexes.Contains(i))
                            {
                                var page = pages[i] as Page;

                                // The section prefix is prepended only when the section's
                                // IncludeSectionPrefix is false. The result is written to
                                // PageString, which names the page for the export that follows.
                                string pageName = String.Format("{0}{1}", (!page.AppliedSection.IncludeSectionPrefix ? page.AppliedSection.SectionPrefix : ""), page.Name);
                                exportPrefs.PageString = pageName;

                                // The "_i" suffix depends on how many indexes were requested, not
                                // on how many pages exist. With "1;99" on a 3-page document,
                                // out/cover.jpg becomes out/cover_1.jpg, while a list of only "2"
                                // writes out/cover.jpg.
                                var pDirName = Path.Combine(dirName, String.Format("{0}{1}{2}", name, pageIndexes.Count > 1 ? String.Format("_{0}", i) : String.Empty, exten));
                                document.Export(idExportFormat.idJPG, pDirName, false, Missing.Value, Missing.Value, true);
                            }
                        }
                    }
                    else
                    {
                        var pages = document.Pages;
                        for (int i = 1, l = pages.Count; i <= l; i++)
                        {
                            var page = pages[i] as Page;

                            string pageName = String.Format("{0}{1}", (!page.AppliedSection.IncludeSectionPrefix ? page.AppliedSection.SectionPrefix : ""), page.Name);
                            exportPrefs.PageString = pageName;

                            // In all-pages mode the suffix appears whenever the document has more
                            // than one page, e.g. cover_1.jpg, cover_2.jpg, and so on.
                            var pDirName = Path.Combine(dirName, String.Format("{0}{1}{2}", name, l > 1 ? String.Format("_{0}", i) : String.Empty, exten));
                            document.Export(idExportFormat.idJPG, pDirName, false, Missing.Value, Missing.Value, true);
                        }
                    }
                }
                finally
                {
                    // This runs even after a failed export, so the application's own JPEG settings
                    // survive; the outer catch then logs the error and returns false.
                    exportPrefs.ExportingSpread = spread;
                    exportPrefs.JPEGExportRange = range;
                    exportPrefs.ExportResolution = resol;
                    exportPrefs.JPEGQuality = quality;
                    exportPrefs.JpegColorSpace = colorSpace;
                    exportPrefs.JPEGRenderingStyle = format;
                }
                Log.Trace("ExportToJpg - Export done");
            }
            catch (Exception ex) { Log.ErrorException(String.Format("Unable to export the jpg '{0}' with the preset '{1}'", jpgFullFileName, exportParameter.ToString()), ex); return false; }

            return true;
        }

        /// <summary>
        /// Scales every item on every page, and then the page itself, proportionally about its
        /// centre by ratio on both axes; for example, 0.5 halves widths and heights. Items are held
        /// as dynamic because they are of differing types, so Resize is bound at run time.
        /// </summary>
        private void ResizeDocument(Document document, double ratio)
        {
            var pages = document.Pages;

            Page oPage = null;
            for (int i = 1, length = pages.Count; i <= length; i++)
            {
                oPage = pages[i] as Page;

                var pageItems = oPage.AllPageItems;
                dynamic oPageItem = null;
                for (int j = 1, jl = pageItems.Count; j <= jl; j++)
                {
                    oPageItem = pageItems[j];

                    oPageItem.Resize(idCoordinateSpaces.idInnerCoordinates, idAnchorPoint.idCenterAnchor,
                                 idResizeMethods.idMultiplyingProportionally, new Double[]{ratio,ratio});
                }

                oPage.Resize(idCoordinateSpaces.idInnerCoordinates, idAnchorPoint.idCenterAnchor,
                  idResizeMethods.idMultiplyingProportionally, new Double[] { ratio, ratio }, true, false);
            }
        }

        #endregion

        #region MetaData

        /// <summary>
        /// Writes the three fields in order. A null metaData or any failing assignment is only
        /// logged, and values already written before the failure remain set; the caller gets no
        /// signal either way.
        /// </summary>
        public void SetMetadata(Document document, MetaData metaData)
        {
            try
            {
                document.MetadataPreferences.DocumentTitle = metaData.Title;
                document.MetadataPreferences.Author = metaData.Author;
                document.MetadataPreferences.Description = metaData.Description;
            }
            catch (Exception ex) { Log.ErrorException("Unable to set the metadata to this document", ex); return; }
        }

        /// <summary>
        /// Returns null rather than a partly filled object when any read fails, so callers must
        /// check for null.
        /// </summary>
        public MetaData GetMetaData(Document document)
        {
            var metaData = new MetaData();
            try
            {
                metaData.Title = document.MetadataPreferences.DocumentTitle;
                metaData.Author = document.MetadataPreferences.Author;
                metaData.Description = document.MetadataPreferences.Description;
            }
            catch (Exception ex) { Log.ErrorException("Unable to get the metadata of this document", ex); return null; }

            return metaData;
        }

        #endregion

        /// <summary>
        /// Carries the JPEG options used by ExportToJpg. Each member of the first three enums
        /// equals the application constant of the same meaning, so the casts there pass values
        /// straight through. ExportRanges is compared only with Range and is never cast to an
        /// application value.
        /// </summary>
        public class Export
        {
            public enum ExportFormats
            {
                Baseline = idJPEGOptionsFormat.idBaseline,
                Progressive = idJPEGOptionsFormat.idProgressive
            }

            public enum ExportQualities
            {
                Low = idJPEGOptionsQuality.idLow,
                Medium = idJPEGOptionsQuality.idMedium,
                High = idJPEGOptionsQuality.idHigh,
                Maximum = idJPEGOptionsQuality.idMaximum
            }

            public enum ExportColors
            {
                CMYK = idJpegColorSpaceEnum.idCMYK,
                Gray = idJpegColorSpaceEnum.idGray,
                RGB = idJpegColorSpaceEnum.idRGB
            }

            public enum ExportRanges
            {
                All = 0x6a704541,
                Range = 0x6a704552,
            }

            public bool ExportSpread { get; set; }
            public ExportRanges ExportRange { get; set; }
            public string PageIndexes { get; set; }
            public Double ExportResolution { get; set; }
            public ExportQualities ExportQuality { get; set; }
            public ExportColors ExportColor { get; set; }
            public ExportFormats ExportFormat { get; set; }
            public Double Width { get; set; }
            public Double Height { get; set; }

            /// <summary>
            /// Declared without override, so it runs only through an Export-typed reference, as in
            /// ExportToJpg's log messages. Calls made through an object reference get
            /// object.ToString instead.
            /// </summary>
            public string ToString()
            {
                return String.Format("Spread: {0}; Range: {1}; PageName: {2}; Resolution: {3}; Quality: {4}; Color: {5}; Format: {6}", ExportSpread, ExportRange, PageIndexes, ExportResolution, ExportQuality, ExportColor, ExportFormat);
            }

            /// <summary>
            /// Width and Height of 0 mean no resize. ExportRange defaults to Range, which together
            /// with an empty PageIndexes exports only page 1.
            /// </summary>
            public Export()
            {
                ExportSpread = false;
                ExportRange = ExportRanges.Range;
                ExportResolution = 72;
                ExportQuality = ExportQualities.Maximum;
                ExportColor = ExportColors.RGB;
                ExportFormat = ExportFormats.Progressive;
                Width = 0;
                Height = 0;
            }
        }

        /// <summary>
        /// Settings holder. The constructor selects one page starting at page 1 with the PDF crop
        /// box, scaling 1 on both axes and a document start page of 1; the string fields stay null
        /// and the flags stay false.
        /// </summary>
        public class Import
        {
            public String PageWidth { get; set; }
            public String PageHeight { get; set; }
            public String BlocWidth { get; set; }
            public String BlocHeight { get; set; }
            public String Top { get; set; }
            public String Left { get; set; }
            public String Bottom { get; set; }
            public String Right { get; set; }
            public String CenterHorizontally { get; set; }
            public String CenterVertically { get; set; }
            public int NbPage { get; set; }
            public int StartPage { get; set; }
            public Boxes Box { get; set; }
            public Double Scaling { get; set; }
            public Double ScalingHorizontally { get; set; }
            public Double ScalingVertically { get; set; }
            public Boolean FitToPage { get; set; }
            public Boolean FitToBloc { get; set; }
            public Boolean CenterToBloc { get; set; }
            public Boolean ManagePano { get; set; }
            public Boolean FacingPage { get; set; }
            public int DocumentSartPage { get; set; }

            public Import()
            {
                NbPage = 1;
                StartPage = 1;
                Box = Boxes.CropPdf;
                Scaling = 1;
                ScalingHorizontally = 1;
                ScalingVertically = 1;
                DocumentSartPage = 1;
            }
        }

        /// <summary>
        /// Holds the three values passed between GetMetaData and SetMetadata; null values are
        /// assigned to the document preferences as they are.
        /// </summary>
        public class MetaData
        {
            public String Title { get; set; }
            public String Author { get; set; }
            public String Description { get; set; }
        }
    }
}
