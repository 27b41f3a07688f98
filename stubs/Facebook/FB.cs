// Stands in for the social sign-in SDK (FB, FBResult, Facebook.HttpMethod, Facebook.FacebookDelegate):
// signs in the user whose id the setting FB_USER names, from users.json beside this assembly, and
// answers the graph queries the game makes. Answers arrive on the main thread a frame later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST }
    public delegate void FacebookDelegate(FBResult result);
}

namespace Facebook.Unity
{
    // The game imports this namespace; nothing of it is used.
    internal static class Namespace { }
}

public class FBResult
{
    public FBResult(string text, string error, Texture2D texture = null) { Text = text; Error = error; Texture = texture; }
    public string Text { get; }
    public string Error { get; }
    public Texture2D Texture { get; }
}

public static class FB
{
    static List<Dictionary<string, object>> users;
    static Dictionary<string, object> me;

    public static bool IsLoggedIn => me != null;

    static Dictionary<string, object> User(string id)
    {
        users ??= ((List<object>)Json.Deserialize(File.ReadAllText(Path.Combine(
            Path.GetDirectoryName(typeof(FB).Assembly.Location), "users.json")))).Cast<Dictionary<string, object>>().ToList();
        return users.FirstOrDefault(u => (string)u["id"] == id);
    }

    static object Named(Dictionary<string, object> u) =>
        new Dictionary<string, object> { ["id"] = u["id"], ["name"] = u["first_name"] + " " + u["last_name"] };

    static IEnumerable<Dictionary<string, object>> Friends(Dictionary<string, object> u) =>
        ((List<object>)u["friends"]).Select(id => User((string)id)).Where(f => f != null);

    static void Answer(FacebookDelegate callback, object answer, string error = null, Texture2D texture = null)
    {
        var result = new FBResult(answer == null ? null : JsonSerializer.Serialize(answer), error, texture);
        if (callback != null) Engine.Post(() => callback(result));
    }

    public static void Init(Action onInitComplete, Action<bool> onHideUnity) => Engine.Post(onInitComplete);

    /// <summary>
    /// The scope is ignored and no dialog appears, unlike the SDK, which asks the user to sign in
    /// and grant those permissions.
    /// </summary>
    public static void Login(string scope, FacebookDelegate callback)
    {
        string id = Environment.GetEnvironmentVariable("FB_USER");
        if (string.IsNullOrEmpty(id)) { Answer(callback, new { cancelled = true }); return; }
        var user = User(id);
        if (user == null) { Answer(callback, null, "no user " + id); return; }
        Engine.Post(() => { me = user; callback?.Invoke(new FBResult(JsonSerializer.Serialize(new { user_id = id }), null)); });
    }

    public static void Logout() => me = null;

    public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
    {
        if (me == null) { Answer(callback, null, "not logged in"); return; }
        string[] pq = query.Split('?', 2);
        var args = pq.Length < 2 ? new Dictionary<string, string>() : pq[1].Split('&').Select(a => a.Split('=', 2))
            .ToDictionary(a => a[0], a => a.Length > 1 ? Uri.UnescapeDataString(a[1]) : "");
        string[] path = pq[0].Trim('/').ToLowerInvariant().Split('/');
        var who = path[0] == "me" ? me : path[0] == "app" ? null : User(path[0]);
        string route = (who == null ? path[0] : "user") + (path.Length > 1 ? "/" + path[1] : "") + " " + method;

        switch (route)
        {
            case "user GET":
                var fields = (args.GetValueOrDefault("fields") ?? "id,first_name,last_name").Split(',');
                Answer(callback, fields.Where(who.ContainsKey).ToDictionary(f => f, f => who[f]));
                break;
            case "user/picture GET":
                int w = int.TryParse(args.GetValueOrDefault("width"), out int a) ? a : 128;
                int h = int.TryParse(args.GetValueOrDefault("height"), out int b) ? b : 128;
                // The texture is blank, 128 by 128 unless width and height are given, where the
                // SDK's answer carries the user's picture.
                Answer(callback, null, null, new Texture2D(w, h));
                break;
            case "user/friends GET":
                Answer(callback, new { data = Friends(who).Select(Named) });
                break;
            case "app/scores GET":
                Answer(callback, new { data = Friends(me).Prepend(me).OrderByDescending(u => Convert.ToInt64(u["score"]))
                    .Select(u => new { score = u["score"], user = Named(u) }) });
                break;
            case "user/scores POST" when who == me && formData != null && long.TryParse(formData.GetValueOrDefault("score"), out long s):
                me["score"] = s;
                Answer(callback, new { success = true });
                break;
            default:
                Answer(callback, null, "unsupported request " + method + " " + query);
                break;
        }
    }

    /// <summary>
    /// The message, title, filters and data are ignored and no request dialog is shown, unlike the
    /// SDK; the answer only holds a new request id and the recipients.
    /// </summary>
    public static void AppRequest(string message, string[] to, object filters, string[] excludeIds, int? maxRecipients,
        string data, string title, FacebookDelegate callback) => Request(to, callback);

    public static void AppRequest(string message, object actionType, string objectId, string[] to,
        string data, string title, FacebookDelegate callback) => Request(to, callback);

    static void Request(string[] to, FacebookDelegate callback)
    {
        if (me == null) Answer(callback, null, "not logged in");
        else Answer(callback, new { request = Guid.NewGuid().ToString("N"), to = to ?? new string[0] });
    }
}
