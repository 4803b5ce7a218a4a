using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using CosInternal;
using GARSALIX.Components.PDF4NET.Forms.XFA;

namespace CharacterSets
{
    /// <summary>
    /// Reads XFA template attributes (text, measurements, presence), XFA canonical dates and the
    /// data of an XFA datasets packet.
    /// </summary>
    internal static class XfaAttributeReader
    {
        /// <summary>
        /// Returns the attribute's text, or "" when the node lacks it.
        /// </summary>
        internal static string GetAttributeValue(XmlNode node, string attributeName)
        {
            XmlAttribute attribute = node.Attributes != null ? node.Attributes[attributeName] : null;
            return attribute != null ? attribute.Value : "";
        }

        /// <summary>
        /// Returns an XFA measurement in points: a number with the unit in, cm, mm, pt or mp
        /// (inches when none is given), or 0 when the attribute is missing.
        /// </summary>
        internal static float GetAttributeDistance(XmlNode node, string attributeName)
        {
            string text = GetAttributeValue(node, attributeName).Trim();
            int end = 0;
            while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.' || text[end] == '-' || text[end] == '+'))
                end++;
            double value;
            if (!double.TryParse(text.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return 0;
            switch (text.Substring(end).Trim().ToLowerInvariant())
            {
                case "pt":
                    break;
                case "mp":
                    value /= 1000;
                    break;
                case "cm":
                    value *= 72 / 2.54;
                    break;
                case "mm":
                    value *= 72 / 25.4;
                    break;
                default:
                    value *= 72;
                    break;
            }
            return (float)value;
        }

        /// <summary>
        /// Returns the node's presence attribute; visible when it is missing.
        /// </summary>
        internal static XFAContentVisibility GetVisibility(XmlNode node)
        {
            switch (GetAttributeValue(node, "presence"))
            {
                case "hidden":
                    return XFAContentVisibility.Hidden;
                case "invisible":
                    return XFAContentVisibility.Invisible;
                case "inactive":
                    return XFAContentVisibility.Inactive;
            }
            return XFAContentVisibility.Visible;
        }

        /// <summary>
        /// Returns, for each element of the data that holds a value (it has no child elements), its
        /// path from the top: a List&lt;DatasetNode&gt; whose nodes carry the element names and their
        /// index among equally named siblings, the last one the value.
        /// </summary>
        internal static ArrayList GetAllChildren(XmlNodeList nodes)
        {
            ArrayList paths = new ArrayList();
            CollectPaths(nodes, new List<DatasetNode>(), paths);
            return paths;
        }

        private static void CollectPaths(XmlNodeList nodes, List<DatasetNode> path, ArrayList paths)
        {
            Dictionary<string, int> nameCounts = new Dictionary<string, int>();
            foreach (XmlNode node in nodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                int index;
                nameCounts.TryGetValue(node.LocalName, out index);
                nameCounts[node.LocalName] = index + 1;

                DatasetNode datasetNode = new DatasetNode();
                datasetNode.Name = node.LocalName;
                datasetNode.RelativeIndex = index;
                datasetNode.Parent = path.Count > 0 ? path[path.Count - 1] : null;
                List<DatasetNode> nodePath = new List<DatasetNode>(path);
                nodePath.Add(datasetNode);

                bool hasChildElements = false;
                foreach (XmlNode child in node.ChildNodes)
                    hasChildElements |= child.NodeType == XmlNodeType.Element;
                if (hasChildElements)
                    CollectPaths(node.ChildNodes, nodePath, paths);
                else
                {
                    datasetNode.IsField = true;
                    datasetNode.CanonicalValue = node.InnerText;
                    paths.Add(nodePath);
                }
            }
        }

        /// <summary>
        /// Reads an XFA canonical date (YYYY-MM-DD or YYYYMMDD); DateTime.MinValue when it is not one.
        /// </summary>
        internal static DateTime ConvertStringToDate(string value)
        {
            return ParseCanonical(value, new string[] { "yyyy-MM-dd", "yyyyMMdd" });
        }

        /// <summary>
        /// Reads an XFA canonical time (HH:MM:SS or HHMMSS); DateTime.MinValue when it is not one.
        /// </summary>
        internal static DateTime ConvertStringToTime(string value)
        {
            return ParseCanonical(value, new string[] { "HH:mm:ss", "HHmmss", "HH:mm" });
        }

        /// <summary>
        /// Reads an XFA canonical date and time (date, "T", time); DateTime.MinValue when it is not one.
        /// </summary>
        internal static DateTime ConvertStringToDateTime(string value)
        {
            return ParseCanonical(value, new string[] { "yyyy-MM-ddTHH:mm:ss", "yyyyMMddTHHmmss", "yyyy-MM-ddTHH:mm" });
        }

        private static DateTime ParseCanonical(string value, string[] formats)
        {
            DateTime result;
            if (value != null && DateTime.TryParseExact(value.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            return DateTime.MinValue;
        }
    }
}
