// Stand-in for the analytics engine: answers POST api/LocalAuth/Svg with an SVG frame of the asked size naming the chart's data source and axis fields (it draws no data).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace AnalyticsEngine
{
    public static class Engine
    {
        /// <summary>Argument: the port to serve on 127.0.0.1.</summary>
        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? int.Parse(args[0]) : 8091);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception) when (!listener.IsListening)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context)
        {
            using (var response = context.Response)
            {
                if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.Equals("/api/LocalAuth/Svg", StringComparison.OrdinalIgnoreCase))
                {
                    response.StatusCode = 404;
                    return;
                }
                JObject request;
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    request = JObject.Parse(reader.ReadToEnd());
                }
                var body = Encoding.UTF8.GetBytes(Draw(request, context.Request.Headers["X-DataSource"]));
                response.ContentType = "image/svg+xml";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
        }

        internal static string Draw(JObject request, string dataSource)
        {
            var width = request.Value<double>("width");
            var height = request.Value<double>("height");
            var rtl = request.Value<bool>("rtl");
            var chart = request["chart"] as JObject;
            string Fields(string axis, string part) => string.Join(", ",
                (chart?[axis] as JArray ?? new JArray()).Select(f => f[part]?["field"]?["id"]?.ToString()).Where(id => id != null));
            string Text(double x, double y, string text) =>
                $"<text x=\"{x}\" y=\"{y}\" text-anchor=\"{(rtl ? "end" : "start")}\">{HttpUtility.HtmlEncode(text)}</text>";
            var left = rtl ? width - 10 : 10;
            return $"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{width}\" height=\"{height}\" direction=\"{(rtl ? "rtl" : "ltr")}\">"
                + $"<rect x=\"0\" y=\"0\" width=\"{width}\" height=\"{height}\" fill=\"none\" stroke=\"black\"/>"
                + Text(left, 20, dataSource ?? chart?["dataSource"]?["dataSourceName"]?.ToString())
                + Text(left, height - 30, Fields("xAxisFields", "dimension"))
                + Text(left, height - 10, Fields("yAxisFields", "measure"))
                + "</svg>";
        }
    }
}
