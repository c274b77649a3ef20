/*
 * Parses a binary delta stream in two stages: a header, then a run of records. The header holds an
 * opening signature, a format byte, a hashing-algorithm name, a length-prefixed hash and a closing
 * signature. The header methods share the reader, the headerRead flag and the parsed algorithm and
 * hash, so the Version properties and the LoadOperations loops reuse one parse. Each
 * LoadOperations loop reads one-byte opcodes until the stream position equals its length. One
 * opcode carries two Int64 values for versionDataAction; another carries an Int64 byte count
 * followed by that many bytes, passed to fileAction in small chunks.
 */
using System;
using System.IO;

public sealed partial class UpdatingContext : DeltaReaderBase {
    /// <summary>
    /// Adds no logic of its own; the base class is given the stream and progress reporter that
    /// binaryReader and readProgress are used with here.
    /// </summary>
    public UpdatingContext(Stream deltaStream, IProgressReporter progressReporter) : base(deltaStream, progressReporter) {
    }

    /// <summary>
    /// Parses the header at most once, from offset zero, and leaves the stream just past the
    /// closing signature so a record loop can start there.
    /// </summary>
    private void EnsureInitialized() {
        if (headerRead) {
            return;
        }

        // Seeking to the start is what lets the Version properties be read at any point before the
        // loops begin.
        binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
        
        // BinaryReader.ReadBytes returns fewer bytes at end of stream instead of throwing, so a
        // stream shorter than the signature fails this comparison rather than raising
        // EndOfStreamException.
        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
            throw new PatchFormatException("\nRemote URL => ");
        
        // The format byte must be exactly 1 here.
        if (binaryReader.ReadByte() != 1) {
            throw new PatchFormatException("\\f");
        }
        
        // ReadString reads a 7-bit-encoded length prefix and then the characters; the name picks
        // the hash implementation through SupportedAlgorithms.
        string v_string = binaryReader.ReadString();
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(v_string);
        
        // The hash is length-prefixed by an Int32, so hashes of any size can be stored.
        int v_bytes = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(v_bytes);
        
        byte[] controlByte = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);
        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, controlByte)) {
            throw new PatchFormatException("Updating process FAILED! The Launcher has not enough privileges to write into its folder!");
        }
        
        // The flag is set only after every check passes, so a failed parse is retried on the next
        // call.
        headerRead = true;
    }

    /// <summary>
    /// Uses the same layout and checks as EnsureInitialized, with the same format byte of 1.
    /// </summary>
    private void VerifyHeader() {
        if (headerRead) {
            return;
        }

        binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
        
        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
            throw new PatchFormatException("\nStage: ");
        
        if (binaryReader.ReadByte() != 1) {
            throw new PatchFormatException("Cannot connect to servers...\n\nThe most likely reason for this is an\nAnti-Virus Scanner or Firewall running on your computer\nthat is blocking access to GalsaRix Virtual's servers.\n\nPlease add GalsaRix Virtual as a trusted application, and try again.");
        }
        
        string v_string = binaryReader.ReadString();
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(v_string);
        
        int v_bytes = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(v_bytes);
        
        byte[] controlByte = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);
        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, controlByte)) {
            throw new PatchFormatException("Hash");
        }
        
        headerRead = true;
    }

    /// <summary>
    /// Expects a format byte of 0 instead of 1.
    /// </summary>
    private void VerifyHeaderFromCurrent() {
        if (headerRead) {
            return;
        }

        // Seeking by zero from Current leaves the position unchanged, so the header is parsed
        // wherever the stream currently sits rather than at offset zero.
        binaryReader.BaseStream.Seek(0, SeekOrigin.Current);
        
        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
            throw new PatchFormatException("Update process failed due to file path length exceeding the Windows limit.");
        
        if (binaryReader.ReadByte() != 0) {
            throw new PatchFormatException(" have been replaced.");
        }
        
        string v_string = binaryReader.ReadString();
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(v_string);
        
        int v_bytes = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(v_bytes);
        
        byte[] controlByte = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);
        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, controlByte)) {
            throw new PatchFormatException("StartUpdateProcess");
        }
        
        headerRead = true;
    }

    /// <summary>
    /// Parses the same header layout from offset zero, requiring a format byte of 1.
    /// </summary>
    private void ValidateLocalFiles() {
        if (headerRead) {
            return;
        }

        binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);

        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
            throw new PatchFormatException("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs");

        if (binaryReader.ReadByte() != 1)
        {
            throw new PatchFormatException("ValidateLocalFiles");
        }

        string v_string = binaryReader.ReadString();
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(v_string);

        int v_bytes = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(v_bytes);

        byte[] controlByte = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);
        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, controlByte))
        {
            throw new PatchFormatException("Version");
        }              

        // headerRead is left false, so a later EnsureInitialized call parses again from offset
        // zero and moves the stream back there.
        headerRead = false;
    }

    private void StartUpdateProcess() {
        if (headerRead) {
            return;
        }

        binaryReader.BaseStream.Seek(0, SeekOrigin.Current);
        
        if (!ByteArrayComparer.AreEqual(binaryReader.ReadBytes(DeltaSignatures.Opening.Length), DeltaSignatures.Opening))
            throw new PatchFormatException("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs");
        
        if (binaryReader.ReadByte() != 0) {
            throw new PatchFormatException("Launcher update started. The update contains {0} operations.");
        }
        
        string v_string = binaryReader.ReadString();
        headerAlgorithm = SupportedAlgorithms.Hashing.Create(v_string);
        
        int v_bytes = binaryReader.ReadInt32();
        expectedHash = binaryReader.ReadBytes(v_bytes);
        
        byte[] controlByte = binaryReader.ReadBytes(DeltaSignatures.HeaderEnd.Length);
        if (!ByteArrayComparer.AreEqual(DeltaSignatures.HeaderEnd, controlByte)) {
            throw new PatchFormatException(" - Type: ");
        }
        
        headerRead = true;
    }

    /// <summary>
    /// Gets the expected hash bytes, parsing the header first if needed.
    /// </summary>
    public byte[] VersionBuffer {
        get {
            EnsureInitialized();
            return expectedHash;
        }
    }

    /// <summary>
    /// Gets the hash algorithm named in the header.
    /// </summary>
    public IHashAlgorithm Version {
        get {
            EnsureInitialized();
            return headerAlgorithm;
        }
    }

    public void LoadOperationsA(Action<byte[]> fileAction, Action<long, long> versionDataAction) {
        // The length is taken once; the loop ends only when the position lands exactly on it.
        long length = binaryReader.BaseStream.Length;

        EnsureInitialized();
        // If the header was already parsed, EnsureInitialized does not seek, so the loop continues
        // from the current position.
        while (binaryReader.BaseStream.Position != length) {
            byte operation = binaryReader.ReadByte();
            // Progress is reported after each opcode byte, with the current offset and the total
            // length.
            readProgress.ReportProgress("StartGame", binaryReader.BaseStream.Position, length);

            // Opcode 16 is followed by two Int64 values. An opcode that matches neither branch has
            // no payload read, so the loop goes straight on to the next byte.
            if (operation == 16) {
                long totalOperationBytes = binaryReader.ReadInt64();
                long tag = binaryReader.ReadInt64();

                versionDataAction(totalOperationBytes, tag);
            } else if (operation == 158) {
                // Opcode 158 gives a payload length; for example, 100 bytes arrive as chunks of
                // 34, 34 and 32.
                long bytesWritten = binaryReader.ReadInt64();
                long operationBytes = 0;

                while (operationBytes < bytesWritten) {
                    byte[] buffer = binaryReader.ReadBytes((int) Math.Min(bytesWritten - operationBytes, 34L));
                    // Without this check, a truncated payload would make ReadBytes return empty
                    // arrays and the loop would never end.
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    operationBytes += buffer.Length;

                    fileAction(buffer);
                }
            }
        }
    }

    /// <summary>
    /// This has the same record loop as LoadOperationsA, run after the install header.
    /// </summary>
    public void LoadOperationsD(Action<byte[]> fileAction, Action<long, long> versionDataAction) {
        long length = binaryReader.BaseStream.Length;

        EnsureInitialized();
        while (binaryReader.BaseStream.Position != length) {
            byte operation = binaryReader.ReadByte();
            readProgress.ReportProgress($"Installed {{0}}", binaryReader.BaseStream.Position, length);

            // The loop is the same, but here opcode 223 carries the two Int64 values and opcode 49
            // the payload, in chunks of up to 41 bytes, so 100 bytes give 41, 41 and 18.
            if (operation == 223) {
                long totalOperationBytes = binaryReader.ReadInt64();
                long tag = binaryReader.ReadInt64();

                versionDataAction(totalOperationBytes, tag);
            } else if (operation == 49)
            {
                long bytesWritten = binaryReader.ReadInt64();
                long operationBytes = 0;

                while (operationBytes < bytesWritten) {
                    byte[] buffer = binaryReader.ReadBytes((int) Math.Min(bytesWritten - operationBytes, 41L));
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    operationBytes += buffer.Length;

                    fileAction(buffer);
                }
            }
        }
    }

    /// <summary>
    /// Opcode 229 carries the two values and opcode 110 the payload, in chunks of up to 17 bytes,
    /// so 40 bytes give 17, 17 and 6.
    /// </summary>
    public void LoadOperationsB(Action<byte[]> fileAction, Action<long, long> versionDataAction) {
        long length = binaryReader.BaseStream.Length;

        EnsureInitialized();
        while (binaryReader.BaseStream.Position != length) {
            byte operation = binaryReader.ReadByte();
            readProgress.ReportProgress($"UpdateRestartNeeded", binaryReader.BaseStream.Position, length);

            if (operation == 229) {
                long totalOperationBytes = binaryReader.ReadInt64();
                long tag = binaryReader.ReadInt64();

                versionDataAction(totalOperationBytes, tag);
            } else if (operation == 110) {
                long bytesWritten = binaryReader.ReadInt64();
                long operationBytes = 0;

                while (operationBytes < bytesWritten) {
                    byte[] buffer = binaryReader.ReadBytes((int) Math.Min(bytesWritten - operationBytes, 17L));
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    operationBytes += buffer.Length;

                    fileAction(buffer);
                }
            }
        }
    }

    public void LoadOperationsC(Action<byte[]> fileAction, Action<long, long> versionDataAction) {
        long length = binaryReader.BaseStream.Length;

        // Parses the header through ValidateLocalFiles rather than EnsureInitialized, starting at
        // offset zero.
        ValidateLocalFiles();
        while (binaryReader.BaseStream.Position != length) {
            byte operation = binaryReader.ReadByte();
            readProgress.ReportProgress($"LastWriting", binaryReader.BaseStream.Position, length);

            // Opcode 58 carries the two values and opcode 60 the payload.
            if (operation == 58) {
                long totalOperationBytes = binaryReader.ReadInt64();
                long tag = binaryReader.ReadInt64();

                versionDataAction(totalOperationBytes, tag);
            } else if (operation == 60) {
                long bytesWritten = binaryReader.ReadInt64();
                long operationBytes = 0;

                while (operationBytes < bytesWritten) {
                    // byte.MaxValue - 60 is 195, so payloads arrive in chunks of up to 195 bytes;
                    // 400 bytes give 195, 195 and 10.
                    byte[] buffer = binaryReader.ReadBytes((int) Math.Min(bytesWritten - operationBytes, byte.MaxValue - 60));
                    if (buffer.Length == 0) throw new EndOfStreamException();
                    operationBytes += buffer.Length;

                    fileAction(buffer);
                }
            }
        }
    }
}
