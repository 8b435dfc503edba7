/*
 * Wraps a StreamWriter opened on a path with a given encoding. When overwrite is true the file is
 * created or truncated; when it is false, text is appended to it. Writes are buffered by
 * StreamWriter and reach the file when Dispose flushes it, so use the writer in a using block.
 */
using System;
using System.IO;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Writers
{
    /// <summary>
    /// Writes a text file, replacing it or appending to it.
    /// </summary>
    public class TxtFileWriter : IDisposable
    {
        private readonly StreamWriter _writer;

        public TxtFileWriter(string filePath, Encoding encoding, bool overwrite)
        {
            // StreamWriter takes an append flag, hence the negation: overwrite false means append
            // true.
            _writer = new StreamWriter(filePath, !overwrite, encoding);
        }

        public void Write(string text)
        {
            _writer.Write(text);
        }

        public void WriteLine(string text)
        {
            _writer.WriteLine(text);
        }

        public void WriteLine()
        {
            _writer.WriteLine();
        }

        public void Dispose()
        {
            _writer.Dispose();
        }
    }
}
