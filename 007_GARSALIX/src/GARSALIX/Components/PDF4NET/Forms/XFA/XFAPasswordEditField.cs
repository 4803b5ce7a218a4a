namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>The XFA password edit field.</summary>
	public class XFAPasswordEditField : XFATextEditField
	{
		private char passChar;

		/// <summary>
		/// The mask character defaults to '*'; it can be changed only inside the assembly.
		/// </summary>
		internal XFAPasswordEditField()
		{
			passChar = '*';
			valueType = XFAContentType.Text;
		}

		//GETSET METHODS

		/// <summary>Gets the field password character.</summary>
		public char PasswordChar
		{
			get
			{
				return passChar;
			}
		}

		internal char _PasswordChar
		{
			set
			{
				passChar = value;
			}
		}
	}
}
