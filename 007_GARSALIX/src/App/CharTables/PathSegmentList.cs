/*
 * Collects path tokens in an ArrayList and tracks the last point. Every list starts with a move to
 * the origin, and ToString renders it through toSVGString with both arguments 0.
 */
namespace App.CharTables
{
    #region Using Directives
    using System;
    using System.Collections;
    #endregion

    #region forms
    internal partial class PathSegmentList
    {
        #region Object Fields
        private ColorSpaces.Point lastPoint;
        private ArrayList tokens;
        #endregion

        #region Object Constructors
        public PathSegmentList()
        {
            this.tokens = new ArrayList();
            // moveTo runs before lastPoint is assigned, so lastPoint ends at (0,0) whatever moveTo
            // left in it.
            this.moveTo(0, 0);
            this.lastPoint = new ColorSpaces.Point(0, 0);
        }
        #endregion

        #region Object Methods
        public override string ToString()
        {
            return this.toSVGString(0, 0);
        }
        #endregion
    }
    #endregion
}
