/*
 * Turns one patch data file into an UpdateDefinition whose LocalFilesFromPreviousUpdateQueue holds
 * one ChunkSignature per fixed-size record. The constructor opens the file, and each public Read
 * method then walks the same layout from the reader's current position: header bytes, one format
 * byte, two length-prefixed strings, marker bytes, and then records of a 2-byte signed length, a
 * 4-byte unsigned value and RecordDataLength data bytes. The methods differ in the format byte
 * they require, whether StartOffset begins at 0 or 1, their exception texts and the progress texts
 * they send. Their loop bounds are written two ways but read the same records. Nothing seeks back,
 * so the expected order is one Read call per instance and then Dispose.
 */
using System.IO;

namespace CalviTor.Patch.Core.IO.Advanced.Chunked
{
    /// <summary>
    /// Reads a patch data file through one BinaryReader. Each public Read method checks a header
    /// signature, a format byte and a marker signature. It then builds an UpdateDefinition from the
    /// manifest and location JSON and fills one of its collections with ChunkSignature records.
    /// </summary>
    internal sealed class ChunkedDownloader : PatchFileReaderBase, System.IDisposable
    {
        /// <summary>
        /// Receives every progress report. The constructor stores it without a null check, so a
        /// null reporter fails with NullReferenceException at the first report of the first Read
        /// call, before any byte is read.
        /// </summary>
        private readonly IProgressReporter _context;
        /// <summary>
        /// The only cursor into the file. Its BaseStream.Position is both the parse point and the
        /// first number in every progress report, and its BaseStream.Length bounds the record area
        /// and is the second number.
        /// </summary>
        private readonly BinaryReader _reader;

        /// <summary>
        /// Opens the file at once, so a missing path or a file another process holds for writing
        /// fails here and not on a later Read call.
        /// </summary>
        public ChunkedDownloader(string patchPath, IProgressReporter context)
        {
            _context = context;
            // FileMode.Open throws FileNotFoundException if the file does not exist. With
            // FileAccess.Read the stream shares read access only, so other processes can read the
            // file but not write it while this instance is alive. BinaryReader reads numbers
            // little-endian and decodes ReadString as UTF-8.
            _reader = new BinaryReader(new FileStream(patchPath, FileMode.Open, FileAccess.Read));
        }

        /// <summary>
        /// Closes the reader and the file under it, so the patch file is no longer held open.
        /// </summary>
        public void Dispose()
        {
            _reader.Dispose();
        }

