/*
 * Places a PDF file into a new rectangle on an InDesign page, then fits the page and rectangle to
 * the placed content. When the first place fails, it retries with smaller-to-larger crop boxes and
 * changes the application's PDF place preference before each retry. The placed item's geometric
 * bounds set the page size, and the rectangle is moved to the origin and given those bounds.
 * Whether a failure stops the caller depends on exitOnError.
 */
using System;
using System.Reflection;
using System.Timers;
using IXVEZO_Library.Client;
using InDesign;
using NLog;

namespace PdfNormalizer.Client
{
    public partial class Pdf2Pdf : InddConnector, IDisposable
    {
        private void PlacePdfSimple(InDesign.Page page, string pdfFullFileName, Import importParameter, bool exitOnError, DocumentPreference documentPreference = null)
        {
            try
            {
                Rectangle rectangle = page.Rectangles.Add(Missing.Value, idLocationOptions.idUnknown, Missing.Value);
                // The style is the first object style of the object reached through the page's
                // parent's parent.
                rectangle.AppliedObjectStyle = ((dynamic)page.Parent).Parent.ObjectStyles.FirstItem();
                dynamic pdf = null;
                try
                {
                    pdf = rectangle.Place(pdfFullFileName, false);
                }
                catch (Exception e)
                {
                    Log.WarnException(string.Format("Unable to import the PDF with the box : '{0}', trying with another one", importParameter.Box), e);

                    // The fallback order is Pdf, then Trim, then Bleed, then Media, and any other
                    // box jumps straight to Media. The loop ends on the first successful place or
                    // after Media has been tried.
                    while (importParameter.Box !=  Boxes.CropMedia)
                    {
                        switch(importParameter.Box)
                        {
                            case Boxes.CropPdf: importParameter.Box = Boxes.CropTrim; break;
                            case Boxes.CropTrim: importParameter.Box = Boxes.CropBleed; break;
                            case Boxes.CropBleed: importParameter.Box = Boxes.CropMedia; break;
                            default: importParameter.Box = Boxes.CropMedia; break;
                        }
                        // The crop box is a global application preference, so changing it here
                        // also affects later places.
                        CurrentApplication.PDFPlacePreferences.PDFCrop = (idPDFCrop)ImportParameter.Box;

                        try
                        {
                            pdf = rectangle.Place(pdfFullFileName, false);
                            break;
                        }
                        catch(Exception e2)
                        {
                            Log.WarnException(string.Format("Unable to import the PDF with the box : '{0}', trying with another one", importParameter.Box), e2);
                            if (importParameter.Box == Boxes.CropMedia)
                            {
                                Log.WarnException(string.Format("Could not import the file '{0}' with any box", pdfFullFileName), e2);
                                // Rethrows the Media failure, which the outer catch then handles
                                // through exitOnError.
                                throw;
                            }
                        }
                    }

                }

                // Bounds are read as top, left, bottom, right. For example, bounds [10, 20, 110,
                // 220] give a width of 200 and a height of 100.
                string widthString = (pdf[1].GeometricBounds[3] - pdf[1].GeometricBounds[1]).ToString();
                string heightString = (pdf[1].GeometricBounds[2] - pdf[1].GeometricBounds[0]).ToString();
                page.Resize(idCoordinateSpaces.idInnerCoordinates, idAnchorPoint.idTopLeftAnchor, (idResizeMethods)1215264581, new double[2]
                {
                    InddManager.ConvertUnit(widthString, "pt", 96),
                    InddManager.ConvertUnit(heightString, "pt", 96)
                }, true, false);
                // Moves the rectangle to the page origin before its bounds are set to 0, 0,
                // height, width.
                rectangle.Move(new double[2], Missing.Value);
                rectangle.GeometricBounds = new string[4]
                {
                    "0",
                    "0",
                    heightString,
                    widthString
                };

            }
            catch(Exception e)
            {
                // With exitOnError set, the error is logged as a warning and rethrown. Otherwise
                // it is logged and swallowed, and the page may be left half changed.
                if(exitOnError)
                {
                    Log.WarnException(string.Format("Could not place the file '{0}'", pdfFullFileName), e);
                    throw;
                }
                else
                {
                    Log.ErrorException(string.Format("Could not place the file '{0}'", pdfFullFileName), e);
                }
            }
        }
    }
}
