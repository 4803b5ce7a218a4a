/*
 * A sampled function that stores by reference the encode array, the bps value, the component
 * count, the decode and default range arrays, and the sample bytes.
 */
namespace ColorSpaceModels
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class SampledFunction : Annotations.FunctionBase
    {
        #region Object Fields
        private int[] Encode;
        private int bps;
        private int components;
        private double[] decode;
        private double[] rangeDefault;
        private byte[] stream;
        /// <summary>
        /// The constructor does not set v, so it starts null.
        /// </summary>
        private double[] v;
        #endregion

        #region Object Constructors
        public SampledFunction(int[] encode, int bps, int components,
            double[] decode, double[] rangeDefault,
            byte[] stream)
        {
            this.Encode = encode;
            this.bps = bps;
            this.components = components;
            this.decode = decode;
            this.rangeDefault = rangeDefault;
            this.stream = stream;
        }
        #endregion
    }
    #endregion
}
