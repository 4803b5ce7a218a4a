using System;
using System.Collections.Specialized;
using System.Xml;
using System.Runtime.Serialization;

namespace Elrora.Licensing
{
	#region MetaCollection
	/// <summary>
	/// Name/value collection that can be stored as XML.
	/// </summary>
	[Serializable]
	internal class MetaCollection : System.Collections.Specialized.NameValueCollection, ISerializable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public MetaCollection() : base() {}
		
		/// <summary>
		/// Prevents any values from being added.
		/// </summary>
		internal void MakeReadOnly() {
			// After this, Add and Set throw NotSupportedException, and so do ReadValues and
			// LoadFromXml, because they begin with Clear.
			IsReadOnly = true;
		}
		
		#region ToXml 
		/// <summary>
		/// Fills an XmlNode out with the information in the MetaCollection.
		/// </summary>
		/// <param name="parentNode"></param>
		/// <returns></returns>
		public XmlNode WriteValues( XmlNode parentNode) {
			if(parentNode == null) throw new ArgumentNullException("parentNode");
			// The node may be the document itself, whose OwnerDocument is null, so the document is
			// used directly.
			XmlDocument doc = (parentNode is XmlDocument) ? (XmlDocument) parentNode : parentNode.OwnerDocument;
			XmlNode node = doc.CreateElement("Values");
			
			// One Values element is always appended, even when the collection is empty.
			// LicenseCollection.ToXmlString checks it as the first child.
			parentNode.AppendChild(node);
			
			foreach(string k in Keys) {
				// Entries under a null key are skipped, so they do not survive a round trip.
				if(k == null) continue;
				string[] values = GetValues(k);
				if(values == null) continue;
				// Each value of a multi-valued key gets its own element. For example, key "a"
				// holding "1" and "2" writes two Value elements, which ReadValues adds back under
				// "a".
				foreach(string v in values) {
					XmlNode item = doc.CreateElement("Value");
					XmlAttribute att = doc.CreateAttribute("key");
					att.Value = k;
					item.Attributes.Append(att);

					att = doc.CreateAttribute("value");
					att.Value = v;
					item.Attributes.Append(att);
					
					node.AppendChild(item);
				}
			}
			return node;
		}

		/// <summary>
		/// Reads an XmlNode to recreate the MetaCollection.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public void ReadValues(XmlNode node) {
			// Loading replaces rather than merges. A null node leaves the collection empty.
			this.Clear();
			if(node == null) return;
			foreach(XmlNode n in node.SelectNodes("Value")) {
				if(n.Attributes["key"] == null) continue;
				if(n.Attributes["value"] == null && n.InnerText == null) continue;
				
				string key = n.Attributes["key"].Value;
				// Without a value attribute, the element's inner markup is taken as the value.
				string value = n.Attributes["value"] != null ? n.Attributes["value"].Value : n.InnerXml;
				this.Add(key,value);
			}
		}

		/// <summary>
		/// Returns the complete document as text.
		/// </summary>
		/// <returns></returns>
		public string ToXmlString() {
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
			// Values becomes the document element, which is what LoadFromXml reads back.
			WriteValues(doc);
			return doc.OuterXml;
		}
		#endregion
		#region FromXml
		/// <summary>
		/// Fill the MetaCollection out to the given values.
		/// </summary>
		/// <param name="value"></param>
		public void LoadFromXml(string value) {
			XmlDocument doc = new XmlDocument();
			// No resolver, so no external resources are fetched while parsing.
			doc.XmlResolver = null;
			doc.LoadXml(value);
			ReadValues(doc.DocumentElement);
		}
		#endregion
		/// <summary>
		/// The base class supports this, but it's an implementation detail we don't
		/// require in this instance, so we'll discourage it.
		/// </summary>
		/// <param name="item"></param>
		public new void Add(string item) {
			throw new NotSupportedException();
		}
		#region ISerializable implementation
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			// The whole collection travels as one XML string under "Collection". The constructor
			// below reads that same name, and the read-only flag is not carried.
			info.AddValue("Collection", ToXmlString() );
		}

		/// <summary>
		/// Serializable constructor.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context of this serialization.</param>
		protected MetaCollection(SerializationInfo info, StreamingContext context) : base()
		{
			LoadFromXml(info.GetString("Collection") );
		}
		#endregion
	}
	#endregion
}
