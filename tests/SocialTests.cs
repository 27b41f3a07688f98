/*
 * Tests drive the social sign-in layer through FB.Login, FB.API and FB.Logout, then decode its
 * text answers with Util the way the game does. Every request goes through Call, which captures
 * the callback's result after one engine step. The FB_USER environment variable chooses who is
 * signed in, so each test sets it before logging in.
 */
using System;
using System.Collections.Generic;
using Facebook;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The social sign-in stand-in's answers, read through the game's own Util as FBholder reads them.
    public class SocialTests
    {
        /// <summary>
        /// Hands the request a callback that stores its result, then advances the engine by one
        /// 0.02 s step so that pending callbacks run; the result is null if none fired in that
        /// step.
        /// </summary>
        static FBResult Call(Action<FacebookDelegate> request)
        {
            FBResult result = null;
            request(r => result = r);
            Engine.Step(0.02f);
            return result;
        }

        [Fact]
        public void NoUserNamedCancelsLogin()
        {
            // With FB_USER unset there is no one to sign in, so login still answers with a result
            // but IsLoggedIn stays false.
            Environment.SetEnvironmentVariable("FB_USER", null);
            Assert.NotNull(Call(cb => FB.Login("user_friends", cb)));
            Assert.False(FB.IsLoggedIn);
        }

        [Fact]
        public void SignedInUserGetsProfileAndScores()
        {
            Environment.SetEnvironmentVariable("FB_USER", "1001");
            Call(cb => FB.Login("user_friends", cb));
            Assert.True(FB.IsLoggedIn);

            var profile = Util.DeserializeJSONProfile(Call(cb => FB.API("/me?fields=id,first_name,last_name", HttpMethod.GET, cb)).Text);
            Assert.Equal("1001", profile["id"]);
            Assert.Equal("Asha", profile["first_name"]);
            Assert.Equal("Rao", profile["last_name"]);

            var scores = Util.DeserializeScores(Call(cb => FB.API("/app/scores?fields=score", HttpMethod.GET, cb)).Text);
            Assert.Equal(5, scores.Count);
            // The first score entry holds its score as a long (120L) and a nested user dictionary
            // that carries the display name.
            var top = (Dictionary<string, object>)scores[0];
            Assert.Equal(120L, top["score"]);
            Assert.Equal("Asha Rao", ((Dictionary<string, object>)top["user"])["name"]);

            // The picture request returns a texture whose width matches the 128 passed to
            // GetPictureURL.
            Assert.Equal(128, Call(cb => FB.API(Util.GetPictureURL("1002", 128, 128), HttpMethod.GET, cb)).Texture.width);
            FB.Logout();
            Assert.False(FB.IsLoggedIn);
        }
    }
}
