namespace Tiff
{
	internal class ParameterCollection : System.Collections.Specialized.NameValueCollection
	{
		/// <summary>
		/// Fixed at construction; null when the parameterless constructor is used.
		/// </summary>
		private readonly ParameterCollection defaults;

		/// <summary>Create a new, empty parameter collection
		/// 
		/// </summary>
		internal ParameterCollection()
		{
		}

		/// <summary>Creates a new parameter collection with default parameters given as
		/// argument.
		/// 
		/// </summary>
		/// <param name="def">the default parameter list.
		/// </param>
		internal ParameterCollection(ParameterCollection def)
		{
			this.defaults = def;
		}
	}
}
