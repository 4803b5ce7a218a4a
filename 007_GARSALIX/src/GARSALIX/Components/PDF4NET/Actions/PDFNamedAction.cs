using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
	/// <summary>
	/// Represents a Named Action.
	/// </summary>
	public class PDFNamedAction : PDFAction
	{
		#region Constructors

		/// <summary>
		/// Constructs a new Named Action.
		/// </summary>
		public PDFNamedAction()
		{
			Dictionary.SetName("/S", "/Named");
			// A new action defaults to NextPage so that /N is always present for the getter.
			NamedAction = NamedAction.NextPage;
		}

		/// <summary>
		/// Internal constructor for creating a PDFNamedAction from a PDFDictionary
		/// </summary>
		/// <param name="rawAction">Raw Named Action</param>
		internal PDFNamedAction(PDFDictionary rawAction)
			: base(rawAction)
		{
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the name of execited action.
		/// </summary>
		public NamedAction NamedAction
		{
			get
			{
				string name = Dictionary.GetText("/N", "");
				// The name is parsed without its leading slash and ignoring case. A missing /N
				// gives "", and Substring then throws; a name that is not in the enum also throws.
				return (NamedAction)Enum.Parse(typeof(NamedAction), name.Substring(1), true);
			}
			set
			{
				Dictionary.SetName("/N", "/" + value.ToString());
			}
		}
		#endregion
	}
}
