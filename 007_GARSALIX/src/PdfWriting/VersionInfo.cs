/*
 * Holds the library's version string as a const, so referencing code compiles the value in.
 */
using System;

namespace PdfWriting
{
    internal class VersionInfo
    {
        internal const string Version = "5.0.1.12";
    }
}
