/*
 * Opens an HTTP download that continues from the end of a partly written target stream, retrying
 * the request when it fails with a network error. RequestResume builds a request with the given
 * credentials and proxy, asks for bytes from the stream's current length onward, and records the
 * response, its content length and the offset where the data starts. If the server does not answer
 * with partial content, the target is rewound and the offset reset, so the caller writes the whole
 * file from the start. The caller reads ResponseStream and must call Close to release the
 * response.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;

namespace CalviTor.Patch.Launcher
{
    internal class ResumableDownload
    {
        private HttpWebResponse _response;

        private Stream _responseStream;

        private long _contentLength;

        /// <summary>
        /// Byte position in the target stream where the response body begins; zero when the whole
        /// file is being sent.
        /// </summary>
        private long _resumeOffset;

        private ResumableDownload()
        {
        }

        public HttpWebResponse Response
        {
            get => _response;
            set => _response = value;
        }

        public long ResumeOffset => _resumeOffset;

        public long ContentLength => _contentLength;

        public Stream ResponseStream
        {
            get
            {
                // When the response reports no bytes left to come, there is nothing to read, so an
                // empty stream is returned instead of opening the response body.
                if (_contentLength == 0)
                {
                    return Stream.Null;
                }

                if (_responseStream == null)
                {
                    // Opened once and cached, so repeated reads of the property continue the same
                    // body stream.
                    _responseStream = _response.GetResponseStream();
                }

                return _responseStream;
            }
        }

        public void Close()
        {
            _response.Close();
        }

        /// <summary>
        /// Makes up to three attempts: a WebException on the third attempt is rethrown, and any
        /// other exception is wrapped in an ArgumentException naming the URL. Example: a target
        /// already holding 1000 bytes sends a range request starting at byte 1000.
        /// </summary>
        public static ResumableDownload RequestResume(string url, Stream targetStream, NetworkCredential networkCredential, IWebProxy webProxy)
        {
            var download = new ResumableDownload();
            var tryCount = 0;
            while (tryCount < 3)
            {
                try
                {
                    var webRequest = download.CreateRequest(url, networkCredential, webProxy);

                    if (targetStream.Length > 0L)
                    {
                        download._resumeOffset = targetStream.Length;
                        webRequest.AddRange(download._resumeOffset);
                    }

                    download._response = (HttpWebResponse) webRequest.GetResponse();
                    download._contentLength = download._response.ContentLength;

                    if (download.Response.StatusCode != HttpStatusCode.PartialContent)
                    {
                        // Any status other than 206 means the server ignored the range and sent
                        // the full body, so the existing bytes must be overwritten from the
                        // beginning.
                        targetStream.Seek(0L, SeekOrigin.Begin);
                        download._resumeOffset = 0L;
                    }

                    tryCount = 3;
                }
                catch (WebException)
                {
                    tryCount++;
                    if (tryCount >= 3) throw;
                    continue;
                }
                catch (Exception ex)
                {
                    throw new ArgumentException(string.Format("Error downloading \"{0}\": {1}", url, ex.Message), ex);
                }

                break;
            }

            CheckResponse(download._response, url);

            return download;
        }

        private HttpWebRequest CreateRequest(string url, NetworkCredential networkCredential, IWebProxy webProxy)
        {
            if (url == null)
            {
                throw new ArgumentException("The URL parameter for this WebRequest is empty!", nameof(url));
            }

            // This callback is process-wide, so setting it on each request affects every other
            // HTTPS connection in the application as well.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CertificateValidator.ValidateServerCertificate);

            var request = WebRequest.Create(url) as HttpWebRequest;

            if (request == null)
            {
                throw new ArgumentException("The URL parameter is not an HTTP endpoint!", nameof(url));
            }

            request.Credentials = networkCredential;
            request.Proxy = webProxy;
            request.KeepAlive = true;
            return request;
        }

        /// <summary>
        /// Sends a separate request only to read the reported length and closes the response even
        /// when the read throws; the result is -1 when the server gives no length.
        /// </summary>
        private long GetContentLength(string url, NetworkCredential networkCredential, IWebProxy webProxy)
        {
            HttpWebResponse response = null;
            long contentsize = -1L;

            try
            {
                response = (HttpWebResponse) CreateRequest(url, networkCredential, webProxy).GetResponse();
                contentsize = response.ContentLength;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }

            return contentsize;
        }

        private static void CheckResponse(HttpWebResponse httpWebResponse, string url)
        {
            _ = httpWebResponse.StatusCode;
        }
    }
}
