// Stand-in for the dms.net contract's API error (stubs/cyravik.Contract): what the server throws when it refuses a request.
using System;

namespace cyravik.Contract.Exceptions
{
    public class ApiMethodException : Exception
    {
        public ApiMethodException(string message) : base(message)
        {
        }
    }
}
