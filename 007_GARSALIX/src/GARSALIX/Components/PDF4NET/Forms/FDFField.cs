/*
 * Holds one terminal form field read from an FDF file: its dotted full name, its text value and
 * six flag numbers. Instances can only be created inside the assembly. FDFFile.ReadFields fills
 * them in, and PDFCheckBoxField.ApplyFdfField reads Value back when the data is merged into a
 * form.
 */
using System;
using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Forms
{
    /// <summary>
    /// Represents PDF form data fields.
    /// </summary>
    public sealed class FDFField
    {

        internal FDFField()
        {

        }

        string name;

        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        /// <value>The field name.</value>
        public string Name
        {
            get { return name; }
            internal set { name = value; }
        }

        /// <summary>
        /// Starts empty rather than null, so callers such as ApplyFdfField can test Value.Length
        /// directly. FDFFile also stores an empty string when /V is absent.
        /// </summary>
        string value = "";

        /// <summary>
        /// Gets the value of the field.
        /// </summary>
        /// <value>The field value.</value>
        public string Value
        {
            get { return value; }
            internal set { this.value = value; }
        }

        /// <summary>
        /// Int64.MaxValue marks a flag entry that the source dictionary did not supply.
        /// FDFFile.ReadFlags returns it whenever GetDouble yields its NaN default, and the same
        /// sentinel is used by all six flag fields.
        /// </summary>
        long ff = Int64.MaxValue;

        internal long FieldFlags
        {
            get { return ff; }
            set { ff = value; }
        }

        long setFf = Int64.MaxValue;

        internal long SetFf
        {
            get { return setFf; }
            set { setFf = value; }
        }

        long clrFf = Int64.MaxValue;

        internal long ClearFieldFlags
        {
            get { return clrFf; }
            set { clrFf = value; }
        }

        long f = Int64.MaxValue;

        internal long Flags
        {
            get { return f; }
            set { f = value; }
        }

        long setF = Int64.MaxValue;

        internal long SetF
        {
            get { return setF; }
            set { setF = value; }
        }

        long clrF = Int64.MaxValue;

        internal long ClearFlags
        {
            get { return clrF; }
            set { clrF = value; }
        }

        /// <summary>
        /// Null until assigned; FDFFile.ReadFields leaves it unset.
        /// </summary>
        List<object> optArray;

        internal List<object> OptArray
        {
            get { return optArray; }
            set { optArray = value; }
        }
    }
}
