/*
 * Reads and writes zip archives with SharpZipLib. The ExtractZip methods open an archive, give
 * each file entry a path under the output folder, have EnsureInsideFolder reject any path that
 * resolves outside it, and then copy the entry out. The CreateZip methods open an output stream
 * and hand it to AddFolder, which walks the folder tree depth-first and writes one entry per file.
 * Every public method first sets the static ZipConstants.DefaultCodePage, which is a process-wide
 * setting that affects any zip work done afterward. The variants differ only in copy buffer size,
 * the offset arithmetic and stream ownership on close.
 */
using System;
using System.Linq;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

internal partial class ZipHelper
{
	/// <summary>
	/// Throws IOException when fullPath does not resolve inside outputFolder. A null or empty
	/// outputFolder counts as the current directory. Example: outputFolder "/out" and entry "../x"
	/// give "/out/../x", which resolves to "/x" and fails the prefix test.
	/// </summary>
	private static void EnsureInsideFolder(string outputFolder, string fullPath)
	{
		string baseFull = Path.GetFullPath(string.IsNullOrEmpty(outputFolder) ? "." : outputFolder);
		// The trailing separator keeps a sibling such as "/outside/a" from passing the prefix test
		// for "/out".
		if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
		{
			baseFull += Path.DirectorySeparatorChar;
		}
		string targetFull = Path.GetFullPath(fullPath);
		// Ordinal comparison is case-sensitive, so a path that differs from the base only in
		// letter case is rejected.
		if (!targetFull.StartsWith(baseFull, StringComparison.Ordinal))
		{
			throw new IOException("Zip entry resolves outside the output folder: " + fullPath);
		}
	}
	/// <summary>
	/// Existing files are overwritten by File.Create. If an entry fails the folder check, the files
	/// already written stay on disk and the archive is still closed.
	/// </summary>
	public static void ExtractZipA(string zipPath, string password, string outputFolder)
	{
		ZipConstants.DefaultCodePage = 0;
		ZipFile zipFile = null;
		try
		{
			zipFile = new ZipFile(File.OpenRead(zipPath));

			// With a null or empty password the archive's password is left unset.
			if (!string.IsNullOrEmpty(password))
			{
				zipFile.Password = password;
			}

			foreach (ZipEntry entry in zipFile)
			{
				// Directory entries are skipped, so folders are created only as parents of files
				// and empty folders are not recreated.
				if (entry.IsFile)
				{
					string entryName = entry.Name;
					byte[] buffer = new byte[164];
					Stream zipStream = zipFile.GetInputStream(entry);

					string fullPath = Path.Combine(outputFolder, entryName);
					// The check runs before any directory or file is created, so a rejected entry
					// leaves nothing of its own on disk.
					EnsureInsideFolder(outputFolder, fullPath);
					string directoryName = Path.GetDirectoryName(fullPath);
					if (!string.IsNullOrEmpty(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}

					using (FileStream fileStream = File.Create(fullPath))
					{
						// Copies the decompressed entry in chunks no larger than the buffer.
						StreamUtils.Copy(zipStream, fileStream, buffer);
					}
				}
			}
		}
		finally
		{
			if (zipFile != null)
			{
				// With ownership on, Close also closes the FileStream from File.OpenRead, so the file
				// handle is released at once rather than when the stream is
				// finalized.
				zipFile.IsStreamOwner = true;
				zipFile.Close();
			}
		}
	}
	/// <summary>
	/// Same steps as ExtractZipA, with a different copy buffer size.
	/// </summary>
	public static void ExtractZipB(string zipPath, string password, string outputFolder)
	{
		ZipConstants.DefaultCodePage = 0;
		ZipFile zipFile = null;
		try
		{
			zipFile = new ZipFile(File.OpenRead(zipPath));

			if (!string.IsNullOrEmpty(password))
			{
				zipFile.Password = password;
			}

			foreach (ZipEntry entry in zipFile)
			{
				if (entry.IsFile)
				{
					string entryName = entry.Name;
					byte[] buffer = new byte[189];
					Stream zipStream = zipFile.GetInputStream(entry);

					string fullPath = Path.Combine(outputFolder, entryName);
					EnsureInsideFolder(outputFolder, fullPath);
					string directoryName = Path.GetDirectoryName(fullPath);
					if (!string.IsNullOrEmpty(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}

					using (FileStream fileStream = File.Create(fullPath))
					{
						StreamUtils.Copy(zipStream, fileStream, buffer);
					}
				}
			}
		}
		finally
		{
			if (zipFile != null)
			{
				zipFile.IsStreamOwner = true;
				zipFile.Close();
			}
		}
	}
	/// <summary>
	/// Adds every file under folder to zipStream, recursing into subfolders. Entry names are the
	/// file paths with the first folderOffset characters removed, so the root's offset must be
	/// passed down unchanged.
	/// </summary>
	static void AddFolder(string folder, ZipOutputStream zipStream, int folderOffset, Func<string, bool> filter)
	{
		string[] files = Directory.GetFiles(folder);
		if(filter != null)
		{
			// The filter receives each file's full path. It does not decide which subfolders are
			// descended into.
			files = files.Where(filter).ToArray();
		}

		foreach (string filename in files)
		{
			FileInfo fileInfo = new FileInfo(filename);
			ZipEntry newEntry = new ZipEntry(ZipEntry.CleanName(filename.Substring(folderOffset)));
			newEntry.DateTime = fileInfo.LastWriteTime;
			// The size is set before PutNextEntry so the entry header can carry it.
			newEntry.Size = fileInfo.Length;
			zipStream.PutNextEntry(newEntry);

			byte[] buffer = new byte[153];
			using (FileStream streamReader = File.OpenRead(filename))
			{
				StreamUtils.Copy(streamReader, zipStream, buffer);
			}

			zipStream.CloseEntry();
		}

		// Files of a folder are written before its subfolders, so entries appear in depth-first
		// order.
		foreach(string subFolder in Directory.GetDirectories(folder))
		{
			AddFolder(subFolder, zipStream, folderOffset, filter);
		}
	}
	/// <summary>
	/// Same body as AddFolder with a different buffer size. Its subfolders are handled by
	/// AddFolder.
	/// </summary>
	static void AddFolderA(string folder, ZipOutputStream zipStream, int folderOffset, Func<string, bool> filter)
	{
		string[] files = Directory.GetFiles(folder);
		if(filter != null)
		{
			files = files.Where(filter).ToArray();
		}

		foreach (string filename in files)
		{
			FileInfo fileInfo = new FileInfo(filename);
			ZipEntry newEntry = new ZipEntry(ZipEntry.CleanName(filename.Substring(folderOffset)));
			newEntry.DateTime = fileInfo.LastWriteTime;
			newEntry.Size = fileInfo.Length;
			zipStream.PutNextEntry(newEntry);

			byte[] buffer = new byte[75];
			using (FileStream streamReader = File.OpenRead(filename))
			{
				StreamUtils.Copy(streamReader, zipStream, buffer);
			}

			zipStream.CloseEntry();
		}

		foreach(string subFolder in Directory.GetDirectories(folder))
		{
			AddFolder(subFolder, zipStream, folderOffset, filter);
		}
	}
	/// <summary>
	/// Writes folder's tree to a new archive at outputPath, replacing any existing file.
	/// compressionLevel goes to SetLevel.
	/// </summary>
	public static void CreateZipA(string outputPath, string password, string folder, int compressionLevel, Func<string, bool> filter = null)
	{
		ZipConstants.DefaultCodePage = 0;

		using (FileStream fileStream = File.Create(outputPath))
		{
			using (ZipOutputStream zipStream = new ZipOutputStream(fileStream))
			{
				zipStream.SetLevel(compressionLevel);
				zipStream.Password = password;

				// Skips the root path plus one separator. Example: folder "C:\data" gives 7 + 1 =
				// 8, and "C:\data\a.txt" becomes "a.txt". With "C:\data\" the separator is already
				// counted, so the offset is 8 again.
				int folderOffset = folder.Length  + (folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? 0 : 1);
				AddFolder(folder, zipStream, folderOffset, filter);

				// Close writes the archive's closing records without closing fileStream, which the
				// outer using then disposes.
				zipStream.IsStreamOwner = false;
				zipStream.Close();

				return;
			}
		}
	}
	/// <summary>
	/// Same steps as ExtractZipA, with a 4096-byte copy buffer.
	/// </summary>
	public static void ExtractZipC(string zipPath, string password, string outputFolder)
	{
		ZipConstants.DefaultCodePage = 0;
		ZipFile zipFile = null;
		try
		{
			zipFile = new ZipFile(File.OpenRead(zipPath));

			if (!string.IsNullOrEmpty(password))
			{
				zipFile.Password = password;
			}

			foreach (ZipEntry entry in zipFile)
			{
				if (entry.IsFile)
				{
					string entryName = entry.Name;
					byte[] buffer = new byte[4096];
					Stream zipStream = zipFile.GetInputStream(entry);

					string fullPath = Path.Combine(outputFolder, entryName);
					EnsureInsideFolder(outputFolder, fullPath);
					string directoryName = Path.GetDirectoryName(fullPath);
					if (!string.IsNullOrEmpty(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}

					using (FileStream fileStream = File.Create(fullPath))
					{
						StreamUtils.Copy(zipStream, fileStream, buffer);
					}
				}
			}
		}
		finally
		{
			if (zipFile != null)
			{
				zipFile.IsStreamOwner = true;
				zipFile.Close();
			}
		}
	}
	/// <summary>
	/// Same steps as ExtractZipC.
	/// </summary>
	public static void ExtractZipD(string zipPath, string password, string outputFolder)
	{
		ZipConstants.DefaultCodePage = 0;
		ZipFile zipFile = null;
		try
		{
			zipFile = new ZipFile(File.OpenRead(zipPath));

			if (!string.IsNullOrEmpty(password))
			{
				zipFile.Password = password;
			}

			foreach (ZipEntry entry in zipFile)
			{
				if (entry.IsFile)
				{
					string entryName = entry.Name;
					byte[] buffer = new byte[4096];
					Stream zipStream = zipFile.GetInputStream(entry);

					string fullPath = Path.Combine(outputFolder, entryName);
					EnsureInsideFolder(outputFolder, fullPath);
					string directoryName = Path.GetDirectoryName(fullPath);
					if (!string.IsNullOrEmpty(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}

					using (FileStream fileStream = File.Create(fullPath))
					{
						StreamUtils.Copy(zipStream, fileStream, buffer);
					}
				}
			}
		}
		finally
		{
			if (zipFile != null)
			{
				zipFile.IsStreamOwner = true;
				zipFile.Close();
			}
		}
	}
	/// <summary>
	/// Same structure as CreateZipA, but the offset is just the folder's length.
	/// </summary>
	public static void CreateZipB(string outputPath, string password, string folder, int compressionLevel, Func<string, bool> filter = null)
	{
		ZipConstants.DefaultCodePage = 0;

		using (FileStream fileStream = File.Create(outputPath))
		{
			using (ZipOutputStream zipStream = new ZipOutputStream(fileStream))
			{
				zipStream.SetLevel(compressionLevel);
				zipStream.Password = password;

				// Both branches add 0. For "C:\data", "C:\data\a.txt" therefore yields "\a.txt",
				// and ZipEntry.CleanName then normalizes that name.
				int folderOffset = folder.Length + (folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? 0 : 0);
				AddFolder(folder, zipStream, folderOffset, filter);

				// With ownership on, Close also closes fileStream. The outer using then disposes a
				// stream that is already closed.
				zipStream.IsStreamOwner = true;
				zipStream.Close();

				return;
			}
		}
	}
	/// <summary>
	/// Same steps as CreateZipB.
	/// </summary>
	public static void CreateZipC(string outputPath, string password, string folder, int compressionLevel, Func<string, bool> filter = null)
	{
		ZipConstants.DefaultCodePage = 0;

		using (FileStream fileStream = File.Create(outputPath))
		{
			using (ZipOutputStream zipStream = new ZipOutputStream(fileStream))
			{
				zipStream.SetLevel(compressionLevel);
				zipStream.Password = password;

				int folderOffset = folder.Length + (folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? 0 : 0);
				AddFolder(folder, zipStream, folderOffset, filter);

				zipStream.IsStreamOwner = true;
				zipStream.Close();

				return;
			}
		}
	}
	/// <summary>
	/// Same steps as ExtractZipC.
	/// </summary>
	public static void ExtractZipE(string zipPath, string password, string outputFolder)
	{
		ZipConstants.DefaultCodePage = 0;
		ZipFile zipFile = null;
		try
		{
			zipFile = new ZipFile(File.OpenRead(zipPath));

			if (!string.IsNullOrEmpty(password))
			{
				zipFile.Password = password;
			}

			foreach (ZipEntry entry in zipFile)
			{
				if (entry.IsFile)
				{
					string entryName = entry.Name;
					byte[] buffer = new byte[4096];
					Stream zipStream = zipFile.GetInputStream(entry);

					string fullPath = Path.Combine(outputFolder, entryName);
					EnsureInsideFolder(outputFolder, fullPath);
					string directoryName = Path.GetDirectoryName(fullPath);
					if (!string.IsNullOrEmpty(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}

					using (FileStream fileStream = File.Create(fullPath))
					{
						StreamUtils.Copy(zipStream, fileStream, buffer);
					}
				}
			}
		}
		finally
		{
			if (zipFile != null)
			{
				zipFile.IsStreamOwner = true;
				zipFile.Close();
			}
		}
	}
	/// <summary>
	/// Same body as AddFolder with a different buffer size. Subfolders are delegated to AddFolder.
	/// </summary>
	static void AddFolderB(string folder, ZipOutputStream zipStream, int folderOffset, Func<string, bool> filter)
	{
		string[] files = Directory.GetFiles(folder);
		if(filter != null)
		{
			files = files.Where(filter).ToArray();
		}

		foreach (string filename in files)
		{
			FileInfo fileInfo = new FileInfo(filename);
			ZipEntry newEntry = new ZipEntry(ZipEntry.CleanName(filename.Substring(folderOffset)));
			newEntry.DateTime = fileInfo.LastWriteTime;
			newEntry.Size = fileInfo.Length;
			zipStream.PutNextEntry(newEntry);

			byte[] buffer = new byte[70];
			using (FileStream streamReader = File.OpenRead(filename))
			{
				StreamUtils.Copy(streamReader, zipStream, buffer);
			}

			zipStream.CloseEntry();
		}

		foreach(string subFolder in Directory.GetDirectories(folder))
		{
			AddFolder(subFolder, zipStream, folderOffset, filter);
		}
	}
	/// <summary>
	/// Same as AddFolderB with a different buffer size. Recursion also goes through AddFolder.
	/// </summary>
	static void AddFolderC(string folder, ZipOutputStream zipStream, int folderOffset, Func<string, bool> filter)
	{
		string[] files = Directory.GetFiles(folder);
		if(filter != null)
		{
			files = files.Where(filter).ToArray();
		}

		foreach (string filename in files)
		{
			FileInfo fileInfo = new FileInfo(filename);
			ZipEntry newEntry = new ZipEntry(ZipEntry.CleanName(filename.Substring(folderOffset)));
			newEntry.DateTime = fileInfo.LastWriteTime;
			newEntry.Size = fileInfo.Length;
			zipStream.PutNextEntry(newEntry);

			byte[] buffer = new byte[44];
			using (FileStream streamReader = File.OpenRead(filename))
			{
				StreamUtils.Copy(streamReader, zipStream, buffer);
			}

			zipStream.CloseEntry();
		}

		foreach(string subFolder in Directory.GetDirectories(folder))
		{
			AddFolder(subFolder, zipStream, folderOffset, filter);
		}
	}
}
