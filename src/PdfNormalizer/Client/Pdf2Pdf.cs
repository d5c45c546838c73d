using System;
using System.Configuration;
using System.Globalization;
using System.Threading;
using NLog;
using InDesign;
using IXVEZO_Library.Client;

namespace PdfNormalizer.Client
{
    /// <summary>
    /// Basic export class. This class uses the <see cref="InddConnector" /> class 
    /// to communicate to an Adobe Indesign instance.
    /// </summary>
    public partial class Pdf2Pdf : InddConnector, IDisposable
    {
        private const string DefaultPdfPresetName = "[PdfNormalizer]";

        /// <summary>
        /// Field that retains the current Indesign application object
        /// </summary>
        private Application _application;

        /// <summary>
        /// Indesign stores the horizontal unit measurement of the opened document
        /// </summary>
        private idMeasurementUnits _docHorizontalUnits;

        /// <summary>
        /// Indesign stores the vertical unit measurement of the opened document
        /// </summary>
        private idMeasurementUnits _docVerticalUnits;

        /// <summary>
        /// Indesign stores the active ruler CoOrdinaten system of the opened document
        /// </summary>
        private idRulerOrigin _docRulerOrigine;

        /// <summary>
        /// Stores the current zero point of the opened document
        /// </summary>
        private object _zeroPoint;

        /// <summary>
        /// Stores the pdf preset name to use for the export
        /// </summary>
        public string PdfPresetName { get; set; }

        /// <summary>
        /// Stores the optional logger
        /// </summary>
        public Logger Log { get; set; }

        /// <summary>
        /// Field that resembles the level of interaction that adobe inDesign possesses,
        /// This default setting, will suppress the interaction level
        /// </summary>
        private idUserInteractionLevels _appUserInteract = idUserInteractionLevels.idNeverInteract;

        /// <summary>
        /// Keeps track of the disposed state of the object, default false
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// custom library/jsx filename
        /// </summary>
        private string _inddConfiguration;

        /// <summary>
        /// Property that retains the <see cref='Import'/> parameters.
        /// </summary>
        public Import ImportParameter { get; set; }

        /// <summary>
        /// Basic constructor for this class
        /// </summary>
        public Pdf2Pdf(string inddConfiguration = null, Logger logger = null) : base(inddConfiguration, logger)
        {
            //Flag object as not disposed
            _isDisposed = false;

            //Retain the application the connector created
            _application = CurrentApplication;

            //Set invariant culture globally
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            //set logger
            Log = logger ?? LogManager.GetCurrentClassLogger();
            // The invariant culture was set just above, on this thread only. It keeps number
            // formatting sent to InDesign independent of the machine locale.
            Log.Trace("Creating an Indd Object");

            //get PdfPreset
            PdfPresetName = ConfigurationManager.AppSettings["pdfPresetName"];

            // Both a missing key and an empty value fall back to the built-in preset name, so the
            // preset name is never null or empty after construction.
            if (String.IsNullOrEmpty(PdfPresetName))
            {
                PdfPresetName = DefaultPdfPresetName;
            }

            //Instantiate a new Import object
            ImportParameter = new Import();
        }

        /// <summary>
        /// Destructor for this object
        /// </summary>
        ~Pdf2Pdf()
        {
            // The finalizer runs on the finalizer thread and relies on Log having been set in the
            // constructor. The constructor always assigns it, falling back to the class logger.
            Log.Trace("Disposing the Indd Object");
            Dispose(false);
        }

        /// <summary>
        /// Disposes this object
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) and the finalizer path do the same work here, and no
            // GC.SuppressFinalize call is made, so the finalizer still runs later and repeats the
            // check on _isDisposed.
            Dispose(true);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Disposes the <see cref='InddConnector'/>
        /// </summary>
        /// <param name="disposing">bool if method called by destructor or by dispose method</param>
        protected void Dispose(bool disposing)
        {
            // The _isDisposed guard makes repeated calls harmless, so Dispose followed by the
            // finalizer releases the application only once.
            if (!_isDisposed)
            {
                ImportParameter = null;
                if (_application != null)
                {
                    // The argument false unloads the connection without asking InDesign to save
                    // open documents.
                    UnloadApplication(false);
                }
            }
            _isDisposed = true;

        }     

        /// <summary>
        /// The quit calls go through CurrentApplication rather than _application, so they act on
        /// whatever the connector currently holds.
        /// </summary>
        private void CloseApplication(bool saveOnQuit = false)
        {
            if (saveOnQuit)
            {
                Log.Trace("Close Application by saving");
                CurrentApplication.Quit(idSaveOptions.idYes);
            }
            else
            {
                Log.Trace("Close Application without saving");
                CurrentApplication.Quit(idSaveOptions.idNo);
            }
        }

    }
}
