/*
 * Converts a PDF4NET object graph into engine objects by recursive descent over one shared
 * source-to-result map. Cos streams, dictionaries and arrays enter the map before their children
 * are converted, so a child that refers back gets the half-built result instead of recursing
 * forever. Scalars are never stored and are built anew on each visit.
 */
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using Engine = GARSALIX.Components.PDFEngine.PDFObjects;

namespace Content
{
    /// <summary>
    /// Copies PDF4NET objects into the objects of the viewer engine, so that the engine's font and
    /// image decoders can read fonts and images of a PDF4NET document. Indirect objects keep their
    /// raw stream and filters and are copied once, so reference cycles end.
    /// </summary>
    internal static class CosObjectConverter
    {
        /// <summary>
        /// Converted is read and filled in place: a source already in it returns its earlier
        /// result, so an object reached twice stays one shared engine object.
        /// </summary>
        internal static Engine.PdfObject ToEngineObject(PDFObject source, Dictionary<PDFObject, Engine.PdfObject> converted)
        {
            if (source == null)
                return null;
            Engine.PdfObject result;
            if (converted.TryGetValue(source, out result))
                return result;

            PDFCosObject cosObject = source as PDFCosObject;
            if (cosObject != null)
            {
                Engine.PdfStreamObject streamObject = new Engine.PdfStreamObject();
                converted[source] = streamObject;
                // A nonzero source-file number wins; for example, SourceObjectID 0 with ObjectID
                // 12 gives 12.
                streamObject.SetObjectId(cosObject.SourceObjectID != 0 ? cosObject.SourceObjectID : cosObject.ObjectID);
                streamObject.SetDictionary((Engine.PdfDictionary)ToEngineObject(cosObject.Dictionary, converted));
                streamObject.SetRawStream(cosObject.Stream);
                return streamObject;
            }

            PDFDictionary dictionary = source as PDFDictionary;
            if (dictionary != null)
            {
                Engine.PdfDictionary engineDictionary = new Engine.PdfDictionary();
                converted[source] = engineDictionary;
                foreach (string key in dictionary.Keys)
                    engineDictionary[key] = ToEngineObject(dictionary[key], converted);
                return engineDictionary;
            }

            PDFArray array = source as PDFArray;
            if (array != null)
            {
                Engine.PdfArray engineArray = new Engine.PdfArray();
                converted[source] = engineArray;
                for (int i = 0; i < array.Length; i++)
                    engineArray.Add(ToEngineObject(array[i], converted) ?? new Engine.PdfNull());
                return engineArray;
            }

            if (source is PDFName)
                return new Engine.PdfName(((PDFName)source).Value);
            if (source is PDFNumber)
                return new Engine.PdfNumber(((PDFNumber)source).Value);
            if (source is PDFBoolean)
                return new Engine.PdfBoolean(((PDFBoolean)source).Value);
            PDFString text = source as PDFString;
            if (text != null)
                return new Engine.PdfString(text.BinaryValue ?? ByteGrids.CharacterMap.TextEncoding.GetBytes(text.Value ?? ""));
            return new Engine.PdfNull();
        }
    }
}
