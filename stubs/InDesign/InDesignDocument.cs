// Stands in for Adobe InDesign, which can't run here: a document of pages holding rectangles, whose
// export writes a small text file saying what was exported. Sizes are in points, which are pixels
// at 72 ppi.
using System;
using System.IO;
using System.Reflection;
using InDesign;

namespace InDesignStandIn
{
    public class InDesignDocument : Document
    {
        private readonly InDesignApplication _application;

        public InDesignDocument(InDesignApplication application)
        {
            _application = application;
            Section = new InDesignSection();
            PageList = new PageList(this);
            PageList.Add(idLocationOptions.idUnknown, Missing.Value);
            ViewPreferences = new ViewPreferences();
            MetadataPreferences = new MetadataPreferences();
        }

        public InDesignSection Section { get; private set; }

        public PageList PageList { get; private set; }

        public Pages Pages { get { return PageList; } }

        public ViewPreference ViewPreferences { get; private set; }

        /// <summary>
        /// The size of the first page
        /// </summary>
        public DocumentPreference DocumentPreferences { get { return PageList.Items[0]; } }

        public MetadataPreference MetadataPreferences { get; private set; }

        /// <summary>
        /// Writes a one-line text description to To instead of a real PDF or JPEG, and ignores
        /// ShowingOptions and VersionComments. For a JPEG it looks the page up by section prefix
        /// plus number and throws when no page matches.
        /// </summary>
        public void Export(idExportFormat Format, string To, bool ShowingOptions, object Using, object VersionComments, bool ForceSave)
        {
            string text;
            if (Format == idExportFormat.idPDFType)
            {
                text = String.Format("PDF with preset {0}, {1} pages", ((PDFExportPreset)Using).Name, PageList.Count);
            }
            else
            {
                var preferences = _application.JPEGExportPreferences;
                var page = PageList.Items.Find(p => Section.SectionPrefix + p.Number == preferences.PageString);
                if (page == null) throw new ArgumentException(String.Format("No page '{0}'", preferences.PageString));
                text = String.Format("JPEG of page {0}, {1} x {2} pt, {3} ppi, quality {4}, colour {5}, rendering {6}, spread {7}",
                    preferences.PageString, page.PageWidth, page.PageHeight, preferences.ExportResolution,
                    preferences.JPEGQuality, preferences.JpegColorSpace, preferences.JPEGRenderingStyle, preferences.ExportingSpread);
            }
            File.WriteAllText(To, text + Environment.NewLine);
        }
    }

    public class PageList : ItemList<InDesignPage>, Pages
    {
        private readonly InDesignDocument _document;

        public PageList(InDesignDocument document) { _document = document; }

        /// <summary>
        /// Appends a page of 612 x 792 pt, named by its number
        /// </summary>
        public Page Add(idLocationOptions At, object Reference)
        {
            // At and Reference are ignored, so the page is always appended, whereas InDesign
            // places it where they say.
            var page = new InDesignPage(_document.Section, Items.Count + 1);
            Items.Add(page);
            return page;
        }

        public object LastItem() { return Items[Items.Count - 1]; }
    }

    public class InDesignPage : Page, DocumentPreference
    {
        private readonly InDesignSection _section;

        public InDesignPage(InDesignSection section, int number)
        {
            _section = section;
            Number = number;
            PageWidth = 612;
            PageHeight = 792;
            Items = new PageItemList(this);
        }

        public int Number { get; private set; }

        public double PageWidth { get; private set; }

        public double PageHeight { get; private set; }

        public PageItemList Items { get; private set; }

        /// <summary>
        /// The page number, after the section prefix while the section includes it
        /// </summary>
        public string Name { get { return (_section.IncludeSectionPrefix ? _section.SectionPrefix : "") + Number; } }

        public Section AppliedSection { get { return _section; } }

        public Objects AllPageItems { get { return Items; } }

        public Rectangles Rectangles { get { return Items; } }

        public MarginPreference MarginPreferences { get { throw new NotSupportedException(); } }

        public object Parent { get { throw new NotSupportedException(); } }

        public void Resize(object In, object From, idResizeMethods By, object Values, bool ResizeIndividually = true, bool ConsideringRulerUnits = false)
        {
            // In, From and By are ignored, and Values is read as horizontal and vertical factors
            // on the stored size; InDesign resizes around the anchor given in From.
            var factors = (double[])Values;
            PageWidth *= factors[0];
            PageHeight *= factors[1];
        }
    }

    public class InDesignSection : Section
    {
        public InDesignSection() { SectionPrefix = ""; }

        public bool ContinueNumbering { get; set; }
        public bool IncludeSectionPrefix { get; set; }
        public Page PageStart { get; set; }
        public string SectionPrefix { get; set; }
    }

    public class PageItemList : ItemList<InDesignRectangle>, Rectangles, Objects
    {
        private readonly InDesignPage _page;

        public PageItemList(InDesignPage page) { _page = page; }

        /// <summary>
        /// Puts a rectangle filling the page on it
        /// </summary>
        public Rectangle Add(object Layer, idLocationOptions At, object Reference)
        {
            var rectangle = new InDesignRectangle { GeometricBounds = new[] { 0, 0, _page.PageHeight, _page.PageWidth } };
            Items.Add(rectangle);
            return rectangle;
        }
    }

    public class InDesignRectangle : Rectangle
    {
        /// <summary>
        /// Top, left, bottom, right
        /// </summary>
        public object GeometricBounds { get; set; }

        /// <summary>
        /// Scales the rectangle around its centre by the horizontal and vertical factors given
        /// </summary>
        public void Resize(object In, object From, idResizeMethods By, object Values, bool ResizeIndividually = true, bool ConsideringRulerUnits = false)
        {
            // From is ignored and the scaling is always about the centre, unlike InDesign, where
            // From picks the fixed point.
            var factors = (double[])Values;
            var bounds = (double[])GeometricBounds;
            double halfHeight = (bounds[2] - bounds[0]) * factors[1] / 2, halfWidth = (bounds[3] - bounds[1]) * factors[0] / 2;
            double middle = (bounds[0] + bounds[2]) / 2, centre = (bounds[1] + bounds[3]) / 2;
            GeometricBounds = new[] { middle - halfHeight, centre - halfWidth, middle + halfHeight, centre + halfWidth };
        }

        public object Place(string FileName, bool ShowingOptions = false) { throw new NotSupportedException(); }

        public void Fit(idFitOptions Given) { throw new NotSupportedException(); }

        public void Move(object To, object By) { throw new NotSupportedException(); }

        public ObjectStyle AppliedObjectStyle
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
    }

    public class ViewPreferences : ViewPreference
    {
        public idMeasurementUnits HorizontalMeasurementUnits { get; set; }
        public idMeasurementUnits VerticalMeasurementUnits { get; set; }
    }

    public class MetadataPreferences : MetadataPreference
    {
        public string Author { get; set; }
        public string Description { get; set; }
        public string DocumentTitle { get; set; }
    }
}
