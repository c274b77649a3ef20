/*
 * Measures download throughput. Download code reports sizes through the AddDownloadSize methods,
 * which add atomically into one shared counter. A periodic caller runs one of the
 * SampleDownloadSpeed methods to turn the total counted since the last sample into a per-second
 * rate, pushes that rate into a short queue of recent rates, averages the queue into the current
 * speed and raises the recorded maximum when the average exceeds it. The Reset methods set the
 * current speed and restart the interval clock without touching the history, the pending count or
 * the maximum. The string members pass the current or maximum speed to
 * FormatUtility.FormatSizeDecimal and append a fixed literal.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CalviTor.Patch.Launcher
{
    /// <summary>
    /// Calls the parameterless LauncherBase constructor. All speed state here is private, so a
    /// subclass reaches it only through the public getters, the properties and the virtual format
    /// members.
    /// </summary>
    public class Launcher : LauncherBase
    {
        /// <summary>
        /// Used only as the starting capacity of the history queue. Queue&lt;long&gt; grows past
        /// its initial capacity, so the length of the averaging window comes from the count check
        /// in each sampler, not from this value.
        /// </summary>
        private const int MAX_DOWNLOAD_TRIES = 5;

        /// <summary>
        /// Average of the queued per-interval rates, in bytes per second if the sizes passed to
        /// AddDownloadSize are bytes. Each sampler recomputes it with integer division, and the
        /// Reset methods overwrite it with 0 or 1.
        /// </summary>
        private long _currentDownloadSpeed;
        /// <summary>
        /// Highest value the current speed has reached right after a sample. It only rises: the
        /// samplers only raise it, and nothing in this class lowers it, including the Reset
        /// methods.
        /// </summary>
        private long _downloadSpeedMax;
        /// <summary>
        /// Total of the sizes reported since the last sample. It is written only through
        /// Interlocked.Add and Interlocked.Exchange, so sizes reported by other threads while a
        /// sampler reads and replaces it are not lost.
        /// </summary>
        private long _currentDownloadedFileSize;
        /// <summary>
        /// Start of the current measuring interval. It is set by this initializer at construction
        /// and again after every sample or reset, so the first sample divides by the time since the
        /// object was created or last reset.
        /// </summary>
        private DateTime _startTime = DateTime.UtcNow;
        /// <summary>
        /// Recent per-interval rates, oldest first. Every sampler dequeues at most one entry before
        /// it enqueues, so if a sampler with a larger window has grown the queue, a sampler with a
        /// smaller window trims it by only one entry per call.
        /// </summary>
        private Queue<long> _downloadSpeedHistory;

        /// <summary>
        /// Formats the maximum speed with 8 as the second argument and appends a fixed literal. It
        /// is virtual so a subclass can replace the text.
        /// </summary>
        public virtual string CompleteCheckingRemoteBuildStatus()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 8) + "===> [";
        }

        public virtual string CompleteDownloadingLauncherUpdateStatus()
        {
            // The current speed, not the maximum, is formatted here, with 4 as the second
            // argument.
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 4) + ".zip";
        }

        /// <summary>
        /// Closes the current interval, keeping a four-entry window when this is the only sampler
        /// in use. Example: 3,000,000 reported over 1.5 s gives a rate of 2,000,000. With 1,000,000
        /// and 1,500,000 already queued, the speed becomes 4,500,000 / 3 = 1,500,000, and the
        /// maximum rises to it if it was lower.
        /// </summary>
        public void SampleDownloadSpeed()
        {
            // Reads the total and stores 0 in one atomic step. Sizes added by other threads after
            // this point count toward the next interval rather than being dropped or counted
            // twice.
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            // Removing the oldest entry before adding the new one keeps the queue at four entries
            // once it is full. With fewer than four entries nothing is removed, so early averages
            // cover fewer intervals.
            if (_downloadSpeedHistory.Count >= 4) {
                _downloadSpeedHistory.Dequeue();
            }

            // The division happens in double and the cast then truncates toward zero: 2,500 over 2
            // s gives 1,250, and 1 over 2 s gives 0.
            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            // The sum starts at 0 here, so the average is exactly the mean of the queued rates
            // before truncation.
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            // Integer division truncates, so rates of 10, 11 and 11 average to 32 / 3 = 10. The
            // queue cannot be empty at this point because an entry was just enqueued, so the
            // divisor is at least one.
            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            // Compares the smoothed average, not the raw sample. A single fast interval raises the
            // maximum only as far as it lifts the average.
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            // The new interval starts here. Sizes added between the exchange above and this line
            // fall into the next interval, whose time is measured from this moment.
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Adds a reported size to the shared counter atomically, so several download threads may
        /// call it at once. A negative size lowers the pending total.
        /// </summary>
        public void AddDownloadSize(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        /// <summary>
        /// Returns the raw maximum without formatting; DownloadSpeedMax and the other
        /// GetDownloadSpeedMax methods return the same field.
        /// </summary>
        public long GetDownloadSpeedMax()
        {
            return _downloadSpeedMax;
        }

        /// <summary>
        /// Formats the current speed with 0 as the second argument and appends two newlines.
        /// </summary>
        public virtual string FormatSpeedStatus()
        {
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 0) + "\n\n";
        }

        /// <summary>
        /// Sets the current speed to 0 and restarts the clock. The history queue, the pending
        /// counter and the maximum are left alone, so the next sample still averages in older rates
        /// and counts sizes reported before this call.
        /// </summary>
        public void ResetDownloadSpeed()
        {
            _currentDownloadSpeed = 0;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Formats the maximum, not the current speed, with 3 as the second argument.
        /// </summary>
        public virtual string FormatSpeedStatus2()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 3) + "StartGame";
        }

        /// <summary>
        /// Returns the last averaged value as stored; it changes only when a sampler or reset runs,
        /// not as sizes arrive.
        /// </summary>
        public long GetCurrentDownloadSpeed()
        {
            return _currentDownloadSpeed;
        }

        /// <summary>
        /// Runs the same four-entry sampling steps, but the counter is set to 1 rather than 0 after
        /// reading. The next interval therefore starts with one unit already counted: 999 more
        /// reported over 1 s gives a rate of 1,000.
        /// </summary>
        public void SampleDownloadSpeed2()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 4) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Exposes the same maximum as GetDownloadSpeedMax, as a read-only property.
        /// </summary>
        public long DownloadSpeedMax => _downloadSpeedMax;

        public virtual string FormatSpeedStatus3()
        {
            // Formats the current speed with 8 as the second argument before the fixed literal.
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 8) + "ValidateDownloadedResult";
        }

        public virtual string FormatSpeedStatus4()
        {
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 7) + "CreateBackupForOldLauncherFiles";
        }

        public long GetDownloadSpeedMax2()
        {
            return _downloadSpeedMax;
        }

        /// <summary>
        /// Window of one: any existing entry is removed before the new rate is added, so when used
        /// alone the queue holds only the latest rate. The sum starts at 1, so a single rate of 500
        /// gives a speed of 501. The counter is left at 1 after reading.
        /// </summary>
        public void SampleDownloadSpeed3()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 1) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            // Starting the sum at 1 adds one to the total before the division by the entry count.
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public long GetDownloadSpeedMax3()
        {
            return _downloadSpeedMax;
        }

        /// <summary>
        /// Four-entry window with the sum starting at 0. After reading, the counter is set to 1, so
        /// one unit carries into the next interval.
        /// </summary>
        public void SampleDownloadSpeed4()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 4) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Five-entry window; the counter is cleared to 0 and the sum starts at 1. Example: rates
        /// 100, 200 and 300 give 601 / 3 = 200, because the extra one is lost to truncation.
        /// </summary>
        public void SampleDownloadSpeed5()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 5) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public virtual string FormatSpeedStatus5()
        {
            // Formats the current speed with 2 as the second argument.
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 2) + "UnknownStage";
        }

        /// <summary>
        /// Sets the current speed to 1 rather than 0 and restarts the clock. A speed read right
        /// after this call is 1, and the maximum is raised only by a later sample.
        /// </summary>
        public void ResetDownloadSpeed2()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Sets the current speed to 0 and restarts the clock; the queue, counter and maximum keep
        /// their values.
        /// </summary>
        public void ResetDownloadSpeed3()
        {
            _currentDownloadSpeed = 0;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Five-entry window; the counter is set to 1 after reading and the sum starts at 1. For
        /// example, rates 4, 4, 4, 4 and 4 give 21 / 5 = 4.
        /// </summary>
        public void SampleDownloadSpeed6()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 5) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Adds to the same shared counter as AddDownloadSize, atomically.
        /// </summary>
        public void AddDownloadSize2(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public long GetDownloadSpeedMax4()
        {
            return _downloadSpeedMax;
        }

        public void ResetDownloadSpeed4()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Formats the current speed with 2 as the second argument and appends "/s". The text
        /// changes only after a sampler or reset runs.
        /// </summary>
        public virtual string CurrentDownloadSpeed => FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 2) + "/s";

        public void AddDownloadSize3(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public virtual string FormatSpeedStatus6()
        {
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 2) + "Launcher";
        }

        /// <summary>
        /// Creates the history queue, which every sampler uses without a null check, so it has to
        /// exist before any sample. _startTime has already been set by its field initializer, which
        /// runs before this constructor.
        /// </summary>
        public Launcher() : base()
        {
            _downloadSpeedHistory = new Queue<long>(MAX_DOWNLOAD_TRIES);
        }

        public virtual string FormatSpeedStatus7()
        {
            // The appended literal keeps its braces as written, because no string.Format call is
            // made here.
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 5) + "File {0}/{1}";
        }

        /// <summary>
        /// Two-entry window; the counter is set to 1 after reading and the sum starts at 0. Rates
        /// 400 and 600 average to 500.
        /// </summary>
        public void SampleDownloadSpeed7()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 2) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Sets the current speed to 1 and restarts the interval clock, leaving the history and
        /// maximum unchanged.
        /// </summary>
        public void ResetDownloadSpeed5()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Seven-entry window; the counter is set to 1 after reading and the sum starts at 0. Once
        /// the queue is full, each call drops the oldest rate and adds the newest.
        /// </summary>
        public void SampleDownloadSpeed8()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 7) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Formats the maximum with 3 as the second argument and appends a fixed literal.
        /// </summary>
        public virtual string FormatSpeedStatus8()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 3) + "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs";
        }

        /// <summary>
        /// Eight-entry window; the counter is set to 1 after reading and the sum starts at 0. A
        /// longer window means one fast interval moves the average by only an eighth of its
        /// difference from the others.
        /// </summary>
        public void SampleDownloadSpeed9()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 8) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public void AddDownloadSize4(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public long GetDownloadSpeedMax5()
        {
            return _downloadSpeedMax;
        }

        /// <summary>
        /// Three-entry window; the counter is cleared to 0 and the sum starts at 0. Rates 90, 100
        /// and 110 give a speed of 100.
        /// </summary>
        public void SampleDownloadSpeed10()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 3) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public void AddDownloadSize5(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        /// <summary>
        /// Returns the stored current speed without formatting.
        /// </summary>
        public long GetCurrentDownloadSpeed2()
        {
            return _currentDownloadSpeed;
        }

        public long GetCurrentDownloadSpeed3()
        {
            return _currentDownloadSpeed;
        }

        public virtual string FormatSpeedStatus9()
        {
            // The appended literal keeps its placeholders as written, because no formatting call
            // fills them here.
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 6) + "Tried to download [{0}] for [{1}] times, but failed.";
        }

        public long GetCurrentDownloadSpeed4()
        {
            return _currentDownloadSpeed;
        }

        public virtual string FormatSpeedStatus10()
        {
            // Formats the maximum with 7 as the second argument and appends a fixed literal.
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 7) + "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\LauncherBase.cs";
        }

        public long GetCurrentDownloadSpeed5()
        {
            return _currentDownloadSpeed;
        }

        public long GetDownloadSpeedMax6()
        {
            return _downloadSpeedMax;
        }

        public virtual string FormatSpeedStatus11()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 6) + "StartCheckingForLauncherUpdates";
        }

        /// <summary>
        /// Three-entry window; the counter is set to 1 after reading and the sum starts at 0.
        /// </summary>
        public void SampleDownloadSpeed11()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 3) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public virtual string FormatSpeedStatus12()
        {
            // Formats the current speed with 4 as the second argument before the fixed message
            // literal.
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 4) + "Unable to read launcher log snapshot: ";
        }

        public virtual string FormatSpeedStatus13()
        {
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 8) + "LauncherNonFatal";
        }

        public virtual string FormatSpeedStatus14()
        {
            // Formats the maximum with 6 as the second argument and appends a fixed message
            // literal.
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 6) + "] cannot be moved back. There is a high chance that the Launcher is now corrupted and you need to re-download it from scratch.";
        }

        /// <summary>
        /// Sets the current speed to 0 and restarts the clock; the history, pending counter and
        /// maximum stay as they were.
        /// </summary>
        public void ResetDownloadSpeed6()
        {
            _currentDownloadSpeed = 0;
            _startTime = DateTime.UtcNow;
        }

        public virtual string FormatSpeedStatus15()
        {
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 0) + "Operation";
        }

        public void AddDownloadSize6(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public long GetCurrentDownloadSpeed6()
        {
            return _currentDownloadSpeed;
        }

        public virtual string FormatSpeedStatus16()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 6) + "RelativePath";
        }

        public long GetDownloadSpeedMax7()
        {
            return _downloadSpeedMax;
        }

        /// <summary>
        /// Six-entry window; the counter is set to 1 after reading and the sum starts at 0.
        /// </summary>
        public void SampleDownloadSpeed12()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 6) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public long GetCurrentDownloadSpeed7()
        {
            return _currentDownloadSpeed;
        }

        public virtual string FormatSpeedStatus17()
        {
            // The appended literal contains a carriage return, a line feed and spaces, all written
            // verbatim after the formatted current speed.
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 5) + "'\r\n            LOG_PATH='";
        }

        public long GetCurrentDownloadSpeed8()
        {
            return _currentDownloadSpeed;
        }

        public virtual string FormatSpeedStatus18()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 3) + "Launcher updating";
        }

        public virtual string FormatSpeedStatus19()
        {
            // Formats the maximum with 8 as the second argument and appends a double quote and a
            // newline.
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 8) + "\"\n";
        }

        /// <summary>
        /// Sets the current speed to 0 and restarts the interval clock.
        /// </summary>
        public void ResetDownloadSpeed7()
        {
            _currentDownloadSpeed = 0;
            _startTime = DateTime.UtcNow;
        }

        public void AddDownloadSize7(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public long GetDownloadSpeedMax8()
        {
            return _downloadSpeedMax;
        }

        public void ResetDownloadSpeed8()
        {
            _currentDownloadSpeed = 0;
            _startTime = DateTime.UtcNow;
        }

        public long GetCurrentDownloadSpeed9()
        {
            return _currentDownloadSpeed;
        }

        public void AddDownloadSize8(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public virtual string FormatSpeedStatus20()
        {
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 5) + "*";
        }

        /// <summary>
        /// Two-entry window; the counter is set to 1 after reading and the sum starts at 0. Used
        /// alone, the speed is the mean of the last two intervals.
        /// </summary>
        public void SampleDownloadSpeed13()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 2) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public void ResetDownloadSpeed9()
        {
            _currentDownloadSpeed = 0;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Four-entry window; the counter is set to 1 after reading and the sum starts at 1. With
        /// four rates of 0 the speed stays 0, because 1 / 4 truncates to 0.
        /// </summary>
        public void SampleDownloadSpeed14()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 4) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public void ResetDownloadSpeed10()
        {
            _currentDownloadSpeed = 0;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Same window, counter value and starting sum as SampleDownloadSpeed14. For example, rates
        /// 10, 20, 30 and 40 give 101 / 4 = 25.
        /// </summary>
        public void SampleDownloadSpeed15()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 4) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public void AddDownloadSize9(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public long GetDownloadSpeedMax9()
        {
            return _downloadSpeedMax;
        }

        /// <summary>
        /// Sets the current speed to 1 and restarts the clock without clearing the history or the
        /// pending counter.
        /// </summary>
        public void ResetDownloadSpeed11()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        public long GetCurrentDownloadSpeed10()
        {
            return _currentDownloadSpeed;
        }

        public virtual string FormatSpeedStatus21()
        {
            // Formats the maximum with 7 as the second argument and appends a fixed literal.
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 7) + "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs";
        }

        public void AddDownloadSize10(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public virtual string FormatSpeedStatus22()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 3) + "Applying update ";
        }

        /// <summary>
        /// Four-entry window; the counter is cleared to 0 and the sum starts at 1.
        /// </summary>
        public void SampleDownloadSpeed16()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 4) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Concatenating with an empty string leaves the formatted maximum's text as it is;
        /// string.Concat would turn a null first argument into an empty result.
        /// </summary>
        public virtual string GetDownloadInfoFormatted()
        {
            return string.Concat(FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 0), "");
        }

        public void AddDownloadSize11(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public virtual string FormatSpeedStatus23()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 1) + "LastWriting";
        }

        /// <summary>
        /// Eight-entry window; the counter is set to 1 after reading and the sum starts at 0.
        /// </summary>
        public void SampleDownloadSpeed17()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 8) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public virtual string FormatSpeedStatus24()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 4) + "]";
        }

        public void AddDownloadSize12(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public long GetCurrentDownloadSpeed11()
        {
            return _currentDownloadSpeed;
        }

        public void AddDownloadSize13(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public long GetCurrentDownloadSpeed12()
        {
            return _currentDownloadSpeed;
        }

        public virtual string FormatSpeedStatus25()
        {
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 7) + "Fixed attributes for {0}";
        }

        public virtual string FormatSpeedStatus26()
        {
            // Formats the current speed with 3 as the second argument and appends a fixed literal.
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 3) + "patch_tmp_safemode_lock";
        }

        /// <summary>
        /// Six-entry window; the counter is cleared to 0 and the sum starts at 1. Six rates of 100
        /// give 601 / 6 = 100.
        /// </summary>
        public void SampleDownloadSpeed18()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 6) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Sets the current speed to 1 and restarts the interval clock.
        /// </summary>
        public void ResetDownloadSpeed12()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Five-entry window; the counter is set to 1 after reading and the sum starts at 0.
        /// </summary>
        public void SampleDownloadSpeed19()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 5) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public void AddDownloadSize14(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public void ResetDownloadSpeed13()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Window of one with the sum starting at 0. Used alone, the speed equals the latest
        /// interval's rate, so it jumps with every sample and the maximum records the single
        /// fastest interval.
        /// </summary>
        public void SampleDownloadSpeed20()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 1) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public void ResetDownloadSpeed14()
        {
            _currentDownloadSpeed = 0;
            _startTime = DateTime.UtcNow;
        }

        public void ResetDownloadSpeed15()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        public void AddDownloadSize15(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public long GetDownloadSpeedMax10()
        {
            return _downloadSpeedMax;
        }

        public void ResetDownloadSpeed16()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        public virtual string FormatSpeedStatus27()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 6) + "u";
        }

        /// <summary>
        /// Five-entry window; the counter is cleared to 0 and the sum starts at 0.
        /// </summary>
        public void SampleDownloadSpeed21()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 5) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public void AddDownloadSize16(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        /// <summary>
        /// Six-entry window; the counter is cleared to 0 and the sum starts at 1.
        /// </summary>
        public void SampleDownloadSpeed22()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 6) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public long GetDownloadSpeedMax11()
        {
            return _downloadSpeedMax;
        }

        public long GetCurrentDownloadSpeed13()
        {
            return _currentDownloadSpeed;
        }

        /// <summary>
        /// Six-entry window; the counter is set to 1 after reading and the sum starts at 1.
        /// </summary>
        public void SampleDownloadSpeed23()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 1);
            if (_downloadSpeedHistory.Count >= 6) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public void AddDownloadSize17(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public virtual string FormatSpeedStatus28()
        {
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 6) + "GetBuildsIndex";
        }

        /// <summary>
        /// Four-entry window; the counter is cleared to 0 and the sum starts at 1.
        /// </summary>
        public void SampleDownloadSpeed24()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 4) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public virtual string FormatSpeedStatus29()
        {
            return FormatUtility.FormatSizeDecimal(_currentDownloadSpeed, 8) + "X4";
        }

        public long GetDownloadSpeedMax12()
        {
            return _downloadSpeedMax;
        }

        public long GetCurrentDownloadSpeed14()
        {
            return _currentDownloadSpeed;
        }

        public long GetCurrentDownloadSpeed15()
        {
            return _currentDownloadSpeed;
        }

        /// <summary>
        /// Four-entry window; the counter is cleared to 0 and the sum starts at 1. Rates 3, 3, 3
        /// and 3 give 13 / 4 = 3.
        /// </summary>
        public void SampleDownloadSpeed25()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 4) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        public virtual string FormatSpeedStatus30()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 1) + "ValidateDownloadedResult";
        }

        /// <summary>
        /// Eight-entry window; the counter is cleared to 0 and the sum starts at 1.
        /// </summary>
        public void SampleDownloadSpeed26()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 8) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 1;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Sets the current speed to 0 and restarts the clock; the maximum keeps its highest value.
        /// </summary>
        public void ResetDownloadSpeed17()
        {
            _currentDownloadSpeed = 0;
            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Six-entry window; the counter is cleared to 0 and the sum starts at 0.
        /// </summary>
        public void SampleDownloadSpeed27()
        {
            var exchange = Interlocked.Exchange(ref _currentDownloadedFileSize, 0);
            if (_downloadSpeedHistory.Count >= 6) {
                _downloadSpeedHistory.Dequeue();
            }

            _downloadSpeedHistory.Enqueue((long)(exchange / (DateTime.UtcNow - _startTime).TotalSeconds));
            long sum = 0;
            foreach (var i in _downloadSpeedHistory) {
                sum += i;
            }

            _currentDownloadSpeed = sum / _downloadSpeedHistory.Count;
            
            if (_currentDownloadSpeed > _downloadSpeedMax) {
                _downloadSpeedMax = _currentDownloadSpeed;
            }

            _startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Sets the current speed to 1 and restarts the interval clock.
        /// </summary>
        public void ResetDownloadSpeed18()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        public void AddDownloadSize18(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public void AddDownloadSize19(long size)
        {
            System.Threading.Interlocked.Add(ref _currentDownloadedFileSize, size);
        }

        public virtual string FormatSpeedStatus31()
        {
            // Formats the maximum with 8 as the second argument and appends a fixed literal.
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 8) + "&attachment=";
        }

        public long GetDownloadSpeedMax13()
        {
            return _downloadSpeedMax;
        }

        public void ResetDownloadSpeed19()
        {
            _currentDownloadSpeed = 1;
            _startTime = DateTime.UtcNow;
        }

        public long GetDownloadSpeedMax14()
        {
            return _downloadSpeedMax;
        }

        public virtual string FormatSpeedStatus32()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 7) + "\nRemote URL => ";
        }

        /// <summary>
        /// Read-only property for the stored current speed, unformatted.
        /// </summary>
        public long DownloadSpeed => _currentDownloadSpeed;

        public long GetDownloadSpeedMax15()
        {
            return _downloadSpeedMax;
        }

        public virtual string FormatSpeedStatus33()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 3) + ".zip";
        }

        /// <summary>
        /// Formats the maximum with 2 as the second argument and appends "/s", matching how
        /// CurrentDownloadSpeed shows the current speed.
        /// </summary>
        public virtual string MaxDownloadSpeed => FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 2) + "/s";

        /// <summary>
        /// Formats the maximum with 2 as the second argument and appends a fixed literal.
        /// </summary>
        public virtual string FormatSpeedStatus34()
        {
            return FormatUtility.FormatSizeDecimal(_downloadSpeedMax, 2) + "D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.cs";
        }
    }
}
