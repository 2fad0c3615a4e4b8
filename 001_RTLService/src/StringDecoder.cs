// StringDecoder: the library's strings are hidden in its shipped build behind this table, and they
// are not part of this source. Nothing here decodes them: ab throws, so RTL cannot run from source.
using System;

namespace RTLService
{
    internal static class StringDecoder
    {
        /// <summary>
        /// Stands for the hidden string with this key in the shipped build.
        /// </summary>
        public static string ab(int key)
        {
            throw new NotSupportedException(
                "The RTLService strings are hidden in its shipped build and are not part of this source.");
        }
    }
}
