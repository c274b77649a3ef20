/*
 * Writes log lines to a file opened through the IFileSystem abstraction, appending to whatever is
 * already there. The constructor resolves the path, creates its directory and opens one writer
 * that every level method shares. Each of Debug, Info, Warning and Error formats its text through
 * FormatMessage and writes it straight away. The debug flag does two things: it turns Debug output
 * on, and it adds detail to every line.
 */
using System;
using System.IO;

namespace LauncherPatcher
{
    public class Logger : ILogger, IDisposable
    {
        #region Members
        private bool _isDebugEnabled;
        private StreamWriter _writer;
        private IFileSystem _fileSystem;
        #endregion

        #region Constructors
        public Logger(IFileSystem fileSystem, string logFilePath, bool isDebugEnabled)
        {
            _isDebugEnabled = isDebugEnabled;
            _fileSystem = fileSystem;

            // The log path is rebuilt from the directory the file system reports for the given
            // path, and that directory is created before the file is opened.
            FilePath logFile = new FilePath(_fileSystem.GetDirectory((FilePath)logFilePath).FullPath, logFilePath);
            _fileSystem.CreateDirectory((FilePath)logFile.DirectoryPath);

            _writer = new StreamWriter(
                _fileSystem.Open(logFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)
            );

            // With AutoFlush on, each line is written to the file as soon as it is logged, rather
            // than staying in the writer's buffer.
            _writer.AutoFlush = true;
        }
        #endregion

        #region Methods
        public void Debug(string message,
            [System.Runtime.CompilerServices.CallerFilePathAttribute] string filePath = "",
            [System.Runtime.CompilerServices.CallerLineNumberAttribute] long line = 0,
            [System.Runtime.CompilerServices.CallerMemberNameAttribute] string member = "")
        {
            // When debug is off, Debug messages are dropped completely instead of being written in
            // the shorter format.
            if (!_isDebugEnabled)
                return;

            _writer.WriteLine(FormatMessage(message, "DBG", filePath, line, member));
        }

        public void Info(string message,
            [System.Runtime.CompilerServices.CallerFilePathAttribute] string filePath = "",
            [System.Runtime.CompilerServices.CallerLineNumberAttribute] long line = 0,
            [System.Runtime.CompilerServices.CallerMemberNameAttribute] string member = "")
        {
            _writer.WriteLine(FormatMessage(message, "INF", filePath, line, member));
        }

        public void Warning(string message,
            [System.Runtime.CompilerServices.CallerFilePathAttribute] string filePath = "",
            [System.Runtime.CompilerServices.CallerLineNumberAttribute] long line = 0,
            [System.Runtime.CompilerServices.CallerMemberNameAttribute] string member = "")
        {
            _writer.WriteLine(FormatMessage(message, "WRN", filePath, line, member));
        }

        public void Error(Exception exception,
            string message,
            [System.Runtime.CompilerServices.CallerFilePathAttribute] string filePath = "",
            [System.Runtime.CompilerServices.CallerLineNumberAttribute] long line = 0,
            [System.Runtime.CompilerServices.CallerMemberNameAttribute] string member = "")
        {
            _writer.WriteLine(FormatMessage(message, "ERR", filePath, line, member));

            // A null exception gives only the formatted line; otherwise the message and stack
            // trace go on the two lines after it.
            if (exception != null)
            {
                _writer.WriteLine(exception.Message);
                _writer.WriteLine(exception.StackTrace);
            }
        }

        private string FormatMessage(string message, string level, string filePath,
            long line, string member)
        {
            // In debug mode a line looks like "[time] [WRN] [Foo.cs::Run@42] text". Otherwise it
            // is "[time] text", so the levels can't be told apart.
            if (_isDebugEnabled)
            {
                string fileName = Path.GetFileName(filePath);
                message = string.Format("[{0}] [{1}] [{2}::{3}@{4}] {5}", DateTime.UtcNow, level, fileName, member, line, message);
            }
            else
            {
                message = string.Format("[{0}] {1}", DateTime.UtcNow, message);
            }
            return message;
        }

        public void Dispose()
        {
            _writer?.Flush();
            _writer?.Dispose();
        }
        #endregion
    }
}
