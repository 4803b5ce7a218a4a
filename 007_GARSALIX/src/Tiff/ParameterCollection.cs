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

		/// <summary>The default parameter list, or null.</summary>
		internal ParameterCollection DefaultParameterList
		{
			get { return this.defaults; }
		}

		/// <summary>The value of the parameter; a missing one is looked up in the defaults.</summary>
		internal string GetParameter(string name)
		{
			string value = this[name];
			if (value == null && this.defaults != null)
				value = this.defaults.GetParameter(name);
			return value;
		}

		/// <summary>True when the parameter is "on".</summary>
		internal bool GetBooleanParameter(string name)
		{
			return "on".Equals(this.GetParameter(name));
		}
	}
}
