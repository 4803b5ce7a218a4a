/*
 * A graphics operator whose operands are arbitrary COS objects. Writing saves each operand
 * followed by a space, and then the base class appends the operator name and a line break.
 */
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Security;
using PdfWriting;

using System.Text;
using System.IO;

namespace GARSALIX.Components.PDF4NET.Graphics
{
    /// <summary>
    /// Represents a PDF drawing operator with PDFCosObject parameters
    /// </summary>
    public class PDFCosObjectParamOperator : PDFGraphicOperator
    {
        private PDFObject[] parameters;

        public PDFCosObjectParamOperator() : base() { }

        public PDFCosObjectParamOperator(string name) : base(name) { }

        public PDFObject[] Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }

        internal override void WriteOperator(Stream stream)
        {
            // A new save session wraps the target stream so that each operand serializes itself
            // directly into it.
            PdfSaveSession writer = new PdfSaveSession(0, stream, false);

            // Parameters must be assigned before writing; a null array throws here.
            foreach (PDFObject o in parameters)
            {
                o.SaveObject(writer, null, 0);
                stream.WriteByte((byte)' ');
            }
            base.WriteOperator(stream);
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            for (int i = 0; i < parameters.Length; i++)
            {
                // String operands are wrapped in parentheses to resemble PDF literal syntax, while
                // other objects use their own ToString.
                if (parameters[i] is PDFString)
                    result.Append("(" + parameters[i].ToString() + ") ");
                else
                    result.Append(parameters[i].ToString() + " ");
            }

            result.Append(Name);

            return result.ToString();
        }
    }
}
