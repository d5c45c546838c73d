using System;
using System.Runtime.InteropServices;
using InDesign;
using Microsoft.VisualBasic;
using NLog;

namespace IXVEZO_Library.Client
{
    /// <summary>
    /// Connects to an Adobe Indesign instance through COM and keeps its application object.
    /// </summary>
    public class InddConnector
    {
        private const string InDesignProgId = "InDesign.Application";

        private readonly Logger _log;

        /// <summary>
        /// The connected Indesign application, null once it is unloaded
        /// </summary>
        public Application CurrentApplication { get; private set; }

        /// <summary>
        /// Creates the Indesign application and runs the custom library/jsx file when one is given
        /// </summary>
        public InddConnector(string inddConfiguration, Logger logger)
        {
            _log = logger ?? LogManager.GetCurrentClassLogger();

            _log.Trace(String.Format("Connecting to '{0}'", InDesignProgId));
            CurrentApplication = (Application)Interaction.CreateObject(InDesignProgId);

            if (!String.IsNullOrEmpty(inddConfiguration))
            {
                _log.Trace(String.Format("Running the script '{0}'", inddConfiguration));
                CurrentApplication.DoScript(inddConfiguration, idScriptLanguage.idJavascript);
            }
        }

        /// <summary>
        /// Quits the application, saving its open documents only when saveOnQuit is true, and releases it
        /// </summary>
        public void UnloadApplication(bool saveOnQuit)
        {
            _log.Trace("Unloading the application");
            CurrentApplication.Quit(saveOnQuit ? idSaveOptions.idYes : idSaveOptions.idNo);
            if (Marshal.IsComObject(CurrentApplication))
            {
                Marshal.ReleaseComObject(CurrentApplication);
            }
            CurrentApplication = null;
        }
    }
}
