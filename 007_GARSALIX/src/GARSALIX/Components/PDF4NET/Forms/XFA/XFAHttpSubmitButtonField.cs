using System;
using CharacterSets;
using System.Xml;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>
	/// The XFAHttpSubmitButtonField class is a push button field that sends form field data to a specific URL
	/// </summary>
	public class XFAHttpSubmitButtonField : XFAButtonField
	{
		internal XFAHttpSubmitButtonField()
		{
			url = "";
		}

		/// <summary>
		/// Gets or sets the url where the form data is submitted
		/// </summary>
		public string Url
		{
			get
			{
				return url;
			}
			set
			{
				url = value;
			}
		}

		private void UpdateSubmitUrl()
		{
			XmlNode submitNode = null;

			for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
			{
				XmlNode eventNode = xmlNode.ChildNodes[i];
				if (eventNode.Name == "event")
				{
					String eventType = XfaAttributeReader.GetAttributeValue(eventNode, "activity");
					if (eventType.ToLower() == "click")
					{
						for (int j = 0; j < eventNode.ChildNodes.Count; j++)
						{
							if (eventNode.ChildNodes[j].Name == "submit")
							{
								submitNode = eventNode.ChildNodes[j];
								if (submitNode.Attributes["target"] == null)
								{
									XmlAttribute attr = submitNode.OwnerDocument.CreateAttribute("", "target", "");
									submitNode.Attributes.Append(attr);
								}
								submitNode.Attributes["target"].Value = url;
								break;
							}
						}
						if (submitNode != null)
							break;
					}
				}
			}
		}

		/// <summary>
		/// Updates the XFA template info based on the current status of the fields.
		/// </summary>
		protected internal override void UpdateTemplateDefinition()
		{
			base.UpdateTemplateDefinition();
			UpdateSubmitUrl();
		}

		private string url;
	}
}
