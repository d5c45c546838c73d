// Stands in for Adobe InDesign, which can't run here: a plain application object that the library
// creates through its ProgID, holding documents, export presets and preferences in memory.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using InDesign;

namespace InDesignStandIn
{
    [ProgId("InDesign.Application")]
    public class InDesignApplication : Application
    {
        /// <summary>
        /// The save option of each Quit call, in order
        /// </summary>
        public readonly List<idSaveOptions> Quits = new List<idSaveOptions>();

        /// <summary>
        /// The script file given to DoScript
        /// </summary>
        public object Script;

        private readonly DocumentList _documents;

        public InDesignApplication()
        {
            _documents = new DocumentList(this);
            PDFExportPresets = new PresetList("[Print]", "[Screen]", "[PdfNormalizer]");
            PDFExportPreferences = new PdfExportPreferences();
            JPEGExportPreferences = new JpegExportPreferences();
        }

        public Documents Documents { get { return _documents; } }

        public PDFExportPresets PDFExportPresets { get; private set; }

        public PDFExportPreference PDFExportPreferences { get; private set; }

        public JPEGExportPreference JPEGExportPreferences { get; private set; }

        /// <summary>
        /// Throws here, while InDesign returns its PDF place preferences.
        /// </summary>
        public PDFPlacePreference PDFPlacePreferences { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Only records the script and returns null, unlike InDesign, which runs the given script
        /// in the given language.
        /// </summary>
        public object DoScript(object Script, idScriptLanguage Language)
        {
            this.Script = Script;
            return null;
        }

        /// <summary>
        /// Closes the documents and records the option, but nothing is saved and the object goes on
        /// answering calls; InDesign itself shuts down.
        /// </summary>
        public void Quit(idSaveOptions SaveOptions)
        {
            _documents.Items.Clear();
            Quits.Add(SaveOptions);
        }
    }

    /// <summary>
    /// A collection whose indexer takes a 1-based position, as the application's collections do
    /// </summary>
    public class ItemList<T> : IEnumerable<T>
    {
        public readonly List<T> Items = new List<T>();

        public int Count { get { return Items.Count; } }

        public virtual object this[object Index] { get { return Items[(int)Index - 1]; } }

        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class DocumentList : ItemList<InDesignDocument>, Documents
    {
        private readonly InDesignApplication _application;

        public DocumentList(InDesignApplication application) { _application = application; }

        public Document Add()
        {
            var document = new InDesignDocument(_application);
            Items.Add(document);
            return document;
        }
    }

    public class PresetList : ItemList<Preset>, PDFExportPresets
    {
        public PresetList(params string[] names)
        {
            foreach (var name in names) Items.Add(new Preset { Name = name });
        }

        /// <summary>
        /// Throws for a name it doesn't have, as the application's collection does
        /// </summary>
        public override object this[object Index]
        {
            get
            {
                var name = Index as string;
                if (name == null) return base[Index];
                var preset = Items.Find(p => p.Name == name);
                if (preset == null) throw new COMException(String.Format("No PDF export preset '{0}'", name));
                return preset;
            }
        }

        public object FirstItem()
        {
            if (Items.Count == 0) throw new COMException("No PDF export preset");
            return Items[0];
        }
    }

    public class Preset : PDFExportPreset
    {
        public string Name { get; set; }
    }

    public class PdfExportPreferences : PDFExportPreference
    {
        public object PageRange { get; set; }
    }

    public class JpegExportPreferences : JPEGExportPreference
    {
        public bool ExportingSpread { get; set; }
        public idExportRangeOrAllPages JPEGExportRange { get; set; }
        public double ExportResolution { get; set; }
        public idJPEGOptionsQuality JPEGQuality { get; set; }
        public idJpegColorSpaceEnum JpegColorSpace { get; set; }
        public idJPEGOptionsFormat JPEGRenderingStyle { get; set; }
        public string PageString { get; set; }
    }
}
