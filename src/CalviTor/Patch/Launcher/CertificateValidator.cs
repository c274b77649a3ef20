using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace CalviTor.Patch.Launcher
{
    internal static class CertificateValidator
    {
        /// <summary>
        /// Accepts a server certificate only when it raised no SSL policy error.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