        /// <summary>
        /// Only sends a fixed text with the current position and length. It reads nothing and does
        /// not move the reader, so it can sit between any two reads without changing the parse.
        /// ReadSafeModeDefinition, ReadBuildDefinition and ReadInstallationFolderDefinition use it.
        /// </summary>
        private void SkipOldFilesCleanup()
        {
            _context.ReportProgress("Skipping old files cleanup because launcher restart is required.", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// A progress report and nothing more. It is sent right after the marker check in
        /// ReadAvailableUpdateDefinition and ReadRemoteUrlDefinition, when the position is the
        /// start of the record area.
        /// </summary>
        private void CleanAfterSafeModeUpdate()
        {
            _context.ReportProgress("CleanAfterSafeModeUpdate", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Accepts format byte 1 and a record area divisible by 6 + dataLength. Numbers records
        /// from 1 and adds them to the local files queue.
        /// </summary>
        public UpdateDefinition ReadSafeModeDefinition()
        {
            // The first report goes out before any byte is read, so on a new instance it carries
            // position 0 and the full file length.
            LogUpdateFailed();
            // ReadBytes does not throw when the file ends early. It returns fewer bytes than
            // asked, so a file shorter than the header produces a short array for the comparison.
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("===> [");
            }

            // ReadByte throws EndOfStreamException if the file ends right after the header, so
            // that case never reaches the PatchFormatException below.
            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("Microsoft Loopback Adapter");
            }

            // Each ReadString reads a 7-bit encoded length prefix and then that many UTF-8 bytes.
            // The two JSON texts therefore take variable space, and where the marker lies depends
            // on their lengths. An empty string costs a single zero byte.
            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            // The marker follows the second string directly. A match shows that both length
            // prefixes were consumed correctly before the record area is parsed.
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("Applying update ");
            }

            SkipOldFilesCleanup();
            // The manifest is built from the first string and supplies RecordDataLength. The
            // second string only feeds the definition's constructor. Neither call is given the
            // reader, so Position still marks the first record.
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            // The first record's StartOffset is 1 here, not 0.
            var offset = 1L;
            var length = _reader.BaseStream.Length;
            // The bytes after the marker must be a whole multiple of 6 + dataLength. With
            // dataLength 18, 48 remaining bytes pass (2 × 24) and 50 throw. Zero remaining bytes
            // always pass.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("DecompressSafeModeArchive");
            }

            // Length - 1 as the bound reads the same records as Length would. Once the remainder
            // check has passed and dataLength is zero or more, the last record starts at least 6
            // bytes before the end. Every block is read, and the loop ends with Position equal to
            // Length. Zero remaining bytes give no records and an empty queue.
            while (_reader.BaseStream.Position < length - 1L)
            {
                // A signed little-endian 16-bit value, from -32768 to 32767. It is stored as
                // Length and added to the long offset as read.
                var size = _reader.ReadInt16();
                // Four little-endian bytes, stored unchanged as RollingChecksum.
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                // Records are appended in file order, so the queue order matches their byte order
                // in the record area.
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                // StartOffset is the running sum of earlier sizes, starting from 1 here.
                // Sizes 120, 40 and 300 give start indexes 1, 121 and 161.
                offset += size;
                // One report per record, sent after the record is added. The last report of a
                // successful run therefore carries Position equal to Length.
                SkipOldFilesCleanup();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the local files queue until no byte remains.
        /// </summary>
        public UpdateDefinition ReadAvailableUpdateDefinition()
        {
            // The table-row text goes out before the header is read, at position 0 on a fresh
            // instance.
            LogTableRow();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("IsUpdateAvailable");
            }

            // At end of file ReadByte throws EndOfStreamException. A byte of 1 fails the check
            // even when the header and marker both match.
            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException("\n");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("] process COMPLETED! <===");
            }

            CleanAfterSafeModeUpdate();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            // StartOffset begins at 0. Sizes 100 and 50 give start offsets 0 and 100, and the
            // running offset ends at 150.
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With dataLength 6 the block is 12 bytes, so 36 remaining bytes pass and 40 throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("StartGame");
            }

            // The bound is Length itself. After the remainder check this reads the same records as
            // the Length - 1 bound: 36 remaining bytes with a 12-byte block give records at
            // relative positions 0, 12 and 24, and the loop stops at 36.
            while (_reader.BaseStream.Position < length)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                // For a positive dataLength each call returns a new array, so no two records share
                // a Hash buffer.
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // Only a progress report. The loop does not stop on it and runs to the end of the
                // record area.
                LogDownloadCanceled();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the files-to-copy collection.
        /// </summary>
        public UpdateDefinition ReadCompletedUpdateDefinition()
        {
            // The same table-row text is sent again after the marker, so a reporter receives it
            // twice before the first record.
            LogTableRow();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("UpdateCompleted");
            }

            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException("");
            }

