// Stand-in for IIS: hosts an ASP.NET site folder in its own app domain and serves it over HttpListener on a loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
    public static class Program
    {
        /// <summary>Arguments: the site folder (holding web.config and bin/) and the port.</summary>
        public static void Main(string[] args)
        {
            var site = Path.GetFullPath(args[0]);
            var port = args.Length > 1 ? int.Parse(args[1]) : 8080;
            while (true)
            {
                var host = Serve(site, port);
                Console.WriteLine($"Serving {site} on http://127.0.0.1:{port}/");
                // ASP.NET unloads the site's app domain when its bin/ or web.config change: serve it anew.
                try
                {
                    while (host.IsListening) Thread.Sleep(1000);
                }
                catch (AppDomainUnloadedException)
                {
                }
            }
        }

        /// <summary>Starts the site in its own app domain, listening on 127.0.0.1:port.</summary>
        public static Listener Serve(string site, int port)
        {
            // The site's app domain loads this assembly from the site's bin folder.
            var self = typeof(Program).Assembly.Location;
            File.Copy(self, Path.Combine(site, "bin", Path.GetFileName(self)), true);
            var host = (Listener)ApplicationHost.CreateApplicationHost(typeof(Listener), "/", site);
            host.Start(port);
            return host;
        }
    }

    public sealed class Listener : MarshalByRefObject
    {
        private readonly HttpListener listener = new HttpListener();
        private TcpListener front;

        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// Mono's listener answers 411 itself to a POST or PUT with neither Content-Length nor Transfer-Encoding (and still hands it
        /// on), so the port is served by a relay that gives such a request "Content-Length: 0", with the listener behind it.
        /// </summary>
        public void Start(int port)
        {
            front = new TcpListener(IPAddress.Loopback, port);
            front.Start();
            var inner = new TcpListener(IPAddress.Loopback, 0);
            inner.Start();
            var innerPort = ((IPEndPoint)inner.LocalEndpoint).Port;
            inner.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{innerPort}/");
            listener.Start();
            Accept(front.AcceptTcpClient, client => Relay(client, innerPort));
            Accept(listener.GetContext, context =>
            {
                // A failing request (e.g. its client gone) ends only itself.
                try
                {
                    HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context, port));
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
            });
        }

        /// <summary>Takes what comes in until the listener is closed, each on a work item of its own.</summary>
        private void Accept<T>(Func<T> next, Action<T> serve) => new Thread(() =>
        {
            while (listener.IsListening)
            {
                T item;
                try
                {
                    item = next();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => serve(item));
            }
        }) { IsBackground = true }.Start();

        public bool IsListening => listener.IsListening;

        public void Stop()
        {
            listener.Close();
            front.Stop();
        }

        /// <summary>Passes a connection's requests to the listener, head by head, and the listener's answers back as they are.</summary>
        private static void Relay(TcpClient client, int innerPort)
        {
            using (client)
            using (var inner = new TcpClient())
            {
                try
                {
                    inner.Connect(IPAddress.Loopback, innerPort);
                    Stream from = new BufferedStream(client.GetStream()), to = inner.GetStream(), back = client.GetStream();
                    var answers = new Thread(() =>
                    {
                        // The listener's end of the connection ends the client's.
                        try
                        {
                            to.CopyTo(back);
                            client.Client.Shutdown(SocketShutdown.Both);
                        }
                        catch (Exception)
                        {
                            client.Close();
                        }
                    }) { IsBackground = true };
                    answers.Start();
                    var buffer = new byte[81920];
                    for (var head = ReadHead(from); head != null; head = ReadHead(from))
                    {
                        var length = Regex.Match(head, @"\r\nContent-Length:\s*(\d+)", RegexOptions.IgnoreCase);
                        var chunked = Regex.IsMatch(head, @"\r\nTransfer-Encoding:", RegexOptions.IgnoreCase);
                        if (!length.Success && !chunked && Regex.IsMatch(head, @"^(POST|PUT) ", RegexOptions.IgnoreCase)) head = head.Insert(head.Length - 2, "Content-Length: 0\r\n");
                        var bytes = Encoding.GetEncoding(28591).GetBytes(head);
                        to.Write(bytes, 0, bytes.Length);
                        if (chunked)
                        {
                            // The rest of the connection is passed as it is.
                            from.CopyTo(to);
                            break;
                        }
                        for (long left = length.Success ? long.Parse(length.Groups[1].Value) : 0, read; left > 0; left -= read)
                        {
                            read = from.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                            if (read == 0) break;
                            to.Write(buffer, 0, (int)read);
                        }
                    }
                    inner.Client.Shutdown(SocketShutdown.Send);
                    answers.Join();
                }
                catch (Exception)
                {
                    // A connection that fails ends only itself.
                }
            }
        }

        /// <summary>Reads a request head up to and with its empty line; null at the connection's end.</summary>
        private static string ReadHead(Stream from)
        {
            var head = new StringBuilder();
            while (head.Length < 4 || head[head.Length - 1] != '\n' || head[head.Length - 3] != '\n')
            {
                var b = from.ReadByte();
                if (b < 0) return null;
                head.Append((char)b);
            }
            return head.ToString();
        }
    }

    internal sealed class ListenerWorkerRequest : HttpWorkerRequest
    {
        private readonly HttpListenerContext context;
        private readonly int port;
        private readonly byte[] body;
        private readonly MemoryStream output = new MemoryStream();

        public ListenerWorkerRequest(HttpListenerContext context, int port)
        {
            this.context = context;
            this.port = port;
            using (var buffer = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
        }

        public override string GetUriPath() => context.Request.Url.LocalPath;
        public override string GetQueryString() => context.Request.Url.Query.TrimStart('?');
        public override string GetRawUrl() => context.Request.RawUrl;
        public override string GetHttpVerbName() => context.Request.HttpMethod;
        // As 1.0, so ASP.NET leaves the framing of unbuffered answers to the listener instead of chunking them itself.
        public override string GetHttpVersion() => "HTTP/1.0";
        public override string GetRemoteAddress() => context.Request.RemoteEndPoint.Address.ToString();
        public override int GetRemotePort() => context.Request.RemoteEndPoint.Port;
        public override string GetLocalAddress() => context.Request.LocalEndPoint.Address.ToString();
        // The port the relay serves, not the listener's behind it.
        public override int GetLocalPort() => port;
        public override string GetAppPath() => HttpRuntime.AppDomainAppVirtualPath;
        public override string GetAppPathTranslated() => HttpRuntime.AppDomainAppPath;
        public override string GetFilePath() => GetUriPath();
        public override string GetFilePathTranslated() => MapPath(GetFilePath());
        public override string GetPathInfo() => string.Empty;
        public override string MapPath(string virtualPath) =>
            Path.Combine(HttpRuntime.AppDomainAppPath, virtualPath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));

        public override string GetKnownRequestHeader(int index) => context.Request.Headers[GetKnownRequestHeaderName(index)];
        public override string GetUnknownRequestHeader(string name) => context.Request.Headers[name];
        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new List<string[]>();
            foreach (string name in context.Request.Headers)
            {
                if (GetKnownRequestHeaderIndex(name) < 0)
                {
                    headers.Add(new[] { name, context.Request.Headers[name] });
                }
            }
            return headers.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() => body;
        public override bool IsEntireEntityBodyIsPreloaded() => true;
        public override int GetTotalEntityBodyLength() => body.Length;
        public override int ReadEntityBody(byte[] buffer, int size) => 0;

        public override void SendStatus(int statusCode, string statusDescription)
        {
            context.Response.StatusCode = statusCode;
            context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value) => SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // The listener sets the length and the connection headers itself.
            if (name == "Content-Length" || name == "Transfer-Encoding" || name == "Connection" || name == "Keep-Alive")
            {
                return;
            }
            context.Response.Headers.Add(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) => output.Write(data, 0, length);

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                SendResponseFromStream(file, offset, length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (var file = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read))
            {
                SendResponseFromStream(file, offset, length);
            }
        }

        private void SendResponseFromStream(Stream file, long offset, long length)
        {
            file.Seek(offset, SeekOrigin.Begin);
            var buffer = new byte[length < 0 ? file.Length - offset : length];
            var read = file.Read(buffer, 0, buffer.Length);
            output.Write(buffer, 0, read);
        }

        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest()
        {
            context.Response.ContentLength64 = output.Length;
            output.WriteTo(context.Response.OutputStream);
            context.Response.Close();
        }
    }
}
