/*
 * The base of the XFA object tree holds the parent link, the owning form, the template XML node,
 * position, size, margins and two index slots. GetAbsoluteBounds maps local coordinates to page
 * coordinates by walking up the parent chain. Clear drops the links to the tree; subclasses extend
 * it to release their children first.
 */
using System;
using System.Xml;
using System.Drawing;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// The base class for all XFA objects in the document Object Model (DOM) of a XFA form.
    /// </summary>
    public abstract class XFAElement
    {
        #region Fields

        protected XFAElement parent;
        protected XFAForm form;
        protected XmlNode xmlNode;

        /// <summary>
        /// Set while building field names to the item's position among same-named template
        /// siblings.
        /// </summary>
        protected int relativeIndex;
        protected int dataRelativeIndex;

        protected float x;
        protected float y;
        protected float width;
        protected float height;
        protected float topMargin;
        protected float bottomMargin;
        protected float leftMargin;
        protected float rightMargin;


        #endregion

        #region Construction

        protected XFAElement()
        {
            // The data index stays -1 until it is assigned.
            dataRelativeIndex = -1;
        }

        #endregion

        #region Properties

        internal XFAElement Parent { get { return parent; } set { parent = value; } }
        /// <summary>
        /// The XFA form of this element.
        /// </summary>
        internal XFAForm Form { get { return form; } set { form = value; } }
        internal XmlNode Node { get { return xmlNode; } set { xmlNode = value; } }

        internal int RelativeIndex { get { return relativeIndex; } set { relativeIndex = value; } }
        internal int DataRelativeIndex { get { return dataRelativeIndex; } set { dataRelativeIndex = value; } }

        internal float X { get { return x; } set { x = value; } }
        internal float Y { get { return y; } set { y = value; } }
        /// <summary>
        /// Gets or sets the width of the XFA element in points.
        /// </summary>
        internal float Width { get { return width; } set { width = value; } }
        /// <summary>
        /// Gets or sets the height of the XFA element in points.
        /// </summary>
        internal float Height { get { return height; } set { height = value; } }

        internal float TopMargin { get { return topMargin; } set { topMargin = value; } }
        internal float BottomMargin { get { return bottomMargin; } set { bottomMargin = value; } }
        internal float LeftMargin { get { return leftMargin; } set { leftMargin = value; } }
        internal float RightMargin { get { return rightMargin; } set { rightMargin = value; } }

        #endregion

        #region Methods

        /// <summary>
        /// Each ancestor adds its own offset plus its left and top margins, while the element's own
        /// margins only shrink the size. For example, x=10 in a parent with x=20 and left margin 5,
        /// inside a root with x=100, gives absolute x 135. A width of 200 with margins of 10 and 10
        /// gives 180.
        /// </summary>
        internal RectangleF GetAbsoluteBounds()
        {
            float x = this.x;
            float y = this.y;
            XFAElement parent= this.parent;
            while (parent != null)
            {
                x += parent.X + parent.LeftMargin;
                y += parent.Y + parent.TopMargin;
                parent = parent.Parent;
            }
            return new RectangleF(x, y, width - leftMargin - rightMargin, height - topMargin - bottomMargin);
        }

        protected internal virtual void UpdateTemplateDefinition()
        {
        }

        /// <summary>
        /// After this the element no longer points into the form, its parent or the XML.
        /// </summary>
        protected internal virtual void Clear()
        {
            xmlNode = null;
            form = null;
            parent = null;
        }

        #endregion
    }
}