            // If a length prefix claims more bytes than remain, ReadString throws
            // EndOfStreamException before the marker is reached.
            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\LauncherBase.cs");
            }

            LogTableRow();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            // A RecordDataLength of -6 makes the divisor zero, and the integer remainder below
            // then throws DivideByZeroException instead of PatchFormatException.
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With dataLength 10 the block is 16 bytes, so 64 remaining bytes pass and 70 throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("All retries have been tried for ");
            }

            // With 64 remaining bytes and 16-byte blocks, records start at relative positions 0,
            // 16, 32 and 48. The loop stops at 64, which equals Length.
            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // Sent once per record. It does not affect the loop.
                LogJsonParseError();
            }

            return definition;
        }

        private void LogChunkingUnsupported()
        {
            _context.ReportProgress("The server does not support chunked downloading. Consider using a different downloader.", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        private void LogVirtual()
        {
            _context.ReportProgress("virtual", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the files-to-verify collection.
        /// </summary>
        public UpdateDefinition ReadRemoteUpdaterDefinition()
        {
            // The completion text is sent before the header read, at position 0 on a new instance.
            // The text has no bearing on the parse.
            LogCompleted();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("To");
            }

            // ReadByte throws EndOfStreamException if no byte follows the header.
            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException(" - ");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("\nGetRemoteUpdaterIndexUrl() => ");
            }

            LogTableRow();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            // Offsets count from 0. Sizes 8, 8 and 16 give start offsets 0, 8 and 16, and the
            // running offset ends at 32.
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With dataLength 10 the block is 16 bytes, so 32 remaining bytes pass and 40 throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("Unable to parse launcher version for comparison (remote=[");
            }

            // The 32 remaining bytes from the example above give two 16-byte records, which reach
            // the queue in file order.
            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // The Operation text once per record. It is the only per-record report this method
                // sends.
                LogOperation();
            }

            return definition;
        }

        private void LogUpdaterSource()
        {
            _context.ReportProgress("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        private void LogSeparator()
        {
            _context.ReportProgress(" ", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        private void LogJsonParseError()
        {
            _context.ReportProgress("JSON Parse: Too many closing brackets", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Accepts format byte 1 and a record area divisible by 6 + dataLength. Numbers records
        /// from 1 and adds them to the files-to-verify collection.
        /// </summary>
        public UpdateDefinition ReadLauncherVersionDefinition()
        {
            // The location text is sent here and again after the marker, so the two reports differ
            // only in position.
            LogLocation();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("Unable to parse launcher version for comparison (remote=[");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("Operation");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("null");
            }

            LogLocation();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            // Offsets begin at 1. Sizes 10 and 20 give start offsets 1 and 11, and the offset ends
            // at 31.
            var offset = 1L;
            var length = _reader.BaseStream.Length;
            // No bytes after the marker pass this check, since 0 divides evenly by any nonzero
            // block, and give an empty collection.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("TryDownloadUpdaterSafeModeArchive");
            }

            // With 26-byte blocks and 78 remaining bytes, three records are read and Position
            // finishes exactly at Length.
            while (_reader.BaseStream.Position < length - 1L)
            {
                // ReadInt16 and ReadUInt32 together consume 6 bytes, which is the constant 6 in
                // the block size.
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // One bundle-update report per record, after the record is added.
                LogHandleBundleUpdate();
            }

            return definition;
        }

        /// <summary>
        /// Needs format byte 1, numbers records from 0 and loops to Length - 1. It sends the
        /// chunking text first, the table-row text after the marker and the closing-brackets text
        /// after each record, and it adds every record to LocalFilesFromPreviousUpdateQueue.
        /// </summary>
        public UpdateDefinition ReadLauncherStartDefinition()
        {
            LogChunkingUnsupported();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("null");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("LastWriting");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("==============================================================\n");
            }

            LogTableRow();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 14 the block is 20 bytes, so 60 remaining bytes pass and 61
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("Unable to start the Launcher at ");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // Sent after each record. It is unrelated to any JSON parse and does not end the
                // loop.
                LogJsonParseError();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 1 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the local files queue until no byte remains.
        /// </summary>
        public UpdateDefinition ReadCurrentVersionDefinition()
        {
            // The reading-signature text is sent here and again after the marker. The hash text
            // follows after each record.
            LogReadingSignature();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("LastWriting");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("SetCurrentVersion");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs");
            }

            LogReadingSignature();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 32 the block is 38 bytes, so 76 remaining bytes pass and 75
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\Utilities\\ValidatorHelper.cs");
            }

            // The loop ends when Position reaches Length. From 76 remaining bytes it reads two
            // records.
            while (_reader.BaseStream.Position < length)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                // Sizes 4096 and 512 give start offsets 0 and 4096, and the running offset ends at
                // 4608.
                offset += size;
                LogHash();
            }

            return definition;
        }

        private void LogLocation()
        {
            _context.ReportProgress(" in ", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        private void LogOperation()
        {
            _context.ReportProgress("Operation", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the files-to-move collection until no byte remains.
        /// </summary>
        public UpdateDefinition ReadFileAttributesDefinition()
        {
            // The first report uses the downloader-source text. ReadChunkSizeDefinition and
            // ReadRestoreDefinition start with the same text.
            LogDownloaderSource();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("");
            }

            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException("\nRemote URL => ");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("Update Failed");
            }

            // Sent after the marker, when Position is the first byte of the record area.
            LogInstalled();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With dataLength 10 the block is 16 bytes, so 48 remaining bytes pass and 50 throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("Fixed attributes for {0}");
            }

            while (_reader.BaseStream.Position < length)
            {
                // A stored value of 0xFFFF reads as -1, so the next record's start offset is one
                // lower than this one's.
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // The hash text once per record.
                LogHash();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 1 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the files-to-verify collection.
        /// </summary>
        public UpdateDefinition ReadChunkSizeDefinition()
        {
            // Like ReadFileAttributesDefinition, this starts with the downloader-source report at
            // the reader's current position.
            LogDownloaderSource();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("*");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("Chunk size cannot be exceed {0}");
            }

            LogInstalled();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            // Offsets begin at 0. Sizes 300 and 300 give 0 and 300.
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 0 each block is just 6 bytes and every Hash is an empty array.
            // 18 remaining bytes give three records.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("RelativePath");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // The installed text is reported both after the marker and after each record, so n
                // records produce n + 1 installed reports.
                LogInstalled();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the files-to-delete collection.
        /// </summary>
        public UpdateDefinition ReadStageDefinition()
        {
            // The update-failed text goes out before anything is read. No failure has been
            // detected at this point.
            LogUpdateFailed();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("'\r\n            LOG_PATH='");
            }

            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException("mainswitch");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("UnknownStage");
            }

            LogCompleted();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 20 the block is 26 bytes, so 52 remaining bytes pass and 53
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("\"");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // The table-row text once per record.
                LogTableRow();
            }

            return definition;
        }

        /// <summary>
        /// Needs format byte 1, numbers records from 0 and loops to Length. It reports the virtual
        /// text first, the location text after the marker and the timer text after each record, all
        /// while adding records to LocalFilesFromPreviousUpdateQueue.
        /// </summary>
        public UpdateDefinition ReadVersionFileDefinition()
        {
            LogVirtual();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("00:00");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\SmartDownloader.cs");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("+x \"");
            }

            LogLocation();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 4 the block is 10 bytes, so 30 remaining bytes pass and 35
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("GetVersionFilePath() => ");
            }

            while (_reader.BaseStream.Position < length)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                // Sizes 64, 64 and 32 give start offsets 0, 64 and 128.
                offset += size;
                LogTimerReset();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the files-to-patch collection.
        /// </summary>
        public UpdateDefinition ReadApplicationStartDefinition()
        {
            // The chunking text is sent first, at the reader's starting position. It is a report
            // only and does not decide whether the parse continues.
            LogChunkingUnsupported();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("File {0}/{1}");
            }

            // EndOfStreamException comes from ReadByte when the file ends right after the header.
            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException(" - ");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("");
            }

            LogCompleted();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 2 the block is 8 bytes, so 40 remaining bytes pass and 42
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("Unable to start the application {0}. Reason: {1}");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // The hash text once per record, after it is added.
                LogHash();
            }

            return definition;
        }

        private void LogHash()
        {
            _context.ReportProgress("Hash", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        private void LogInstalled()
        {
            _context.ReportProgress("Installed {0}", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        private void LogDownloaderSource()
        {
            _context.ReportProgress("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.IDownloader.cs", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        private void LogReadingSignature()
        {
            _context.ReportProgress("Reading signature", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Accepts format byte 1 and a record area divisible by 6 + dataLength. Numbers records
        /// from 1 and adds them to the previous-update local files queue until no byte remains.
        /// </summary>
        public UpdateDefinition ReadDownloadDefinition()
        {
            // The separator text is the first report here. ReadMoveDefinition sends it after each
            // record instead.
            LogSeparator();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("Download Failed");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("\nRemote URL => ");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException(".");
            }

            LogCompleted();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            // Offsets begin at 1. Two records of size 16 give start offsets 1 and 17.
            var offset = 1L;
            var length = _reader.BaseStream.Length;
            // With dataLength 10 the block is 16 bytes, so 32 remaining bytes pass and 33 throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("To");
            }

            // The bound is Length. With the 32 remaining bytes from the example below, the loop
            // reads records at relative positions 0 and 16.
            while (_reader.BaseStream.Position < length)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // Sent after each record.
                LogJsonParseError();
            }

            return definition;
        }

        /// <summary>
        /// Needs format byte 1, numbers records from 0 and loops to Length - 1. Every report it
        /// sends, before the header, after the marker and after each record, uses the
        /// reading-signature text.
        /// </summary>
        public UpdateDefinition ReadSignatureDefinition()
        {
            LogReadingSignature();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                // A header mismatch and a marker mismatch throw the same text, so the message
                // alone does not tell which check failed.
                throw new PatchFormatException("The signature file appears to be corrupt.");
            }

            if (_reader.ReadByte() != 1)
            {
                // Any value other than 1, 0 included, gets this message.
                throw new PatchFormatException("The signature file uses a newer file format than this program can handle.");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("The signature file appears to be corrupt.");
            }

            LogReadingSignature();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                // With RecordDataLength 16 the block is 22 bytes, so 44 remaining bytes pass and
                // 45 throw this message.
                throw new PatchFormatException("The signature file appears to be corrupt; at least one chunk has data missing.");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // After each record the same reading-signature text is sent, with Position
                // advanced by one block.
                LogReadingSignature();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 1 and adds them to the files-to-download collection until no byte remains.
        /// </summary>
        public UpdateDefinition ReadBundleArchiveDefinition()
        {
            // The update-failed text is sent before the header read. Nothing has failed at this
            // point.
            LogUpdateFailed();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("Download");
            }

            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException("LauncherErrorReporter send succeeded. HTTP ");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("macOS Updater: Failed to decompress .app bundle zip '");
            }

            LogOperation();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            // Offsets begin at 1. Sizes 2048, 2048 and 1000 give start offsets 1, 2049 and 4097.
            var offset = 1L;
            var length = _reader.BaseStream.Length;
            // With dataLength 10 the block is 16 bytes, so 16 remaining bytes pass and 20 throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("URL=file:///");
            }

            // With the 16-byte block from the example below and 16 remaining bytes, exactly one
            // record is read.
            while (_reader.BaseStream.Position < length)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // One bundle-update report per record.
                LogHandleBundleUpdate();
            }

            return definition;
        }

        /// <summary>
        /// The text holds composite-format placeholders, but it goes to ReportProgress as it
        /// stands. Position and length travel as separate arguments.
        /// </summary>
        private void LogTableRow()
        {
            _context.ReportProgress("{0,6}:{1,6} |{2,20}| {3}", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Used as the first report in ReadRemoteUpdaterDefinition and after the marker in several
        /// others. It is sent whether or not anything has finished.
        /// </summary>
        private void LogCompleted()
        {
            _context.ReportProgress("100%", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Used only in the record loop of ReadAvailableUpdateDefinition. It neither cancels nor
        /// stops anything.
        /// </summary>
        private void LogDownloadCanceled()
        {
            _context.ReportProgress("Download canceled", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Accepts format byte 1 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the files-to-skip collection.
        /// </summary>
        public UpdateDefinition ReadWebRequestDefinition()
        {
            // The timer text is the first report here and in ReadChunkedDownloadDefinition.
            LogTimerReset();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("\nRemote URL => ");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("The URL parameter for this WebRequest is empty!");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException(" in ");
            }

            LogInstalled();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 8 the block is 14 bytes, so 42 remaining bytes pass and 43
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // The virtual text once per record.
                LogVirtual();
            }

            return definition;
        }

        /// <summary>
        /// Sent at the start of ReadSafeModeDefinition, ReadStageDefinition,
        /// ReadBundleArchiveDefinition and ReadBuildDefinition, before any check has run.
        /// </summary>
        private void LogUpdateFailed()
        {
            _context.ReportProgress("Update Failed", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Needs format byte 1, numbers records from 0 and loops to Length - 1. It reports the
        /// bundle-update text first, the installed text after the marker and the separator after
        /// each record, and it adds records to LocalFilesFromPreviousUpdateQueue.
        /// </summary>
        public UpdateDefinition ReadMoveDefinition()
        {
            LogHandleBundleUpdate();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("file://");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("\"");
            }

            LogInstalled();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 2 the block is 8 bytes, so 24 remaining bytes pass and 20
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("] cannot be moved. Maybe it's locked by another process.");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                // Sizes 5, 7 and 9 give start offsets 0, 5 and 12.
                offset += size;
                LogSeparator();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the files-to-download collection.
        /// </summary>
        public UpdateDefinition ReadRemoteUrlDefinition()
        {
            LogChunkingUnsupported();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("\nRemote URL => ");
            }

            // Needs a 0 here. ReadByte throws EndOfStreamException if the header was the last data
            // in the file.
            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException("From");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("{0}-{1}");
            }

            CleanAfterSafeModeUpdate();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 12 the block is 18 bytes, so 36 remaining bytes pass and 40
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("file:///");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // The location text once per record.
                LogLocation();
            }

            return definition;
        }

        /// <summary>
        /// Used at the start of ReadMoveDefinition and in the record loops of
        /// ReadLauncherVersionDefinition and ReadBundleArchiveDefinition.
        /// </summary>
        private void LogHandleBundleUpdate()
        {
            _context.ReportProgress("HandleBundleUpdate", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Accepts format byte 1 and a record area divisible by 6 + dataLength. Numbers records
        /// from 1 and adds them to the files-to-verify collection until no byte remains.
        /// </summary>
        public UpdateDefinition ReadBuildDefinition()
        {
            LogUpdateFailed();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("Update Failed");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("");
            }

            SkipOldFilesCleanup();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            // Offsets begin at 1. Sizes 30 and 70 give start offsets 1 and 31.
            var offset = 1L;
            var length = _reader.BaseStream.Length;
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("Cannot retrieve the build definition for {0} on the remote server.");
            }

            // The bound is Length. A passed remainder check means the loop ends exactly there.
            while (_reader.BaseStream.Position < length)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                LogTableRow();
            }

            return definition;
        }

        /// <summary>
        /// Needs format byte 0, numbers records from 1 and loops to Length - 1. It sends the timer
        /// text first, the hash text after the marker and the downloader-source text after each
        /// record.
        /// </summary>
        public UpdateDefinition ReadChunkedDownloadDefinition()
        {
            LogTimerReset();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("The server does not support chunked downloading. Consider using a different downloader.");
            }

            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException("'\r\n            EXE_NAME='");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("");
            }

            LogHash();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 1L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 24 the block is 30 bytes, so 90 remaining bytes pass and 100
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("ArchiveName");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                // Sizes 1000 and 24 give start offsets 1 and 1001, and the offset ends at 1025.
                offset += size;
                LogDownloaderSource();
            }

            return definition;
        }

        /// <summary>
        /// Sent at the start of ReadWebRequestDefinition and ReadChunkedDownloadDefinition and
        /// after each record of ReadVersionFileDefinition.
        /// </summary>
        private void LogTimerReset()
        {
            _context.ReportProgress("00:00", _reader.BaseStream.Position, _reader.BaseStream.Length);
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 1 and adds them to the files-to-update collection.
        /// </summary>
        public UpdateDefinition ReadRestoreDefinition()
        {
            LogDownloaderSource();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("[{0}] {1}");
            }

            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException("])");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("\" with administrator privileges'          \r\n            exit_code=$?\r\n\r\n            if [ $exit_code -ne 0 ]; then\r\n                log \"ERROR: osascript failed with exit code $exit_code. Attempting to restore old application.\"\r\n                # Restore the old application if the update failed\r\n                rm -rf \"$OLD_APP_PATH\"\r\n                if ! mv \"$TRASHED_APP\" \"$OLD_APP_PATH\"; then\r\n                    log \"CRITICAL ERROR: Failed to restore old application. App is located at ${TRASHED_APP}\"\r\n                fi\r\n                exit 1\r\n            fi\r\n\r\n            log \"New application moved successfully. Relaunching...\"\r\n            EXECUTABLE_PATH=\"$OLD_APP_PATH/Contents/MacOS/$EXE_NAME\"\r\n            # Set the execute permission on the binary.\r\n            chmod +x \"$EXECUTABLE_PATH\"\r\n            log \"Execute privileges set on $EXECUTABLE_PATH\"\r\n            open \"$OLD_APP_PATH\"\r\n\r\n            # Clean up temporary directory on success\r\n            log \"Update successful. Cleaning up temporary directory.\"\r\n            rm -rf '");
            }

            // Sent after the marker. Position here is the start of the record area.
            LogInstalled();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 1L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 26 the block is 32 bytes, so 64 remaining bytes pass and 48
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("\"");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                // Offsets begin at 1. Sizes 12 and 12 give start offsets 1 and 13.
                offset += size;
                LogHash();
            }

            return definition;
        }

        /// <summary>
        /// Needs format byte 1, numbers records from 1 and loops to Length. It sends the chunking
        /// text first, the completion text after the marker and the cleanup text after each record.
        /// </summary>
        public UpdateDefinition ReadInstallationFolderDefinition()
        {
            LogChunkingUnsupported();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("Version");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("ArchiveName");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("A required installation folder could not be found. This can happen if the folder was moved, renamed, or deleted while updating.\n\nPlease restart the launcher and try again. If the problem persists, please reinstall the application.");
            }

            LogCompleted();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 1L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 42 the block is 48 bytes, so 96 remaining bytes pass and 100
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("\nRemote URL => ");
            }

            while (_reader.BaseStream.Position < length)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // After each record this only reports; no files are touched.
                SkipOldFilesCleanup();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 0 and a record area divisible by 6 + dataLength. Numbers records
        /// from 0 and adds them to the files-to-restore collection.
        /// </summary>
        public UpdateDefinition ReadTimeoutDefinition()
        {
            // The updater-source text is the first report. No other method sends it.
            LogUpdaterSource();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("[{0}] with expected size of [{1}]. Found [{2}]");
            }

            if (_reader.ReadByte() != 0)
            {
                throw new PatchFormatException("");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("Update");
            }

            LogCompleted();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            var offset = 0L;
            var length = _reader.BaseStream.Length;
            // With RecordDataLength 58 the block is 64 bytes, so 128 remaining bytes pass and 130
            // throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("timeout /t {0} /nobreak > nul\n");
            }

            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                // Sizes 256 and 128 give start offsets 0 and 256.
                offset += size;
                LogJsonParseError();
            }

            return definition;
        }

        /// <summary>
        /// Accepts format byte 1 and a record area divisible by 6 + dataLength. Numbers records
        /// from 1 and adds them to the local files queue.
        /// </summary>
        public UpdateDefinition ReadLocalFilesDefinition()
        {
            // The location text is the first report, before the header read.
            LogLocation();
            var header = _reader.ReadBytes(PatchSignatures.Header.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Header, header))
            {
                throw new PatchFormatException("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs");
            }

            if (_reader.ReadByte() != 1)
            {
                throw new PatchFormatException("Collected information on {0} local files.");
            }

            var manifestJson = _reader.ReadString();
            var locationJson = _reader.ReadString();
            var marker = _reader.ReadBytes(PatchSignatures.Marker.Length);
            if (!ByteArrayComparer.AreEqual(PatchSignatures.Marker, marker))
            {
                throw new PatchFormatException("LastWriting");
            }

            // Sent after the marker, at the start of the record area.
            LogHash();
            var manifest = SupportedAlgorithms.Hashing.Create(manifestJson);
            var definition = new UpdateDefinition(manifest, SupportedAlgorithms.Checksum.Create(locationJson));
            var dataLength = manifest.RecordDataLength;
            // Offsets begin at 1. Sizes 40 and 60 give start offsets 1 and 41.
            var offset = 1L;
            var length = _reader.BaseStream.Length;
            // With dataLength 20, 52 remaining bytes pass (2 × 26) and 66 throw.
            if ((length - _reader.BaseStream.Position) % (6 + dataLength) != 0L)
            {
                throw new PatchFormatException("RelativePath");
            }

            // With 26-byte blocks the 52 remaining bytes from the example below give two records,
            // and the loop leaves Position at Length.
            while (_reader.BaseStream.Position < length - 1L)
            {
                var size = _reader.ReadInt16();
                var crc32 = _reader.ReadUInt32();
                // A negative dataLength makes ReadBytes throw ArgumentOutOfRangeException. Zero
                // returns an empty array.
                var data = _reader.ReadBytes(dataLength);
                definition.LocalFilesFromPreviousUpdateQueue.Add(new ChunkSignature
                {
                    StartOffset = offset,
                    Length = size,
                    RollingChecksum = crc32,
                    Hash = data
                });
                offset += size;
                // The downloader-source text once per record.
                LogDownloaderSource();
            }

            return definition;
        }
    }
}
