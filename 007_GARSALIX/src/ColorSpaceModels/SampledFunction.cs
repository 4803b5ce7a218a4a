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
        private double[] ddd;
        private double[] rangeDefault;
        private byte[] stream;
        private double[] v;
        #endregion

        #region Object Constructors
        public SampledFunction(int[] encode, int bps, int components,
            double[] ddd, double[] rangeDefault,
            byte[] stream)
        {
            this.Encode = encode;
            this.bps = bps;
            this.components = components;
            this.ddd = ddd;
            this.rangeDefault = rangeDefault;
            this.stream = stream;
        }
        #endregion
    }
    #endregion
}
