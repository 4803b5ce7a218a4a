/*
 * Wraps a PDF action dictionary of subtype /Rendition and keeps a MediaRendition in step with its
 * /R entry. The public constructor starts from an empty dictionary and fills /Type, /S, /R and
 * /OP. The internal constructor wraps an existing dictionary. When /R holds a plain dictionary
 * rather than a cos object, it wraps that dictionary and writes the wrapper back before building
 * the MediaRendition.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using App.Utilities;
using GARSALIX.Components.PDF4NET.Actions;

namespace Code16KSymbols
{
	internal partial class RenditionAction : PDFAction
    {
        protected MediaRendition renditionDefinition;

        public RenditionAction()
            : this(new PDFDictionary())
        {
			Dictionary.SetName("/Type", "/Action");
			Dictionary.SetName("/S", "/Rendition");
            Rendition = new MediaRendition();
            Operation = 0;
			// The base constructor adds an empty /Next array to a dictionary that lacks one, so a
			// freshly built action has it removed here.
			Dictionary.RemoveItem("/Next");
        }

		internal RenditionAction(PDFDictionary rawAction) : base(rawAction)
        {
			PDFCosObject stream = rawAction.GetCosObject("/R", (PDFCosObject)null);
            if (stream == null)
            {
				PDFDictionary streamDict = rawAction.GetDictionary("/R", (PDFDictionary)null);
                if (streamDict != null)
                {
                    stream = new PDFCosObject(streamDict);
					// Storing the wrapper under /R means later reads of /R as a cos object return
					// this same wrapper, so the dictionary is not wrapped a second time.
					rawAction.SetCosObject("/R", stream);
                }
            }

            // When /R is missing, renditionDefinition stays null and Rendition returns null.
            if (stream != null)
                renditionDefinition = new MediaRendition(stream);
        }

        /// <summary>The rendition to play (/R).</summary>
        internal MediaRendition Rendition
        {
            get { return renditionDefinition; }
            set
            {
                renditionDefinition = value;
                // The value must not be null, because its RenditionObject is read without a check.
                Dictionary.SetCosObject("/R", value.RenditionObject);
            }
        }

        /// <summary>The screen annotation that plays the rendition (/AN).</summary>
        internal GARSALIX.Components.PDF4NET.Annotations.PDFAnnotation Annotation
        {
            set { Dictionary.SetCosObject("/AN", value.AnnotationObject); }
        }

        /// <summary>The operation to perform (/OP): 0 plays the rendition.</summary>
        internal int Operation
        {
            set { Dictionary.SetInteger("/OP", value); }
        }
    }
}
