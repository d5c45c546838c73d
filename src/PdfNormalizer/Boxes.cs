using InDesign;

namespace PdfNormalizer
{
    /// <summary>
    /// The PDF box to crop to when a PDF is placed; each holds the value of the matching <see cref="idPDFCrop" />.
    /// </summary>
    public enum Boxes
    {
        CropPdf = idPDFCrop.idCropPDF,
        CropTrim = idPDFCrop.idCropTrim,
        CropBleed = idPDFCrop.idCropBleed,
        CropMedia = idPDFCrop.idCropMedia
    }
}
