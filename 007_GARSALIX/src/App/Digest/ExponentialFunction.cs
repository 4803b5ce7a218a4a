/*
 * A function type that keeps the tint and range arrays and the component count it is given. It
 * stores the array references without copying or checking them.
 */
namespace App.Digest
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class ExponentialFunction : Annotations.FunctionBase
    {
        #region Object Fields
        private double[] ranges;
        private double[] tints;
        private int unitComponents;
        #endregion

        #region Object Constructors
        public ExponentialFunction(double[] tints, double[] ranges, int unitComponents)
        {
            this.tints = tints;
            this.ranges = ranges;
            this.unitComponents = unitComponents;
        }
        #endregion
    }
    #endregion
}
