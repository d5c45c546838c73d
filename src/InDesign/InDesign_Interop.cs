using System.Runtime.InteropServices;

namespace InDesign
{
    // The rest of the application's types that this library calls, with only the members it calls.
    // The type library's GUIDs and dispatch ids are not available here, so these carry no
    // [ComImport], [Guid] or [DispId]; none is invented. The three JPEG enums hold the values that
    // Pdf2Pdf.Export's enums pass on; the other enums list only the members used.

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Application
    {
        Documents Documents
        {
            get;
        }

        PDFExportPresets PDFExportPresets
        {
            get;
        }

        PDFExportPreference PDFExportPreferences
        {
            get;
        }

        JPEGExportPreference JPEGExportPreferences
        {
            get;
        }

        PDFPlacePreference PDFPlacePreferences
        {
            get;
        }

        object DoScript([In] object Script, [In] idScriptLanguage Language);

        void Quit([In] idSaveOptions SaveOptions);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application : _Application
    {
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Documents
    {
        Document Add();
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Document
    {
        Pages Pages
        {
            get;
        }

        ViewPreference ViewPreferences
        {
            get;
        }

        DocumentPreference DocumentPreferences
        {
            get;
        }

        MetadataPreference MetadataPreferences
        {
            get;
        }

        /// <summary>
        /// Using takes a PDF export preset for a PDF export; ForceSave overwrites an existing file.
        /// </summary>
        void Export([In] idExportFormat Format, [In] string To, [In] bool ShowingOptions, [In] object Using, [In] object VersionComments, [In] bool ForceSave);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DocumentPreference
    {
        double PageWidth
        {
            get;
        }

        double PageHeight
        {
            get;
        }
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface JPEGExportPreference
    {
        bool ExportingSpread
        {
            get;
            set;
        }

        idExportRangeOrAllPages JPEGExportRange
        {
            get;
            set;
        }

        double ExportResolution
        {
            get;
            set;
        }

        idJPEGOptionsQuality JPEGQuality
        {
            get;
            set;
        }

        idJpegColorSpaceEnum JpegColorSpace
        {
            get;
            set;
        }

        idJPEGOptionsFormat JPEGRenderingStyle
        {
            get;
            set;
        }

        /// <summary>
        /// The page to export, by its name with the section prefix.
        /// </summary>
        string PageString
        {
            get;
            set;
        }
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ObjectStyle
    {
    }

    public enum idAnchorPoint
    {
        idTopLeftAnchor,
        idCenterAnchor
    }

    public enum idCoordinateSpaces
    {
        idInnerCoordinates
    }

    public enum idExportFormat
    {
        idPDFType,
        idJPG
    }

    public enum idExportRangeOrAllPages
    {
        idExportRange
    }

    public enum idFitOptions
    {
    }

    public enum idJPEGOptionsFormat
    {
        idBaseline = 0x6a706762,
        idProgressive = 0x6a706770
    }

    public enum idJPEGOptionsQuality
    {
        idLow = 0x656e4c77,
        idMedium = 0x656e4d64,
        idHigh = 0x656e4869,
        idMaximum = 0x656e4d78
    }

    public enum idJpegColorSpaceEnum
    {
        idCMYK = 0x434d594b,
        idGray = 0x69477279,
        idRGB = 0x63524742
    }

    public enum idLocationOptions
    {
        idUnknown
    }

    public enum idMeasurementUnits
    {
        idPixels,
        idMillimeters
    }

    public enum idPageRange
    {
        idAllPages
    }

    public enum idPDFCrop
    {
        idCropPDF,
        idCropTrim,
        idCropBleed,
        idCropMedia
    }

    public enum idResizeMethods
    {
        idMultiplyingProportionally
    }

    public enum idRulerOrigin
    {
    }

    public enum idSaveOptions
    {
        idYes,
        idNo
    }

    public enum idScriptLanguage
    {
        idJavascript
    }

    public enum idUserInteractionLevels
    {
        idNeverInteract
    }
}
