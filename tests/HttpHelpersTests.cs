/*
 * Tests the HTTP request helpers against a local echo server. The constructor gets a free loopback
 * port by briefly binding a TcpListener to port 0. It starts an HttpListener on that port and
 * loops on a background task, writing each request body back with its content type. xUnit builds a
 * new instance per test, so each test gets its own port, and Dispose stops the listener. The tests
 * check what the helpers sent by reading the echo: serialised objects, form encoding, query
 * strings, raw file bodies and multipart uploads.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mime;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MiroZa.Net.Http;
using Xunit;

namespace MiroZa.Tests
{
    // HTTP helpers (003) against a listener on 127.0.0.1 that sends each body back with the request's content type
    // (application/octet-stream for a body without one).
    public class HttpHelpersTests : IDisposable
    {
        /// <summary>
        /// Payload for the JSON and XML round trip; it is public with settable properties so both
        /// serialisers can read and write it.
        /// </summary>
        public class Item
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        /// <summary>
        /// One HttpClient serves all tests; only the URI changes per instance.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();
        private readonly HttpListener listener = new HttpListener();
        private readonly Uri uri;

        public HttpHelpersTests()
        {
            // Port 0 lets the OS choose a free port, which is released again before HttpListener
            // takes it.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            uri = new Uri($"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/");
            free.Stop();
            listener.Prefixes.Add(uri.ToString());
            listener.Start();
            Task.Run(() =>
            {
                // GetContext blocks until a request arrives, so the loop serves one request at a
                // time.
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    var body = new MemoryStream();
                    // The body is buffered first so it can be written back with a known length.
                    context.Request.InputStream.CopyTo(body);
                    context.Response.ContentType = context.Request.ContentType ?? "application/octet-stream";
                    context.Response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose() => listener.Stop();

        [Theory]
        [InlineData("application/json")]
        [InlineData("application/xml")]
        public async Task ObjectBodiesGoOutAndReadBackAsJsonOrXml(string contentType)
        {
            // Both branches send the same item; the space in a b checks that it survives either
            // format.
            var request = contentType == "application/json" ? Client.PostJson(uri, new Item { Name = "a b", Count = 3 }) : Client.PostXml(uri, new Item { Name = "a b", Count = 3 });

            var response = (HttpResponse)await request.Send();

            Assert.True(response.IsSuccess);
            // GetResponse reads the body in the format named by the echoed content type.
            var item = await response.GetResponse<Item>();
            Assert.Equal("a b 3", $"{item.Name} {item.Count}");
        }

        [Fact]
        public async Task FormAndFileBodies()
        {
            // The short x-www-form-urlencoded type is accepted, and the anonymous object's
            // properties become Name=x&Count=2 in declaration order.
            var form = (HttpResponse)await Client.Post(uri, new[] { new MediaTypeWithQualityHeaderValue("text/plain") }, "x-www-form-urlencoded", new { Name = "x", Count = 2 }).Send();
            Assert.Equal("Name=x&Count=2", await form.Response);
            // The echoed form body is neither JSON nor XML, and GetResponse refuses it.
            await Assert.ThrowsAsync<InvalidOperationException>(() => form.GetResponse<Item>());
            var accept = new[] { new MediaTypeWithQualityHeaderValue(MimeTypes.Text.Plain) };
            form = (HttpResponse)await Client.Post(uri, accept, MimeTypes.Application.XWwwFormUrlEncoded, new { Name = "a b&c" }).Send();
            // Form values are encoded: the space becomes + and the ampersand %26.
            Assert.Equal("Name=a+b%26c", await form.Response);
            Assert.Equal("text/plain", ((HttpResponse)await Client.Post(uri, accept, MimeTypes.Text.Plain, "x").Send()).ContentType);
            // Get appends the object's properties to the existing query with their case kept; x y
            // becomes x+y and a null value gives an empty C=.
            Assert.Equal("?a=1&B=x+y&C=", Client.Get(new Uri(uri, "?a=1"), accept, new { B = "x y", C = (string)null }).Uri.Query);

            // An octet-stream post with no body and no file has nothing to send, so Send throws
            // until a file is added.
            var single = Client.Post(uri, new[] { new MediaTypeWithQualityHeaderValue("application/octet-stream") }, "application/octet-stream", null);
            await Assert.ThrowsAsync<InvalidOperationException>(() => single.Send());
            single.AddFile("one", Encoding.UTF8.GetBytes("first"));
            // A second file under a name already used is refused.
            Assert.Throws<ArgumentException>(() => single.AddFile("one", new byte[0]));
            // With one file the body is that file's bytes, and the response comes back as
            // HttpFileResponse with a readable stream.
            var file = (HttpFileResponse)await single.Send();
            Assert.Equal("first", new StreamReader(await file.FileStream).ReadToEnd());

            // AddFile returns the request, so a second file can be chained; with two files the
            // body becomes multipart/form-data.
            var multipart = (HttpResponse)await single.AddFile("two", Encoding.UTF8.GetBytes("second")).Send();
            Assert.StartsWith("multipart/form-data", multipart.ContentType);
            var text = await multipart.Response;
            // The echoed multipart text must show a part named file0 and the second file's
            // content.
            Assert.Contains("name=file0", text);
            Assert.Contains("second", text);

            var path = Path.GetTempFileName();
            File.WriteAllText(path, "third");
            // The file stays open for reading while AddFile and Send read it by path.
            using (File.OpenRead(path))
                multipart = (HttpResponse)await Client.Post(uri, accept, MimeTypes.Multipart.FormData, new { Name = "a b" }).AddFile("f", path).Send();
            File.Delete(path);
            text = await multipart.Response;
            Assert.Contains("third", text);
            // The object's Name property goes out as its own form part: the name header, any
            // further header lines, a blank line, then the value a b.
            Assert.Matches("name=\"?Name\"?(\\r\\n.+)*\\r\\n\\r\\na b\\r\\n", text);
        }
    }
}
