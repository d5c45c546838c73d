/*
 * Connects through Pdf2Pdf and builds a small document: the new one plus three added pages, with a
 * rectangle on page 1. It writes metadata and reads it back, then runs two PDF exports and one
 * JPEG export into the folder given as the only argument. Report prints each job's boolean result
 * and then the text of every file in that folder matching the job's pattern. Every job runs inside
 * the using block, so all of them finish before Pdf2Pdf is disposed and "Disposed" is printed.
 */
using System;
using System.IO;
using InDesign;
using PdfNormalizer.Client;

namespace PdfNormalizer.Example
{
    /// <summary>
    /// Runs each job of Pdf2Pdf on a new document and prints its result and the files it wrote.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Anything but exactly one argument prints the usage line and exits with code 2, which
            // keeps it apart from the success code 0.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono PdfNormalizer.Example.exe OUTPUT_FOLDER");
                return 2;
            }
            // Made absolute against the current directory, so the export paths and the later
            // Directory.GetFiles in Report name the same folder.
            var folder = Path.GetFullPath(args[0]);

            using (var pdf2Pdf = new Pdf2Pdf())
            {
                Console.WriteLine("Connected; configured PDF preset: {0}", pdf2Pdf.PdfPresetName);

                var document = pdf2Pdf.CurrentApplication.Documents.Add();
                for (int i = 0; i < 3; i++)
                    document.Pages.Add();
                ((Page)document.Pages[1]).Rectangles.Add();

                pdf2Pdf.SetMetadata(document, new Pdf2Pdf.MetaData { Title = "Example", Author = "PdfNormalizer", Description = "Four pages and a rectangle" });
                var metaData = pdf2Pdf.GetMetaData(document);
                Console.WriteLine("Metadata read back: title '{0}', author '{1}', description '{2}'", metaData.Title, metaData.Author, metaData.Description);

                Report("ExportToPdf with the configured preset", pdf2Pdf.ExportToPdf(document, Path.Combine(folder, "configured.pdf")), folder, "configured.pdf");
                Report("ExportToPdf with an unknown preset", pdf2Pdf.ExportToPdf(document, Path.Combine(folder, "unknown.pdf"), "[No such preset]"), folder, "unknown.pdf");

                var export = new Pdf2Pdf.Export { PageIndexes = "1;3-4", Width = 306 };
                // Several pages are listed, so the written files are found with the pattern
                // page_*.jpg rather than by the page.jpg name passed in.
                Report("ExportToJpg of pages 1;3-4, at most 306 px wide", pdf2Pdf.ExportToJpg(document, Path.Combine(folder, "page.jpg"), export), folder, "page_*.jpg");
            }
            Console.WriteLine("Disposed");
            return 0;
        }

        /// <summary>
        /// With no matching file only the result line is printed; each file's whole text is
        /// printed, trimmed.
        /// </summary>
        private static void Report(string job, bool result, string folder, string pattern)
        {
            Console.WriteLine("{0}: {1}", job, result);
            var files = Directory.GetFiles(folder, pattern);
            // Directory.GetFiles gives no fixed order, so sorting keeps the printed list stable
            // from run to run.
            Array.Sort(files);
            foreach (var file in files)
                Console.WriteLine("  {0}: {1}", file, File.ReadAllText(file).Trim());
        }
    }
}
