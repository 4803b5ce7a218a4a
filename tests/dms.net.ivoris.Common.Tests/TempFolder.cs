using System;
using System.IO;

namespace dms.net.ivoris.Common.Tests
{
    /// <summary>
    /// Base of the test classes: each test gets its own empty folder, deleted afterwards.
    /// </summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "ivoris.Common.Tests." + Guid.NewGuid().ToString("N"));

        protected TempFolder()
        {
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
