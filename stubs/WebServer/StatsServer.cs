// Stand-in for the game's stats server (POST /add, /get, /update: one row per FB_ID, kept in a JSON
// file) and for the web pages that the sign-in connectivity check reads (any other GET).
using System.IO;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace WebServer
{
    public static class StatsServer
    {
        const string Page = "<!doctype html><html itemscope itemtype=\"http://schema.org/WebPage\"><body>ok</body></html>";

        public static void Main(string[] args) => Create(args).Run();

        // Settings: --urls (default http://127.0.0.1:8090); --db or env STATS_DB (default stats.json).
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var cfg = builder.Configuration;
            builder.WebHost.UseUrls(cfg["urls"] ?? "http://127.0.0.1:8090");
            string path = cfg["db"] ?? cfg["STATS_DB"] ?? "stats.json";
            var rows = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
            var app = builder.Build();

            app.MapPost("/{op}", async (string op, HttpRequest req) =>
            {
                var form = await req.ReadFormAsync();
                string id = form["FB_ID"].ToString();
                lock (rows)
                {
                    bool known = rows.ContainsKey(id);
                    if (op == "get")
                        return known ? Json(new JsonObject { ["data"] = new JsonArray(rows[id].DeepClone()) }) : Result("fail");
                    if (op != "add" && op != "update") return Results.NotFound();
                    // add makes a new row, update changes an existing one.
                    if ((op == "add") == known) return Result("fail");
                    var row = new JsonObject();
                    foreach (var f in form)
                        row[f.Key] = f.Key != "FB_ID" && long.TryParse(f.Value, out long n) ? JsonValue.Create(n) : JsonValue.Create(f.Value.ToString());
                    rows[id] = row;
                    File.WriteAllText(path, rows.ToJsonString());
                    return Result("success");
                }
            });
            app.MapGet("/{**rest}", () => Results.Content(Page, "text/html"));
            return app;
        }

        static IResult Result(string result) => Json(new JsonObject { ["result"] = result });
        static IResult Json(JsonNode node) => Results.Content(node.ToJsonString(), "application/json");
    }
}
