/*
 * Holds the raw PDF object that carries a container's drawable content and helps register
 * resources without duplicates. The image, font and graphics-state helpers each search one
 * subdictionary of a given resources dictionary for an entry equivalent to a candidate and return
 * that stored entry, otherwise the candidate itself, so getting the same reference back means
 * nothing matched. Color spaces are resolved against this container's own /Resources, which is
 * created and filled on demand.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.PDFFile;
using Grouping;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents a graphics container.
    /// </summary>
	public abstract class PDFGraphicsContainer
    {
        /// <summary>
        /// The underlying PDF stream object ot PDF dictionary.
        /// </summary>
		protected PDFObject rawGraphicsContainer;

        /// <summary>
        /// Initializes a new instance of the PDFGraphicsContainer class.
        /// </summary>
        internal PDFGraphicsContainer(PDFCosObject rawGraphicsContainer)
        {
            // The field is typed as PDFObject, so GraphicsContainerObject casts it back.
            this.rawGraphicsContainer = rawGraphicsContainer;
        }

        /// <summary>
        /// Gets or sets the raw graphics container object.
        /// </summary>
		internal PDFCosObject GraphicsContainerObject
		{
			// Yields null when the field holds a PDFObject that is not a PDFCosObject.
			get { return rawGraphicsContainer as PDFCosObject; }
            set { rawGraphicsContainer = value; }
        }

        /// <summary>
        /// Converts a rectangle given in the container's display coordinates into the PDF box
        /// [left bottom right top] that a brush uses. Containers whose space is flipped override it;
        /// the base returns the corners as given.
        /// </summary>
        internal virtual double[] TransformRectangle(double left, double top, double width, double height)
        {
            // For left 10, top 20, width 30 and height 40 this returns [10, 20, 40, 60].
            return new double[] { left, top, left + width, top + height };
        }

        /// <summary>
        /// Gets or sets a raw graphics container object.
        /// </summary>
        internal PDFObject RawGraphicsContainer
        {
            get { return rawGraphicsContainer; }
        }

        /// <summary>
        /// Determines whether the imnage is already used, by comparing it.
        /// </summary>
        internal virtual PDFCosObject FindMatchingXObject(PDFDictionary resourcesDictionary, PDFCosObject image)
        {
            if (resourcesDictionary != null)
            {
                PDFDictionary xObjectsDictionary = resourcesDictionary.GetDictionary("/XObject", null);
                if (xObjectsDictionary != null)
                {
                    string[] keys = xObjectsDictionary.Keys;
                    foreach(string key in keys)
                    {
                        // Entries for which GetCosObject yields null are passed over.
                        PDFCosObject xObject = xObjectsDictionary.GetCosObject(key, null);
                        if (xObject != null)
                        {
                            string sourceImageName = xObject.Dictionary.GetText("/Name", "");
                            string targetImageName = image.Dictionary.GetText("/Name", "");
                            // First rule: equal, non-empty /Name values mean the same XObject; an
                            // empty name never matches.
                            if ((sourceImageName == targetImageName) && (sourceImageName != ""))
                            {
                                return xObject;
                            }
                            else
                            {
                                string subtype = xObject.Dictionary.GetText("/Subtype", "");
                                string sourceSource = xObject.Dictionary.GetText("/Src", "");
                                string targetSource = image.Dictionary.GetText("/Src", "");
                                bool sourceHasMask = xObject.Dictionary.GetItem("/Mask") != null;
                                bool sourceHasSoftMask = xObject.Dictionary.GetItem("/SMask") != null;
                                bool targetHasMask = image.Dictionary.GetItem("/Mask") != null;
                                bool targetHasSoftMask = image.Dictionary.GetItem("/SMask") != null;
                                // Second rule holds only for images: both must share a /Src that
                                // is neither empty nor the text "null", and any /Mask or /SMask on
                                // either side blocks reuse, so same-source images with masks are
                                // kept apart.
                                if ((subtype == "/Image") && (sourceSource == targetSource) && (sourceSource != "") && (sourceSource != "null") && !sourceHasMask && !targetHasMask && !sourceHasSoftMask && !targetHasSoftMask)
                                {
                                    return xObject;
                                }
                            }
                        }
                    }
                }
            }
            // The first match in key order wins; with none, the candidate comes back unchanged.
            return image;
        }

        /// <summary>
        /// Determines whether the font is already used, by comparing it.
        /// </summary>
		internal virtual PDFCosObject FindMatchingFont(PDFDictionary resourcesDictionary, PDFCosObject font)
		{
            if (resourcesDictionary != null)
            {
                PDFDictionary fontsDictionary = resourcesDictionary.GetDictionary("/Font", null);
                // A missing /Font subdictionary is treated as holding no fonts.
                string[] keys = fontsDictionary != null ? fontsDictionary.Keys : new string[0];
                foreach (string key in keys)
                {
                    // Font entries may be indirect objects or inline dictionaries; an inline one
                    // is wrapped only for reading here, and the resources entry itself is not
                    // replaced.
                    PDFCosObject ft = fontsDictionary.GetCosObject(key, null);
                    if (ft == null)
                    {
                        PDFDictionary ftd = fontsDictionary.GetDictionary(key, null);
                        if (ftd != null)
                            ft = new PDFCosObject(ftd);
                    }
                    string subtype = ft.Dictionary.GetText("/Subtype", "");
                    string targetSubtype = font.Dictionary.GetText("/Subtype", "");
                    string baseFont = ft.Dictionary.GetText("/BaseFont", "");
                    // A subset prefix up to the first plus sign is dropped on both sides, so
                    // "ABCDEF+MyFont" and "MyFont" compare equal.
                    int plusIndex = baseFont.IndexOf("+");
                    if (plusIndex != -1)
                        baseFont = baseFont.Substring(plusIndex + 1);
                    string targetBaseFont = font.Dictionary.GetText("/BaseFont", "");
                    plusIndex = targetBaseFont.IndexOf("+");
                    if (plusIndex != -1)
                        targetBaseFont = targetBaseFont.Substring(plusIndex + 1);
                    string encoding = ft.Dictionary.GetText("/Encoding", "");
                    string targetEncoding = font.Dictionary.GetText("/Encoding", "");
                    string sourceSourceObject = "";
                    SourceHolder src = ft.Dictionary["/Src"] as SourceHolder;
                    if (src != null)
                        sourceSourceObject = src.Data.ToString();
                    string targetSourceObject = "";
                    src = font.Dictionary["/Src"] as SourceHolder;
                    if (src != null)
                        targetSourceObject = src.Data.ToString();
                    // Subtype, base name, encoding and source marker must all agree and the marker
                    // must read "pdf4net", so fonts without that marker are never reused.
                    if ((subtype == targetSubtype) && (baseFont == targetBaseFont) && (encoding == targetEncoding) && (sourceSourceObject == targetSourceObject) && (sourceSourceObject == "pdf4net"))
                    {
                        // Records the resource key on the found font when it has none, so the
                        // existing entry can be referenced by that name.
                        if (ft.Dictionary["/ResName"] == null)
                            ft.Dictionary.SetName("/ResName", key);
                        return ft;
                    }
                }
            }
            return font;
        }

        /// <summary>
        /// Checks the color space existance.
        /// </summary>
        /// <param name="colorSpace">Color space to search for.</param>
        /// <param name="colorSpaceName">If the specified color space already exists, this parameter
        /// contains its name, otherwise null value.</param>
        internal virtual PDFObject ResolveColorSpace(PDFColorSpace colorSpace, out string colorSpaceName)
        {
            // Device RGB, CMYK and Gray need no resource entry, so they return at once and the out
            // name stays null.
            colorSpaceName = null;
            if ((colorSpace.Type == PDFColorSpaceType.DeviceRGB) || (colorSpace.Type == PDFColorSpaceType.DeviceCMYK) || (colorSpace.Type == PDFColorSpaceType.DeviceGray))
                return colorSpace.RawColorSpace;
            else
            {
                // The container's /Resources dictionary is created if absent.
                PDFDictionary resourcesDictionary = GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
                if (resourcesDictionary == null)
                {
                    resourcesDictionary = new PDFDictionary();
                    GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resourcesDictionary);
                }
                PDFObject rawColorSpace = null;
                if (colorSpace.Type != PDFColorSpaceType.Pattern)
                {
                    PDFDictionary colorSpacesDictionary = resourcesDictionary.GetDictionary("/ColorSpace", null);
                    if (colorSpacesDictionary == null)
                    {
                        colorSpacesDictionary = new PDFDictionary();
                        resourcesDictionary.SetDictionary("/ColorSpace", colorSpacesDictionary);
                    }
                    // When an entry already sits under this color space's name, the raw object is
                    // returned without any comparison and the out name stays null.
                    if (colorSpacesDictionary.GetItem(colorSpace.Name) != null) // ColorSpace with a given nave already exists.
                        return colorSpace.RawColorSpace;
                    string[] keys = colorSpacesDictionary.Keys;
                    // Defaults to the candidate's raw object, or null if that object is not an
                    // array.
                    rawColorSpace = colorSpace.RawColorSpace as PDFArray;
                    foreach (string key in keys)
                    {
                        PDFArray cs = colorSpacesDictionary.GetArray(key, null);
                        // A logically equal array under any key is reused: the stored array is
                        // returned and its key reported through colorSpaceName.
                        if (cs.IsLogicalMatch(colorSpace.RawColorSpace))
                        {
                            rawColorSpace = cs;
                            colorSpaceName = key;
                            break;
                        }
                    }
                    // With no match the color space is stored under its own name, and the out name
                    // stays null.
                    if (colorSpaceName == null)
                        colorSpacesDictionary.SetItem(colorSpace.Name, colorSpace.RawColorSpace);
                }
                else
                {
                    // Patterns are stored under the pattern's own name unless an entry already has
                    // the color space's name; no logical comparison is made.
                    rawColorSpace = colorSpace.RawColorSpace;
                    PDFDictionary colorPatternsDictionary = resourcesDictionary.GetDictionary("/Pattern", null);
                    if (colorPatternsDictionary == null)
                    {
                        colorPatternsDictionary = new PDFDictionary();
                        resourcesDictionary.SetDictionary("/Pattern", colorPatternsDictionary);
                    }
                    if (colorPatternsDictionary.GetItem(colorSpace.Name) != null) // Pattern with a given name already exists.
                        return colorSpace.RawColorSpace;
                    colorPatternsDictionary.SetItem((colorSpace as PDFPatternColorSpace).Pattern.Name, colorSpace.RawColorSpace);
                }

                // Returns the matched stored array, the candidate, or for patterns the candidate's
                // raw object.
                return rawColorSpace;
            }
        }

        /// <summary>
        /// Looks up the candidate's /Name as a key in /ExtGState; a hit returns the stored state,
        /// stamped with that name so it carries /Name like the candidate, while a miss, an empty
        /// name or a missing dictionary returns the candidate.
        /// </summary>
        internal virtual PDFCosObject FindExtGState(PDFDictionary resourcesDictionary, PDFCosObject extGraphicState)
        {
            if (resourcesDictionary != null)
            {
                PDFDictionary extGStatesDictionary = resourcesDictionary.GetDictionary("/ExtGState", null);
                if (extGStatesDictionary != null)
                {
                    string extGStateName = extGraphicState.Dictionary.GetText("/Name", "");
                    if ((extGStateName != "") && (extGStatesDictionary.GetItem(extGStateName) != null))
                    {
                        PDFCosObject extGState = extGStatesDictionary.GetCosObject(extGStateName, null);
                        extGState.Dictionary.SetName("/Name", extGStateName);
                        return extGState;
                    }
                }
            }

            return extGraphicState;
        }
    }
}
