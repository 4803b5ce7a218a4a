using System;
using System.Text;
using System.IO;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represents a generic PDF drawing operator
	/// </summary>
    public class PDFGraphicOperator
    {
        private PDFGraphicsContainer context;
        private string name;

        public PDFGraphicOperator()
        {
        }
        /// <summary>
        /// Creates an instance of <see cref="PDFGraphicOperator"/> class providing operator name.
        /// </summary>
        public PDFGraphicOperator(string name)
        {
            Name = name;
        }


        /// <summary>
        /// Gets the invoking operator name.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Empty or null names are rejected because the name is written as the operator
                // keyword.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("Name", "Operator name cannot be null or empty.");

                name = value;
            }

        }


        internal PDFGraphicsContainer Context
        {
            get
            {
                return this.context;
            }
            set
            {
                this.context = value;
            }
        }

        /// <summary>
        /// The operator name goes after any operands and ends with CRLF, so every operator occupies
        /// its own line.
        /// </summary>
        internal virtual void WriteOperator(Stream stream)
        {
            byte[] operatorBytes = System.Text.Encoding.ASCII.GetBytes(name + "\r\n");
            stream.Write(operatorBytes, 0, operatorBytes.Length);
        }

        ///<summary>
        /// Returns a <see cref="System.String"/> that represents PDFGraphicsOperator.
        ///</summary>
		///<returns>The <see cref="System.String"/> that represents PDFGraphicsOperator.</returns>
        public override string ToString()
        {
            return name;
        }

    }
}
