/*
 * A background thread accepts requests one at a time and logs each path, with any Range header
 * appended, into Requests. It answers from Statuses first and from Files second. Tests fill Files
 * and Statuses before making requests. Dispose closes the listener, which makes GetContext throw
 * and ends the thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// A small HTTP server on 127.0.0.1 and a free port: serves byte arrays by path with 200, answers
/// "Range: bytes=N-" with 206 and 416 past the end, a set status for a path in Statuses, and 404
/// for anything else.
/// </summary>
public sealed class TestHttpServer : IDisposable
{
    private readonly HttpListener _listener = new HttpListener();
    private readonly Thread _thread;

    public ConcurrentDictionary<string, byte[]> Files { get; } = new ConcurrentDictionary<string, byte[]>();

    /// <summary>
    /// When set, a ranged request is answered with the whole file and status 200.
    /// </summary>
    public bool IgnoreRange { get; set; }

    public ConcurrentDictionary<string, int> Statuses { get; } = new ConcurrentDictionary<string, int>();

    public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

    public string Url { get; }

    public TestHttpServer()
    {
        // Binding port 0 lets the system pick a free port, which is read and then released for
        // HttpListener to use.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        _listener.Prefixes.Add(Url + "/");
        _listener.Start();
        _thread = new Thread(Serve) { IsBackground = true };
        _thread.Start();
    }

    private void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.GetContext();
            }
            catch (Exception)
            {
                // Any failure to get a request, including the listener being closed, ends the
                // serving thread.
                return;
            }
            string range = context.Request.Headers["Range"];
            // Logging happens before any lookup, so 404 answers and answers with a set status are
            // recorded too.
            Requests.Enqueue(context.Request.Url.AbsolutePath + (range == null ? "" : " " + range));
            HttpListenerResponse response = context.Response;
            // Statuses are matched against the raw path, while Files is looked up with the path
            // unescaped.
            if (Statuses.TryGetValue(context.Request.Url.AbsolutePath, out int status))
            {
                response.StatusCode = status;
                response.Close();
                continue;
            }
            if (!Files.TryGetValue(Uri.UnescapeDataString(context.Request.Url.AbsolutePath), out byte[] data))
            {
                response.StatusCode = 404;
                response.Close();
                continue;
            }
            long start = 0;
            if (range != null && !IgnoreRange && range.StartsWith("bytes="))
            {
                // Only the open-ended form is read: "bytes=100-" gives a start of 100.
                start = long.Parse(range.Substring(6).TrimEnd('-'));
                if (start >= data.Length)
                {
                    response.StatusCode = 416;
                    response.Headers["Content-Range"] = "bytes */" + data.Length;
                    response.Close();
                    continue;
                }
                response.StatusCode = 206;
                // For a 300-byte file from 100, the header is "bytes 100-299/300" and the body is
                // 200 bytes.
                response.Headers["Content-Range"] = string.Format("bytes {0}-{1}/{2}", start, data.Length - 1, data.Length);
            }
            response.ContentLength64 = data.Length - start;
            // Write errors, such as a client dropping the connection, are ignored so the loop
            // keeps serving.
            try
            {
                response.OutputStream.Write(data, (int)start, (int)(data.Length - start));
                response.Close();
            }
            catch (Exception)
            {
            }
        }
    }

    public void Dispose()
    {
        _listener.Close();
    }
}
