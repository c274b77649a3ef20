/*
 * Prints read progress to the console in ten-percent steps, tracking the current file so each step
 * prints once per file.
 */
using System;

namespace CalviTor.Patch.Launcher.Scripts.Core
{
    internal sealed class ProgressReporter : IProgressReporter
    {
        private string _currentFile;
        private int _lastProgress;

        public void ReportProgress(string readFile, long readBytes, long totalBytes)
        {
            // Rounds half up: 3 of 8 bytes gives 37.5 plus 0.5, so 38.
            var value = (int) ( (double) readBytes / totalBytes * 100D + 0.5 );

            if (_currentFile != readFile)
            {
                // Setting -1 lets 0% print for a new file.
                _lastProgress = -1;
                _currentFile = readFile;   
            }

            if (_lastProgress != value && value % 10 == 0)
            {
                _lastProgress = value;
                Console.WriteLine("{0}: {1}%", _currentFile, value);
            }
        }
    }
}
