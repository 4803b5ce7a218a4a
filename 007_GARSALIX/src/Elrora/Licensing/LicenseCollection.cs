using System;
using System.Collections;
using System.Xml;
using System.ComponentModel;

namespace Elrora.Licensing
{
	#region LicenseCollection
	/// <summary>
	/// A collection of licenses together with meta-values stored alongside them.
	/// </summary>
	[Serializable]
	internal class LicenseCollection : CollectionBase, ICloneable, IDisposable
	{
		internal string _location;
		private MetaCollection _metaValues = new MetaCollection();
		private bool _saveToShared;
		internal bool _isEmbedded;
		/// <summary>
		/// Not serialized, so it is null after deserialization. Clone does not copy it either.
		/// </summary>
		[NonSerialized]
		internal Masks.LicenseValidator validator;
		
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public LicenseCollection()
		{
		}

		#region uninteresting
		/// <summary>
		/// Clean up all of the inner objects.
		/// </summary>
		public void Dispose() {
			// Every license is disposed before removal, leaving the collection empty but still
			// usable.
			foreach(License l in this) {
				l.Dispose();
			}
			Clear();
			GC.SuppressFinalize(this);
		}
		#endregion
		#endregion
		#region Meta
		/// <summary>
		/// Returns the meta-value collection. Meta-data in this instance refers to values not
		/// tied directly to a license; it is stored with the collection of licenses.
		/// </summary>
		/// <returns></returns>
		public MetaCollection GetMetaValues() {
			return _metaValues;
		}
		/// <summary>
		/// Gets whether the collection is saved to the shared location.
		/// </summary>
		/// <returns></returns>
		public bool GetSaveToShared() {
			return _saveToShared;
		}
		/// <summary>
		/// Sets whether the collection is saved to the shared location.
		/// </summary>
		/// <param name="value"></param>
		public void SetSaveToShared(bool value) {
			_saveToShared = value;
		}

		/// <summary>
		/// Indexer.
		/// </summary>
		public License this[int i] {
			get { return List[i] as License; }
			set { List[i] = value; }
		}

		/// <summary>
		/// Indexer.
		/// </summary>
		public License this[string key] {
			// An unknown key gives index -1, so List throws ArgumentOutOfRangeException.
			get { return this[IndexOfSerial(key)]; }
			set {
				// The value's serial must equal the key. An unknown key adds the value instead of
				// replacing one.
				if(value.SerialNumber != key)
					throw new Masks.LicensingException("E_InvalidSerialForIndexer");
				int index = IndexOfSerial(key);
				if(index == -1) { 
					Add(value);
					return;
				}
				this[index] = value;
			}
		}
		/// <summary>
		/// Locates a license that has the given key as its key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public int IndexOfSerial(string key) {
			for(int i = 0; i < Count; i++) {
				// Either serial form matches, and the first match wins.
				if(this[i].SerialNumber == key || this[i].AbsoluteSerialNumber == key) return i;
			}
			return -1;
		}
		public void Add(License value) {
			List.Add(value);
			value.SetParent(this);
		}
		public bool Contains(License value) {
			return List.Contains(value);
		}
		#endregion
		#region Loading/Saving
		/// <summary>
		/// Generates the XML for the given LicenseCollection.
		/// </summary>
		/// <returns></returns>
		public string ToXmlString() {
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.CreateElement("Licenses");
			
			doc.PreserveWhitespace = true;
			if(GetSaveToShared()) {
				XmlAttribute att = doc.CreateAttribute("saveToShared");
				att.Value = "true";
				root.Attributes.Append(att);
			}
			// The declaration is added before the root, which is attached last, so the output
			// starts with it.
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
			foreach(License license in this) {
				license.LicenseToXml(root);
			}
			XmlNode meta = doc.CreateElement("Meta");
			GetMetaValues().WriteValues(meta);
			// WriteValues always adds Values as Meta's first child, so Meta is written only when
			// at least one Value exists.
			if(meta.ChildNodes[0].HasChildNodes) root.AppendChild(meta);
			
			doc.AppendChild(root);
			return doc.OuterXml;
		}

		/// <summary>
		/// Loads the licenses from the given xml.
		/// </summary>
		/// <param name="licenseInfoXml"></param>
		/// <returns></returns>
		public void LoadFromXml(string licenseInfoXml) {
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(licenseInfoXml);
			// An absent attribute keeps the current setting. XmlConvert accepts "true", "false",
			// "1" or "0" and throws FormatException otherwise.
			if(doc.DocumentElement.Attributes["saveToShared"] != null)
				SetSaveToShared(XmlConvert.ToBoolean(doc.DocumentElement.Attributes["saveToShared"].Value));
			
			// Clearing comes after parsing, so malformed XML leaves the licenses untouched.
			Clear();
			foreach(XmlNode node in doc.DocumentElement.SelectNodes("License")) {
				Add(new License(node));
			}
			
			XmlNode n = StreamFilters.StreamDecoder.SelectSingleNode(doc.DocumentElement, "Meta/Values");
			// Meta values are replaced only when Meta/Values is present.
			if(n!=null) GetMetaValues().ReadValues( n );
			// Falls back to the older format when no License elements were read but the raw text
			// contains "License" (case-sensitive).
			if(Count == 0 && licenseInfoXml.IndexOf("License") > -1) {
				License license = new License();
				license.FromLegacyXml(licenseInfoXml);
				Add(license);
			}
		}
		#endregion
		#region ICloneable
		public object Clone() {
			LicenseCollection c = new LicenseCollection();
			c._isEmbedded = _isEmbedded;
			c._location = _location;
			// The meta collection is shared, not copied, so changes through the clone show in the
			// original.
			c._metaValues = _metaValues;
			c._saveToShared = _saveToShared;
			foreach(License l in this) {
				License v = new License();
				// Each license is rebuilt from its legacy XML, giving the clone its own License
				// objects parented to it by Add.
				v.FromLegacyXml( l.ToLegacyXml() );
				c.Add(v);
			}
			return c;
		}
		#endregion
	}
	#endregion
}
