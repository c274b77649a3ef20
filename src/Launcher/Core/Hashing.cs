using System.IO;
using System.Text;

namespace Launcher.Core
{
    internal static class Hashing
    {
        /// <summary>
        /// The file's hash with the default algorithm (SHA1), as lower-case hex, the form
        /// BuildDefinitionEntry.Hash holds.
        /// </summary>
        public static string GetFileHash(string path, IFileSystem fileSystem)
        {
            byte[] hash;
            using (Stream stream = fileSystem.Open(FilePath.Create(path), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                hash = SupportedAlgorithms.Hashing.Default().HashStream1(stream);
            }
            var text = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                text.Append(b.ToString("x2"));
            }
            return text.ToString();
        }
    }
}
