/*
 * Exposes the non-builtin entries of a properties dictionary as named string values. Names are
 * encoded with EncodeName and prefixed with '/' to form keys. The builtin names, given as a list
 * at construction, are refused on write and left out of Properties and Count.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Implements CustomProperties dictionary logic.
	/// </summary>
	public class PDFCustomProperties
	{
		PDFDictionary _propertiesDictionary;
		string[] _builtinProperties;

		internal PDFCustomProperties(PDFDictionary propertiesDictionary, string[] builtinProperties)
		{
			_propertiesDictionary = propertiesDictionary;
			_builtinProperties = builtinProperties;
		}

		/// <summary>
		/// Gets or sets the value of the custom property specified.
		/// </summary>
		public string this[string propertyName]
		{
			// Reading does no null, empty or builtin check, and a missing key gives null.
			get
			{
				propertyName = '/' + StreamFilters.StreamDecoder.EncodeName(propertyName);

				return _propertiesDictionary.GetText(propertyName, null);
			}
			set
			{
				if (string.IsNullOrEmpty(propertyName))
				{
					throw new ArgumentNullException("propertyName", "propertyName cannot be null or empty.");
				}

				// Compares the raw name before encoding, so the builtin list must hold plain
				// names.
				if( Array.IndexOf(_builtinProperties,propertyName)>=0)
				{
					throw new ArgumentException("Property \""+propertyName+"\" cannot be set because it is a builtin property.","propertyName");
				}

				propertyName = '/' + StreamFilters.StreamDecoder.EncodeName(propertyName);
				// A null value removes the entry instead of storing an empty one.
				if (value != null)
				{
					_propertiesDictionary.SetText(propertyName, value);
				}
				else
				{
					_propertiesDictionary.RemoveItem(propertyName);
				}
			}
		}

		/// <summary>
		/// Returns list of property names.
		/// </summary>
		public string[] Properties
		{
			get
			{
				List<string> list = new List<string>();

				string[] keys = _propertiesDictionary.Keys;
				for (int i = 0; i < keys.Length; i++)
				{
					// Drops the leading '/' but does not decode, so a name that EncodeName changed
					// comes back in its encoded form.
					string property= keys[i].Substring(1);
					if (Array.IndexOf(_builtinProperties,property) < 0)
					{						
						list.Add(property);
					}
				}

				return list.ToArray();
			}
		}

		/// <summary>
		/// Uses the same filter as Properties, so Count equals Properties.Length.
		/// </summary>
		public int Count
		{
			get
			{
				int count=0;
				string[] keys = _propertiesDictionary.Keys;
				for (int i = 0; i < keys.Length; i++)
				{
					string property= keys[i].Substring(1);
					if (Array.IndexOf(_builtinProperties,property) < 0)
					{						
						count++;
					}
				}

				return count;
			}
		}
	}
}
