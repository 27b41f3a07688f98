using System.Collections.Generic;
using Facebook.MiniJSON;

/// <summary>
/// Helpers for the social graph: the path of a user's picture, and the parsing of the profile and
/// scores answers.
/// </summary>
public static class Util
{
    /// <summary>
    /// Graph path of a user's picture at the given size, e.g. "/me/picture?width=128&height=128".
    /// </summary>
    public static string GetPictureURL(string facebookID, int width, int height)
    {
        return "/" + facebookID + "/picture?width=" + width + "&height=" + height;
    }

    /// <summary>
    /// The profile's fields (id, first_name, last_name, ...) as strings.
    /// </summary>
    public static Dictionary<string, string> DeserializeJSONProfile(string response)
    {
        var profile = new Dictionary<string, string>();
        foreach (KeyValuePair<string, object> field in (Dictionary<string, object>)Json.Deserialize(response))
        {
            profile[field.Key] = field.Value.ToString();
        }
        return profile;
    }

    /// <summary>
    /// The "data" list of a scores answer: one dictionary per entry, with "score" and "user".
    /// </summary>
    public static List<object> DeserializeScores(string response)
    {
        var responseObject = (Dictionary<string, object>)Json.Deserialize(response);
        return (List<object>)responseObject["data"];
    }
}
