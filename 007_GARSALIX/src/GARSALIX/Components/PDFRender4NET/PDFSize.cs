using ColorSpaces;

namespace GARSALIX.Components.PDFRender4NET
{
    /// <summary>
    /// 尺寸物件，主場用來記錄高寬的值
    /// </summary>
    public class PDFSize
    {
        /// <summary>
        /// Plain width and height with no check, so negative or zero values are stored as given.
        /// </summary>
        double width;
        double height;

        /// <summary>
        /// 尺寸物件，主場用來記錄高寬的值
        /// </summary>
        public PDFSize()
        {
        }

        /// <summary>
        /// 尺寸物件，主場用來記錄高寬的值
        /// </summary>
        /// <param name="width">寬</param>
        /// <param name="height">高</param>
        public PDFSize(double width, double height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// 獲取或設置寬的值
        /// </summary>
        public double Width
        {
            get { return width; }
            set { width = value; }
        }
        /// <summary>
        ///  獲取或設置高的值
        /// </summary>
        public double Height
        {
            get { return height; }
            set { height = value; }
        }
    }
}
