// Stand-in for the company's web server (IIS) that hosts the Agent2GoService web service and its
// pages: this folder is served as an ASP.NET application on http://127.0.0.1:<port>/ (port from the
// first argument, default 8080). Start: mono stubs/Agent2GoService/bin/Agent2GoService.exe 8080
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Agent2GoService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string root = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(typeof(Program).Assembly.Location)));
            var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
            host.Run(port);
        }
    }

    // Lives in the application's domain: takes each request from the listener and hands it to ASP.NET.
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService() { return null; }

        public void Run(int port)
        {
            var listener = new HttpListener();
            // Only the loopback address is bound, so other machines cannot reach the service,
            // unlike an IIS site bound to all addresses.
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Agent2GoService listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { new Request(context).Process(); }
                    catch (Exception ex) { Console.WriteLine(ex); context.Response.Abort(); }
                });
            }
        }
    }

    // Gives ASP.NET the whole path as file and URI path (Mono's SimpleWorkerRequest would split it
    // at its first '/') with the client's doubled leading '/' trimmed; the answer is sent when it ends.
    public class Request : SimpleWorkerRequest
    {
        readonly HttpListenerContext context;
        readonly string path;
        readonly byte[] body;
        readonly MemoryStream output = new MemoryStream();
        readonly ManualResetEvent done = new ManualResetEvent(false);

        public Request(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            this.context = context;
            path = "/" + context.Request.Url.AbsolutePath.TrimStart('/');
            using (var ms = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
        }

        public void Process()
        {
            HttpRuntime.ProcessRequest(this);
            done.WaitOne();
        }

        public override string GetUriPath() { return path; }
        public override string GetFilePath() { return path; }
        public override string GetPathInfo() { return ""; }
        public override string GetRawUrl() { return path + context.Request.Url.Query; }
        public override string GetFilePathTranslated() { return HttpRuntime.AppDomainAppPath + path.Substring(1).Replace('/', Path.DirectorySeparatorChar); }
        public override string GetHttpVerbName() { return context.Request.HttpMethod; }
        public override string GetRemoteAddress() { return context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return context.Request.LocalEndPoint.Port; }
        public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }

        public override string[][] GetUnknownRequestHeaders()
        {
            var list = new List<string[]>();
            foreach (string name in context.Request.Headers)
                if (GetKnownRequestHeaderIndex(name) < 0)
                    list.Add(new[] { name, context.Request.Headers[name] });
            return list.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int GetTotalEntityBodyLength() { return body.Length; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        /// <summary>
        /// The status description ASP.NET passes is dropped, so HttpListener sends its default
        /// reason phrase for the code, unlike IIS, which sends the description it is given.
        /// </summary>
        public override void SendStatus(int statusCode, string statusDescription) { context.Response.StatusCode = statusCode; }

        public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (name == "Content-Type")
                context.Response.ContentType = value;
            else if (name != "Content-Length" && name != "Transfer-Encoding" && name != "Connection")
                context.Response.AddHeader(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) { output.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                file.Position = offset;
                var data = new byte[length];
                file.Read(data, 0, data.Length);
                output.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// The whole answer is held in memory and written here with a Content-Length, so
        /// Response.Flush output reaches the client only when the request ends, unlike IIS, which
        /// sends flushed output at once.
        /// </summary>
        public override void EndOfRequest()
        {
            var response = context.Response;
            response.ContentLength64 = output.Length;
            output.WriteTo(response.OutputStream);
            response.Close();
            done.Set();
        }
    }
}
