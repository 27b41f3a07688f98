/*
 * The stats server runs in-process for each test, on a free local port with its own temporary JSON
 * database file. An HttpClient sends requests through that server as its proxy, so requests to any
 * host name reach it. Post builds a form from name/value pairs, posts it to an operation path,
 * decodes the reply with the game's JSON decoder and asserts that the reply parsed. Tests in the
 * Engine collection run one at a time, not in parallel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The stats server stand-in's rules, asked through a proxy as the game asks it, and the JSON decoder.
    [Collection("Engine")]
    public class WebTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the Guid gives every test its own file
        /// and rows never carry over between tests.
        /// </summary>
        readonly string db = Path.Combine(Path.GetTempPath(), "stats-" + Guid.NewGuid() + ".json");
        readonly WebApplication app;
        readonly HttpClient client;

        public WebTests()
        {
            // Port 0 lets the OS pick a free port; the real address is read back from app.Urls
            // once StartAsync has finished.
            app = WebServer.StatsServer.Create(new[] { "--urls", "http://127.0.0.1:0", "--db", db });
            app.StartAsync().GetAwaiter().GetResult();
            // Because of the proxy, absolute URLs such as statsserver.example or google.com are
            // all sent to the local server.
            client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(app.Urls.First()) });
        }

        /// <summary>
        /// The client is released first, then the server is stopped, and only then is the database
        /// file deleted.
        /// </summary>
        public void Dispose()
        {
            client.Dispose();
            app.DisposeAsync().AsTask().GetAwaiter().GetResult();
            File.Delete(db);
        }

        async Task<Hashtable> Post(string op, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Fields come in name, value pairs; an odd count would index past the end and throw.
            for (int i = 0; i < fields.Length; i += 2) form.Add(new(fields[i], fields[i + 1]));
            var resp = await client.PostAsync("http://statsserver.example/" + op, new FormUrlEncodedContent(form));
            bool ok = false;
            var answer = (Hashtable)JSON.JsonDecode(await resp.Content.ReadAsStringAsync(), ref ok);
            Assert.True(ok);
            return answer;
        }

        [Fact]
        public async Task AddTwiceFailsAndUnknownGetFails()
        {
            // A get before any add fails, and a second add with the same FB_ID fails as a
            // duplicate.
            Assert.Equal("fail", (await Post("get", "FB_ID", "7"))["result"]);
            Assert.Equal("success", (await Post("add", "FB_ID", "7", "Coins", "1000"))["result"]);
            Assert.Equal("fail", (await Post("add", "FB_ID", "7", "Coins", "1000"))["result"]);
        }

        [Fact]
        public async Task UpdateThenGetReturnsIntegers()
        {
            // An update for an FB_ID that has never been added fails, just as get does.
            Assert.Equal("fail", (await Post("update", "FB_ID", "8", "Coins", "5"))["result"]);
            await Post("add", "FB_ID", "8", "Coins", "1000", "Rank_Name", "Newbie");
            Assert.Equal("success", (await Post("update", "FB_ID", "8", "Coins", "1250", "Rank_Name", "Newbie"))["result"]);
            // The data field of a get reply is an ArrayList of rows, each a Hashtable.
            var row = (Hashtable)((ArrayList)(await Post("get", "FB_ID", "8"))["data"])[0];
            // The posted "1250" comes back as the int 1250, while FB_ID stays the string "8".
            Assert.Equal(1250, row["Coins"]);
            Assert.Equal("Newbie", row["Rank_Name"]);
            Assert.Equal("8", row["FB_ID"]);
        }

        [Fact]
        public async Task AnyOtherPageIsAWebPage()
        {
            // The proxied request reaches the local server, whose fallback page names the WebPage
            // schema early; Substring throws if the page is shorter than 80 characters.
            string page = await client.GetStringAsync("http://google.com");
            Assert.Contains("schema.org/WebPage", page.Substring(0, 80));
        }

        [Fact]
        public void RequestCallsBackOnTheMainThread()
        {
            var form = new WWWForm();
            form.AddField("FB_ID", "9");
            HTTP.Request done = null;
            // This request goes straight to the server's own address, without the proxy.
            new HTTP.Request("post", app.Urls.First() + "/get", form).Send(r => done = r);
            // The callback is delivered only when the engine steps, so this loop polls up to 500
            // times at 10 ms each, about 5 s, and stops as soon as done is set.
            for (int i = 0; i < 500 && done == null; i++) { Thread.Sleep(10); Engine.Step(0.01f); }
            // FB_ID 9 was never added, so the reply is the compact fail object.
            Assert.Equal("{\"result\":\"fail\"}", done.response.Text);
        }

        [Fact]
        public void JsonDecodeTypes()
        {
            bool ok = false;
            // The decoder maps 3 to int, 5000000000 to long because it exceeds int range, 1.5 to
            // double, true to bool, null to null and the array to an ArrayList.
            var t = (Hashtable)JSON.JsonDecode("{\"i\":3,\"l\":5000000000,\"d\":1.5,\"s\":\"x\",\"b\":true,\"n\":null,\"a\":[1]}", ref ok);
            Assert.True(ok);
            Assert.Equal(3, t["i"]);
            Assert.Equal(5000000000L, t["l"]);
            Assert.Equal(1.5, t["d"]);
            Assert.Equal("x", t["s"]);
            Assert.Equal(true, t["b"]);
            Assert.Null(t["n"]);
            Assert.IsType<ArrayList>(t["a"]);
            // Invalid text sets ok to false; the returned value is ignored.
            JSON.JsonDecode("not json", ref ok);
            Assert.False(ok);
        }
    }
}
