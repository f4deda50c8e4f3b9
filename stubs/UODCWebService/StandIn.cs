// Stand-in for the web service that UOClient's web build signs in to (the contract
// UODCWebService1Soap in UOClient/ServiceReference1). It stands where the licence checks stand,
// so like a licence server it refuses: LoginUser, LoginOutUser and RecordLog are each answered
// as SOAP 1.1 with the result false and a message in ErrorMessage.
//   mono UODCWebService.exe [http://127.0.0.1:8731/]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace UODCWebService
{
    public static class StandIn
    {
        public const string DefaultPrefix = "http://127.0.0.1:8731/";
        public const string Refusal = "这是Web服务的替身，不接受任何登录或记录";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        // the namespaces of the generated client's message bodies and of its ErrorMessage
        private static readonly XNamespace Body = "http://service.example/u-norvobex";
        private static readonly XNamespace Error = "http://www.vendor.example/u-norvobex";

        /// <summary>
        /// Answers on prefix (an http address ending in /) until the listener is stopped.
        /// </summary>
        public static HttpListener Start(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Answer(context);
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            XDocument request;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                request = XDocument.Load(reader);
            }
            XElement operation = request.Root.Element(Soap + "Body").Elements().First();
            string name = operation.Name.LocalName;
            Console.WriteLine(name + " refused");

            var response = new XDocument(
                new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
                    new XElement(Soap + "Body",
                        new XElement(Body + (name + "Response"),
                            new XElement(Body + (name + "Result"), "false"),
                            new XElement(Body + "message",
                                new XElement(Error + "Message", Refusal))))));
            byte[] bytes = Encoding.UTF8.GetBytes(response.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : DefaultPrefix;
            Start(prefix);
            Console.WriteLine("Web service stand-in on " + prefix + ", refusing every call");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
