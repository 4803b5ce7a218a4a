using System;
using System.Collections.Generic;
using System.IO;

using GARSALIX.Components.PDF4NET.Cos;
using Content;


namespace GARSALIX.Components.PDF4NET.Forms
{
    /// <summary>
    /// Represents an open file destined to be submitted to a program able to
    /// respond to the submit action. 
    /// </summary>
    /// <remarks>
    /// This file has the same syntax as an ordinary PDF 
    /// file, but contains only a trailer and a catalog object, the only objects
    /// necessary to describe the interactive form and optional annotations.
    /// </remarks>
    public class FDFFile
    {
        string fileName;
        FDFFieldCollection fields;
        string pdfFileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="FDFFile"/> class.
        /// </summary>
        protected FDFFile()
        {
            fileName = "";
            fields = new FDFFieldCollection(this);
        }

        internal string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Gets an object that represents the collection of fields in the form.
        /// </summary>
        /// <value>An object that represents the collection of fields in the form.</value>
        public FDFFieldCollection Fields
        {
            get { return fields; }
        }

        /// <summary>
        /// Gets the file's name attribute.
        /// </summary>
        /// <value>The file's name attribute.</value>
        public string PDFFileName
        {
            get { return pdfFileName; }
        }

        /// <summary>
        /// Creates a new <see cref="T:GARSALIX.Components.PDF4NET.Forms.FDFFile"/> object that represents the existing FDF file.
        /// </summary>
        /// <param name="fileName">The name of the FDF file.</param>
        /// <returns>The open FDF file.</returns>
        public static FDFFile FromFile(string fileName)
        {
            // Opened read-only with read sharing, so other readers can open the file at the same
            // time.
            System.IO.FileStream fs = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            return Load(fileName, fs);
        }

        /// <summary>
        /// Creates a new <see cref="T:GARSALIX.Components.PDF4NET.Forms.FDFFile"/> object that represents the FDF file located in
        /// the stream specified as a parameter.
        /// </summary>
        /// <param name="stream">The stream containing the FDF file.</param>
        /// <returns>The open FDF file.</returns>
        public static FDFFile FromStream(System.IO.Stream stream)
        {
            return Load("", stream);
        }

        internal static FDFFile Load(string fileName, Stream stream)
        {
            FDFFile fdfFile = new FDFFile();
            fdfFile.FileName = fileName;

            try
            {
                fdfFile.ReadFile(stream);
            }
            catch
            {
                throw;
            }
            finally
            {
                // fileName is never null from the public entry points, so Close always runs, and
                // it does nothing.
                if (fileName != null)
                    fdfFile.Close();
            }

            return fdfFile;
        }

        /// <summary>
        /// Closes this instance and releases allocated resources.
        /// </summary>
        public void Close()
        {
        }


        void ReadFile(Stream pdfStream)
        {
            PdfDocumentWriter document = new PdfDocumentWriter();
            document.LoadOptions = new PDFDocumentLoadOptions();
            // An FDF file shares PDF syntax, so the ordinary PDF loader parses it.
            document.PreLoadDocument(pdfStream);
            PDFDictionary fdfDict = document.DocumentCatalog.Dictionary.GetDictionary("/FDF", null);
            
            // A file with no /FDF dictionary fails here with a null reference.
            PDFArray fieldsArray = fdfDict.GetArray("/Fields", null);

            if (fieldsArray != null)
                ReadFields(fieldsArray, "", fields);

            pdfFileName = fdfDict.GetText("/F", "");

            // Only streams this class opened from a path are closed; streams supplied by the
            // caller are left open.
            if (fileName != "")
                pdfStream.Close();
        }


        private static long ReadFlags(PDFDictionary dict, string key)
        {
            double value = dict.GetDouble(key, double.NaN);
            return double.IsNaN(value) ? Int64.MaxValue : (long)value;
        }

        internal void ReadFields(PDFArray srcFieldsArray, string parentName, FDFFieldCollection destFieldCollection)
        {
            for (int i = 0; i < srcFieldsArray.Length; i++)
            {
                PDFDictionary fieldDict = srcFieldsArray.GetDictionary(i);
                string name = fieldDict.GetText("/T", "");
                // Partial names are joined with dots, so a kid "city" under "addr" becomes
                // "addr.city".
                if (parentName != "")
                    name = parentName + "." + name;

                PDFArray kidsArray = fieldDict.GetArray("/Kids", null);

                // Only leaves become fields; a node with non-empty /Kids contributes only its name
                // prefix.
                if (kidsArray != null && kidsArray.Length != 0)
                    ReadFields(kidsArray, name, destFieldCollection);
                else
                {
                    FDFField fdfField = new FDFField();
                    fdfField.Name = name;
                    fdfField.Value = fieldDict.GetText("/V", "");
                    // Flags are read as double and cast to long; a missing key keeps the
                    // Int64.MaxValue sentinel.
                    fdfField.FieldFlags = ReadFlags(fieldDict, "/Ff");
                    fdfField.SetFf = ReadFlags(fieldDict, "/SetFf");
                    fdfField.ClearFieldFlags = ReadFlags(fieldDict, "/ClrFf");
                    fdfField.Flags = ReadFlags(fieldDict, "/F");
                    fdfField.SetF = ReadFlags(fieldDict, "/SetF");
                    fdfField.ClearFlags = ReadFlags(fieldDict, "/ClrF");

                    destFieldCollection.Add(fdfField);
                }

            }
        }
    }
}
