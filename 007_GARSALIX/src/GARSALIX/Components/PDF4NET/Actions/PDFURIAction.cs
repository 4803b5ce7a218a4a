using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
	/// <summary>
	/// Represents a URI action in pdf files.
	/// </summary>
	public class PDFURIAction : PDFAction
	{
		/// <summary>
		/// Constructs and empty URI action
		/// </summary>
		public PDFURIAction()
		{
			Dictionary.SetName("/S", "/URI");
		}
		/// <summary>
		/// Constructs a action using given CosDictionary representing the action
		/// </summary>
		/// <param name="rawAction"></param>
		internal PDFURIAction(PDFDictionary rawAction) 
			: base(rawAction)
		{
		}
        /// <summary>
		/// Gets or sets the URI using in the action.
		/// </summary>
		public string URI
		{
			get
			{
				// An action with no /URI entry reads as an empty string.
				return Dictionary.GetText("/URI", "");
			}
			set
			{
				Dictionary.SetText("/URI", value);
			}
		}
	}
}
