using System;
using System.IO;

namespace TELLETIA.Lorbevio.DataImporters
{
    /// <summary>
    /// A file that an importer opened but could not read as the data it expects.
    /// </summary>
    public class UnreadableFileException : IOException
    {
        public UnreadableFileException(string message) : base(message)
        {
        }

        public UnreadableFileException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
