// Stand-in for the HTTP request library the scripts use (namespace HTTP): a form POST through a
// shared HttpClient (which honours http_proxy), answered on the main thread via Engine.Post.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
    public class Response
    {
        public string Text = "";
    }

    public class Request
    {
        static readonly HttpClient client = new HttpClient();
        readonly string method, url;
        readonly WWWForm form;
        public Response response;
        public Exception exception;

        public Request(string method, string url, WWWForm form)
        {
            this.method = method; this.url = url; this.form = form;
        }

        // On failure the callback still comes, with exception set and an empty response, so a
        // caller parsing response.Text sees unparsable text rather than a null.
        public void Send(Action<Request> callback)
        {
            Task.Run(async () =>
            {
                try
                {
                    var msg = new HttpRequestMessage(HttpMethod.Parse(method), url);
                    if (form != null) msg.Content = new FormUrlEncodedContent(form.fields);
                    using var resp = await client.SendAsync(msg);
                    response = new Response { Text = await resp.Content.ReadAsStringAsync() };
                }
                catch (Exception e)
                {
                    exception = e;
                    response = new Response();
                }
                Engine.Post(() => callback(this));
            });
        }
    }
}
