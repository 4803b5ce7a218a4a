// Stand-in for SolidFramework's scanned page image: it carries only what is known of its page.
using System;
using SolidFramework.Imaging.Plumbing;

namespace SolidFramework.Imaging
{
    public class Image : IDisposable
    {
        internal Image(PageStatistics pageStatistics)
        {
            PageStatistics = pageStatistics;
        }

        public PageStatistics PageStatistics { get; private set; }

        public void Dispose()
        {
        }
    }
}

namespace SolidFramework.Imaging.Plumbing
{
    [Flags]
    public enum PageStatistics
    {
        None = 0,
        ContainsText = 1
    }
}
