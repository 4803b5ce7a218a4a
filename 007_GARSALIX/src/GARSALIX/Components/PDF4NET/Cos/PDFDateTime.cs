using System;
using System.Security.Cryptography;
using Annotations;
using ByteGrids;
using Cloning;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Cos
{
	/// <summary>
	/// Represents a date type. Also called a date/time type.
	/// </summary>
    public class PDFDateTime : PDFObject
    {
        private DateTime dateTime;
 
        /// <summary>
        /// Initializes a new instance of the PDFDateTime class.
        /// </summary>
        public PDFDateTime()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PDFDateTime class to the specified date.
        /// </summary>
        /// <param name="value">Represents the date/time value of the <see cref="PDFDateTime"/>.</param>
        public PDFDateTime(DateTime value)
        {
            this.dateTime = value;
        }

        /// <summary>
        /// Gets or sets the date/time value for the <see cref="PDFDateTime"/>.
        /// </summary>
        public DateTime Value
        {
            get { return this.dateTime; }
            set { this.dateTime = value; }
        }
 
		/// <summary>
		/// Gets date/time string representation of PDFDateTime.
		/// </summary>	
        public override string ToString()
        {
            // The date uses the PDF "D:" prefix followed by the 14-digit local time, for example 2
            // March 2024 at 14:05:09 gives "D:20240302140509".
            string date = "D:" + dateTime.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            
            // The offset comes from the machine's current time zone, evaluated for this date, so
            // daylight saving at that date is taken into account.
            TimeSpan ts = TimeZone.CurrentTimeZone.GetUtcOffset(dateTime);
            // The sign is taken from the whole span rather than from its parts, so a half-hour
            // offset such as -00:30 still gets a minus sign.
            string sign = ts.Ticks < 0 ? "-" : "+";
            // Hours and minutes are written as absolute values because the sign has already been
            // emitted; -05:30 becomes "-05'30'".
            int hour = ts.Hours < 0 ? -ts.Hours : ts.Hours;
            int minute = ts.Minutes < 0 ? -ts.Minutes : ts.Minutes;
            // Offset fields use the invariant culture and two digits, so the suffix looks like
            // "+02'00'".
            date += sign + hour.ToString("00", System.Globalization.CultureInfo.InvariantCulture) + "\'" + minute.ToString("00", System.Globalization.CultureInfo.InvariantCulture) + "\'";

            return date;
        }

		internal override void SaveObject(PdfSaveSession saveSession, GARSALIX.Components.PDF4NET.Security.PDFSecurityManager sm, long objectId)
        {
			string value = this.ToString();

			// The string is converted to bytes before encryption so the encryption and escaping
			// steps both work on the bytes that are actually written.
			byte[] data = global::StreamFilters.DateFormatter.StringToBytes(value);
			// Encryption is keyed on the owning object's number with generation 0, so it must
			// match the number written in that object's header.
			if (sm != null) data = sm.EncryptObject(data, (int)objectId, 0);

			// The value is written as a literal string. Line breaks, tabs, backspace, form feed,
			// backslash and both parentheses are escaped, so encrypted bytes cannot end the string
			// early or be changed by line-ending handling.
			saveSession.DestinationStream.WriteByte((byte)'(');
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i] == '\n')
				{
					saveSession.DestinationStream.WriteByte((byte)'\\');
					saveSession.DestinationStream.WriteByte((byte)'n');
				}
				else if (data[i] == '\r')
				{
					saveSession.DestinationStream.WriteByte((byte)'\\');
					saveSession.DestinationStream.WriteByte((byte)'r');
				}
				else if (data[i] == '\t')
				{
					saveSession.DestinationStream.WriteByte((byte)'\\');
					saveSession.DestinationStream.WriteByte((byte)'t');
				}
				else if (data[i] == '\b')
				{
					saveSession.DestinationStream.WriteByte((byte)'\\');
					saveSession.DestinationStream.WriteByte((byte)'b');
				}
				else if (data[i] == '\f')
				{
					saveSession.DestinationStream.WriteByte((byte)'\\');
					saveSession.DestinationStream.WriteByte((byte)'f');
				}
				else if (data[i] == '\\')
				{
					saveSession.DestinationStream.WriteByte((byte)'\\');
					saveSession.DestinationStream.WriteByte((byte)'\\');
				}
				else if (data[i] == '(')
				{
					saveSession.DestinationStream.WriteByte((byte)'\\');
					saveSession.DestinationStream.WriteByte((byte)'(');
				}
				else if (data[i] == ')')
				{
					saveSession.DestinationStream.WriteByte((byte)'\\');
					saveSession.DestinationStream.WriteByte((byte)')');
				}
				else
				{
					saveSession.DestinationStream.WriteByte(data[i]);
				}
			}
			saveSession.DestinationStream.WriteByte((byte)')');
        }

        /// <summary>
        /// A date holds no references, so the cloning cache is not consulted and every call returns
        /// a new instance.
        /// </summary>
        internal override PDFObject Clone(ObjectDictionary cloningCache)
        {
            PDFDateTime copyObject = new PDFDateTime();
            copyObject.Value = this.Value;
            return copyObject;
        }
		
		/// <summary>
		/// Return True if two PDFObjects are logical match
		/// and false if not.
		/// </summary>
		/// <param name="objectToMatch">PDFObject to match.</param>
		/// <returns>True if two PDFObjects are logical match.</returns>
		protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
		{
			PDFDateTime converted = objectToMatch as PDFDateTime;

			if (converted == null)
				return false;

			// The match compares the DateTime values only, so the time zone offset added when
			// writing plays no part.
			return this.Value == converted.Value;
		}

		internal override PDFObject GetSelf()
		{
			return new PDFDateTime(this.dateTime);
		}
	}
}
