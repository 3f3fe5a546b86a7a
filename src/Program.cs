/*
 * Hosts the Web API on an HttpListener. Each request is copied into an HttpRequestMessage and
 * passed through an HttpClient to an in-memory HttpServer built by Configure. Requests are served
 * one at a time, and the loop never ends.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace MedicalManage
{
    public class Program
    {
        public static HttpConfiguration Configure()
        {
            var config = new HttpConfiguration();
            // The URL names both the controller and the action, as in
            // api/TerminalBackend/UploadClear. The tests reuse this same configuration.
            config.Routes.MapHttpRoute("Api", "api/{controller}/{action}");
            return config;
        }

        public static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://localhost:5000/");
            listener.Start();
            var client = new HttpClient(new HttpServer(Configure()));
            while (true)
            {
                var context = listener.GetContext();
                var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), context.Request.Url) { Content = new StreamContent(context.Request.InputStream) };
                request.Content.Headers.TryAddWithoutValidation("Content-Type", context.Request.ContentType);
                var response = client.SendAsync(request).Result;
                context.Response.StatusCode = (int)response.StatusCode;
                context.Response.ContentType = response.Content?.Headers.ContentType?.ToString();
                response.Content?.CopyToAsync(context.Response.OutputStream).Wait();
                context.Response.Close();
            }
        }
    }
}
