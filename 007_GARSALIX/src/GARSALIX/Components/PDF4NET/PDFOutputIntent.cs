using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// <see cref="PDFOutputIntent"/> represents an object that specifies color characteristics of output devices used in the production environment.
    /// </summary>
    public class PDFOutputIntent
    {
        PDFCosObject outputIntentObject;
        PDFICCColorSpace destinationOutputProfile;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFOutputIntent"/> class.
        /// </summary>
        public PDFOutputIntent()
            : this(new PDFCosObject())
        {
            // A new intent is created with /Type /OutputIntent, and because the identifier is
            // required it starts as "Custom".
            this.outputIntentObject.Dictionary.SetName("/Type", "/OutputIntent");
            this.OutputConditionIdentifier = "Custom";
        }

        internal PDFOutputIntent(PDFCosObject outputIntentObject)
        {
            this.outputIntentObject = outputIntentObject;

            // When an existing intent is loaded, its profile stream is wrapped as [/ICCBased
            // stream], so the stream is shared and not copied.
            PDFCosObject destinationOutputProfileStreamObject = outputIntentObject.Dictionary.GetCosObject("/DestOutputProfile", null);
            if (destinationOutputProfileStreamObject != null)
            {
                PDFArray iccBasedArray = new PDFArray();
                iccBasedArray.Add(new PDFName("/ICCBased"));
                iccBasedArray.Add(destinationOutputProfileStreamObject);
                this.destinationOutputProfile = new PDFICCColorSpace(iccBasedArray);
            }
        }

        internal PDFCosObject OutputIntentObject
        {
            get { return this.outputIntentObject; }
            set { this.outputIntentObject = value; }
        }

        /// <summary>
        /// Gets or sets the output intent type.
        /// </summary>
        public PDFOutputIntentType Type
        {
            get
            {
                PDFOutputIntentType outputType = PDFOutputIntentType.Unknown;
                // Any /S value other than the two known names is reported as Unknown.
                string outputTypeString = this.outputIntentObject.Dictionary.GetText("/S", "");
                switch (outputTypeString)
                {
                    case "/GTS_PDFX":
                        outputType = PDFOutputIntentType.PDFX;
                        break;
                    case "/GTS_PDFA1":
                        outputType = PDFOutputIntentType.PDFA1;
                        break;
                }

                return outputType;
            }
            set
            {
                // Unknown cannot be written, because /S needs a concrete name.
                if (value == PDFOutputIntentType.Unknown)
                    throw new ArgumentOutOfRangeException("Type", "Output intent type cannot be unknown.");

                switch (value)
                {
                    case PDFOutputIntentType.PDFA1:
                        this.outputIntentObject.Dictionary.SetName("/S", "/GTS_PDFA1");
                        break;
                    case PDFOutputIntentType.PDFX:
                        this.outputIntentObject.Dictionary.SetName("/S", "/GTS_PDFX");
                        break;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets output condition string.
        /// </summary>
        public string OutputCondition
        {
            get
            {
                // Returns null when the entry is missing. Assigning null removes the entry.
                return this.outputIntentObject.Dictionary.GetText("/OutputCondition", null);
            }
            set
            {
                if (value == null)
                    this.outputIntentObject.Dictionary.RemoveItem("/OutputCondition");
                else
                    this.outputIntentObject.Dictionary.SetText("/OutputCondition", value);
            }
        }

        /// <summary>
        /// Gets or sets the output condition identifier.
        /// </summary>
        public string OutputConditionIdentifier
        {
            get
            {
                return this.outputIntentObject.Dictionary.GetText("/OutputConditionIdentifier", null);
            }
            set
            {
                // The identifier is required, so null and empty strings are rejected, not removed.
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentNullException("OutputConditionIdentified", "The OutputConditionIdentifier cannot be null or empty.");

                this.outputIntentObject.Dictionary.SetText("/OutputConditionIdentifier", value);
            }
        }

        /// <summary>
        /// Gets or sets registry name string.
        /// </summary>
        public string RegistryName
        {
            get
            {
                return this.outputIntentObject.Dictionary.GetText("/RegistryName", null);
            }
            set
            {
                if (value == null)
                    this.outputIntentObject.Dictionary.RemoveItem("/RegistryName");
                else
                    this.outputIntentObject.Dictionary.SetText("/RegistryName", value);
            }
        }

        /// <summary>
        /// Gets or sets info string.
        /// </summary>
        public string Info
        {
            get
            {
                return this.outputIntentObject.Dictionary.GetText("/Info", null);
            }
            set
            {
                if (value == null)
                    this.outputIntentObject.Dictionary.RemoveItem("/Info");
                else
                    this.outputIntentObject.Dictionary.SetText("/Info", value);
            }
        }

        /// <summary>
        /// Gets or set destination output profile.
        /// </summary>
        public PDFICCColorSpace DestinationOutputProfile
        {
            get { return this.destinationOutputProfile; }
            set
            {
                this.destinationOutputProfile = value;

                if (this.destinationOutputProfile == null)
                    this.outputIntentObject.Dictionary.RemoveItem("/DestOutputProfile");
                else
                {
                    // Element 1 of the ICCBased array is the profile stream object, and that
                    // object is what gets stored under /DestOutputProfile.
                    PDFArray iccBasedArray = this.destinationOutputProfile.RawICCBasedColorSpace;
                    PDFCosObject profileCosObject = iccBasedArray[1] as PDFCosObject;
                    this.outputIntentObject.Dictionary["/DestOutputProfile"] = profileCosObject;
                }
            }
        }
    }

    /// <summary>
    /// Represents a collection of <see cref="PDFOutputIntent"/> objects.
    /// </summary>
    public class PDFOutputIntentCollection : PDFCollection<PDFOutputIntent, PDFDocument>
    {
        PDFArray outputIntentArray;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFOutputIntentCollection"/> class.
        /// </summary>
        public PDFOutputIntentCollection()
            : base(null)
        {
            this.outputIntentArray = new PDFArray();
        }

        /// <summary>
        /// Only array entries that are cos objects become items. Calling the base InsertItem keeps
        /// the override from inserting them into the array a second time.
        /// </summary>
        internal PDFOutputIntentCollection(PDFArray outputIntentArray)
            : base(null)
        {
            this.outputIntentArray = outputIntentArray;
            for (int i = 0; i < outputIntentArray.Length; i++)
            {
                PDFCosObject outputIntentObject = outputIntentArray[i] as PDFCosObject;
                if (outputIntentObject != null)
                {
                    PDFOutputIntent outputIntent = new PDFOutputIntent(outputIntentObject);
                    base.InsertItem(this.Count, outputIntent);
                }
            }
        }

        internal PDFArray OutputIntentArray
        {
            get { return this.outputIntentArray; }
            set { this.outputIntentArray = value; }
        }

        /// <summary>
        /// Inserts an item at a position.
        /// </summary>
        /// <param name="index">The zero-based index at which the new item should be inserted.</param>
        /// <param name="newItem">The item to insert.</param>
        protected override void InsertItem(int index, PDFOutputIntent newItem)
        {
            // An intent that is already present is silently ignored, so the collection and the
            // array stay in step without duplicates.
            if (this.IndexOf(newItem) == -1)
            {
                base.InsertItem(index, newItem);
                this.outputIntentArray.Insert(index, newItem.OutputIntentObject);
            }
        }

        /// <summary>
        /// Sets a new value at an index.
        /// </summary>
        /// <param name="index">The zero-based index to be overwritten with the new value.</param>
        /// <param name="newItem">The new item to write at the index.</param>
        protected override void SetItem(int index, PDFOutputIntent newItem)
        {
            base.SetItem(index, newItem);
            // Each change to the collection is repeated on the backing array at the same index, so
            // both must keep the same order.
            this.outputIntentArray[index] = newItem.OutputIntentObject;
        }

        /// <summary>
        /// Removes the element at a specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            this.outputIntentArray.RemoveAt(index);
        }

        /// <summary>
        /// Removes all elements.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
            this.outputIntentArray.Clear();
        }
    }

    /// <summary>
    /// Kinds of output intents.
    /// </summary>
    public enum PDFOutputIntentType
    {
        /// <summary>Unknown output intent.</summary>
        Unknown,
        /// <summary>PDF/X output intent.</summary>
        PDFX,
        /// <summary>PDF/A-1 output intent.</summary>
        PDFA1
    }
}
