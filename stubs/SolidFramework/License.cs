// Stand-in for SolidFramework's licence registration: it knows no valid key, so every call is refused.
using System;

namespace SolidFramework
{
    public static class License
    {
        public static void Import(string name, string email, string organization, string code)
        {
            throw new UnauthorizedAccessException("SolidFramework licence refused: this stand-in accepts no key.");
        }
    }
}
