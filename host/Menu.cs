// "MenuScene": the objects that the menu's scripts (SceneChanging, PlayerStats, freeCoins,
// SoomlaStoreScript, ExitGame, SwipeFunctionMultiplayer, FBholder, networking) find by name or
// hold in their fields, and a button, named for `click NAME`, for each handler a player uses.
using Soomla.Store.IAP;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Where the sliding popups wait until a tween brings them to mid-screen.</summary>
        static readonly Vector3 OffScreen = new Vector3(Screen.width / 2, Screen.height + 800, 0);

        /// <summary>
        /// Every panel gets a child label named name + " Title" that holds the title. Unlike Obj, a
        /// panel starts inactive unless active is passed as true.
        /// </summary>
        static GameObject Panel(string name, GameObject parent, string title, bool active = false)
        {
            GameObject panel = Obj(name, parent, active);
            Label(name + " Title", panel, title);
            return panel;
        }

        /// <summary>
        /// The popup is a root panel placed at OffScreen, above the top edge. Program.Hidden drops
        /// anything whose y is above Screen.height, so show leaves it out until a tween moves it
        /// down.
        /// </summary>
        static GameObject Sliding(string name, string title, bool active)
        {
            GameObject popup = Panel(name, null, title, active);
            popup.transform.position = OffScreen;
            return popup;
        }

        /// <summary>
        /// Builds MenuScene. SceneChanging, FBholder, PlayerStats, the store and ExitGame are made
        /// first, because the buttons built later target them and their fields are filled from
        /// objects built below.
        /// </summary>
        static void Menu()
        {
            // The player's own object, kept into "Rung" by the Join buttons: the menu's music, the
            // player's picture (FBholder.j; networking reads its Image and GUITexture).
            GameObject player = Obj("ButtonGameObject1");
            player.AddComponent<Image>();
            player.AddComponent<GUITexture>();
            player.AddComponent<AudioSource>();
            // SceneChanging sits on the player object itself, so its sound sprites and every popup
            // field set below belong to that one component.
            SceneChanging scene = player.AddComponent<SceneChanging>();
            scene.soundOn = Blank("Sound On");
            scene.soundOf = Blank("Sound Off");
            FBholder fb = Obj("Facebook").AddComponent<FBholder>();
            PlayerStats stats = Obj("Player Stats").AddComponent<PlayerStats>();
            SoomlaStoreScript store = Obj("Store").AddComponent<SoomlaStoreScript>();
            ExitGame exit = Obj("Exit Game").AddComponent<ExitGame>();

            // Top bar, shown once signed in.
            GameObject topBar = scene.top_bar_popup = fb.top_bar = Obj("Top Bar", null, false);
            // The guest sprite and the "Guest" name are this label's and picture's starting
            // values. They are children of Top Bar, which starts inactive.
            fb.guest_pic = Picture("FB_Avatar", topBar);
            fb.guest_pic.sprite = Blank("Guest");
            fb.FBUsername = Label("FB_Username", topBar, "Guest").gameObject;
            // fb.j is the same player object that carries the Image and GUITexture added above.
            fb.j = player;
            stats.mainCoins = Label("Top Bar Coins", topBar);
            stats.mainRankNo = Label("Top Bar Rank", topBar);
            stats.mainSlider = Add<Slider>("Top Bar Rank Slider", topBar);
            // The method names given to Btn must match the handlers' names exactly, since the
            // click is recorded by name.
            Btn("Shop", topBar, scene, "Shop");
            Btn("Coins", topBar, scene, "Coins");

            // Main menu: the sign-in panel, then the signed-in menu.
            GameObject main = scene.Main_Menu = fb.Main_Menu_Object = Obj("Main Menu");
            // These three buttons sit directly under Main Menu, beside its Sign In and Signed In
            // Menu children, so they show whenever Main Menu is active, whichever of those two is
            // on.
            scene.single_player_button = Btn("Single Player", main, scene, "StartGame");
            scene.soundButton1 = Btn("Sound", main, scene, "audioOffKr");
            scene.soundButton = Btn("Options", main, scene, "Options");
            GameObject signIn = scene.When_not_logged_in = fb.IsNotLoggedInObject = Obj("Sign In", main);
            Btn("Play As Guest", signIn, scene, "Login_as_guest");
            // FBlogin receives 2 as its argument. The Login Now button on the not-signed-in popup
            // passes the same value.
            Button fbLogin = Btn("Facebook Login", signIn, fb, "FBlogin", 2);
            // A second call on the same click, so one press reaches both FBholder.FBlogin and
            // SceneChanging.Login_with_facebook.
            fbLogin.onClick.AddCall(scene, "Login_with_facebook");
            fb.fbLogin_button = fbLogin.gameObject;
            scene.networkAlert = Obj("Network Alert", signIn, false);

            // The panel starts inactive, so when the scene opens only the Sign In panel of Main
            // Menu's two is active.
            GameObject menu = scene.When_Logged_in = fb.When_Logged_in = Obj("Signed In Menu", main, false);
            scene.multi_player_button = Btn("Multiplayer", menu, scene, "Multiplayer");
            scene.stats_button = Btn("Stats", menu, scene, "Stats");
            scene.how_to_play_button = Btn("How To Play", menu, scene, "HowToPlay");
            Btn("Collect Coins", menu, scene, "Collect_Coins");
            Btn("Multiplayer Rooms", menu, scene, "Multiplayer_Rooms");
            Btn("Friends Temp", menu, scene, "PlayWithFriends_Temp_popup");
            Btn("Game Rooms Temp", menu, scene, "GameRooms_Temp_popup");
            // What only a signed-in social user can use (a guest's menu holds none of it).
            GameObject social = fb.IsLoggedInObject = Obj("Social Menu", menu, false);
            Btn("Leaderboard", social, fb, "Get_Scores");
            fb.scoreDisplayText = Label("Scores", social); // the leaderboard's lines, beside its button
            Btn("Invite Friends", social, fb, "onAddNewFriends");
            // Btn builds the logout button active, and the next line switches it off at once. It
            // stays absent until something enables it again.
            fb.fbLogout_button = Btn("Facebook Logout", social, fb, "logoutFB").gameObject;
            fb.fbLogout_button.SetActive(false);

            // The friends list (FBholder.FriendList), each row a copy of the entry prefab.
            GameObject friends = scene.PlayWithFriends_gameobject = fb.PlayWithFriends_gameobject = Obj("Play With Friends Panel", main, false);
            fb.InviteText = Label("Invite Text", friends);
            fb.friendScrollList = Obj("Friends List", friends);
            // The entry row is built as an active root object and also registered as the prefab.
            // Its Invite button therefore shows among show's clickable names, while its empty
            // labels are skipped.
            GameObject row = Obj("Friend Entry");
            Text id = Label("id", row);
            foreach (string field in new[] { "username", "rank_name", "total_winnings", "rank_number" }) Label(field, row);
            Picture("dp", row);
            // The argument is the id Text component itself, not its text.
            Btn("Invite", row, fb, "InviteAFriend", id);
            Resources.Register("Friend Entry", row);
            // Both fields point at the same row.
            fb.friendEnrtyPanel = fb.friendEntryPrefab = row;

            // Popups that SceneChanging shows and its timer hides 3 s later.
            scene.How_to_play_Popup = Panel("How To Play Popup", null, "How to play");
            scene.HowToback = Btn("How To Play Back", scene.How_to_play_Popup, scene, "HowToBack");
            scene.Stats_Popup = Panel("Stats Popup", null, "Stats");
            // The Stats back button reuses Back_From_Multiplayer, the same handler as the
            // multiplayer menu's back button.
            Btn("Stats Back", scene.Stats_Popup, scene, "Back_From_Multiplayer");
            // s is only a short name for the Stats popup, used by the fields below.
            GameObject s = scene.Stats_Popup;
            fb.statsProfilePic = Picture("Stats Picture", s);
            fb.statsUserName = Label("Stats Name", s);
            stats.Rank_No1 = Label("Rank No", s);
            stats.Total_Games_played1 = Label("Games Played", s);
            stats.Games_Won1 = Label("Games Won", s);
            stats.Games_Lost1 = Label("Games Lost", s);
            stats.Coat_won1 = Label("Coat Won", s);
            stats.Goon_coat_won1 = Label("Goon Coat Won", s);
            stats.Coins1 = Label("Stats Coins", s);
            stats.Win_percentage1 = Label("Win Percentage", s);
            stats.Total_coins_won1 = Label("Total Coins Won", s);
            stats.Rank_name1 = Label("Rank Name", s);
            stats.Current_rank_scores1 = Label("Rank Scores", s);
            stats.rankSlider = Add<Slider>("Rank Slider", s);
            scene.Collect_Coins_Popup = Panel("Collect Coins Popup", null, "Collect coins");
            scene.Shop_popup = Panel("Shop Popup", null, "Shop");
            // The shop's only button targets the store object, not SceneChanging.
            Btn("Buy 1000 Coins", scene.Shop_popup, store, "onAdButtonClick");
            scene.Coins_popup = Panel("Coins Popup", null, "Coins");
            scene.Multiplayer_Rooms_Popup = Panel("Multiplayer Rooms Popup", null, "Multiplayer rooms");
            scene.FB_popup = Panel("Facebook Popup", null, "Signing in with Facebook");
            scene.Friends_Temp_popup = Panel("Friends Temp Popup", null, "Play with friends");
            scene.GameRooms_temp_popup = Panel("Game Rooms Temp Popup", null, "Game rooms");

            // Multiplayer: the cities (swipe between them), Join or Create, Select Player.
            GameObject multi = scene.Multiplayer_menu = fb.Multiplayer_Gameobject = Obj("Multiplayer Menu", null, false);
            Btn("Back To Main Menu", multi, scene, "Back_From_Multiplayer");
            // Program's swipe command gives this component a press at mid-screen and, one frame
            // later, a release 300 units to the left or right.
            SwipeFunctionMultiplayer swipe = Obj("Cities", multi).AddComponent<SwipeFunctionMultiplayer>();
            // New Delhi is stored in two fields. The three cities sit at dx -53, 0 and +53 around
            // mid-screen, and Lahore in the middle has the larger scale.
            swipe.New_Dehli = swipe.newDehliButton = City("New Delhi", swipe, scene, "New_Delhi", -53, 8.350061f);
            swipe.Lahore = City("Lahore", swipe, scene, "Lahore", 0, 15.03466f);
            swipe.Agra = City("Agra", swipe, scene, "Agra", 53, 8.350061f);
            // This Join Game calls Join_Game, while the New Game Available invitation built below
            // calls Join_Game_notRandom.
            scene.Join_or_Create_popup = Panel("Join Or Create Popup", null, "Join or create a game");
            Btn("Join Game", scene.Join_or_Create_popup, scene, "Join_Game");
            Btn("Create Game", scene.Join_or_Create_popup, scene, "Create_Game");
            scene.Select_player_popup = Panel("Select Player Popup", null, "Select players");
            Btn("Select Partner", scene.Select_player_popup, scene, "Select_Partner");
            Btn("Play With Friends", scene.Select_player_popup, fb, "PlayWithFriends");
            Btn("Back To Multiplayer", scene.Select_player_popup, scene, "Back_from_Select_Player");
            // The partner panel is a child of Select Player, so it can show only while that popup
            // is active as well.
            scene.Select_Partner_GameObject = Panel("Select Partner Panel", scene.Select_player_popup, "Choose a partner");
            Btn("Partner Only", scene.Select_Partner_GameObject, fb, "playWithPatnerOnly");

            // Sliding popups (tweened to mid-screen) and the sign-in panels.
            scene.PopupFB = fb.PopupFB = Sliding("Not Logged In Popup", "Sign in with Facebook first", false);
            // Login Now repeats the Facebook Login button's FBlogin call with 2 but leaves out the
            // SceneChanging call.
            Btn("Login Now", scene.PopupFB, fb, "FBlogin", 2);
            // Unlike the other two sliding popups, this one starts active. It still sits at
            // OffScreen, so Hidden keeps it out of show until it is moved.
            fb.Popup = Sliding("Facebook Error Popup", "Could not reach Facebook", true);
            Btn("Stop Login", fb.Popup, fb, "StopFBAutoLogin");
            fb.PopupFBLogout = Sliding("Logout Popup", "Log out of Facebook?", false);
            Btn("Logout Yes", fb.PopupFBLogout, fb, "logoutFBConfirm");
            // The connecting panel is a plain root panel rather than a sliding one, and it starts
            // inactive.
            fb.connectingPanel = Panel("Connecting", null, "Connecting...");
            // Loading gets an Animator with no controller assigned.
            fb.loading = Obj("Loading", fb.connectingPanel).AddComponent<Animator>();

            // The exit popup starts active but off screen. Yes leaves through SceneChanging.Exit,
            // while No calls back into ExitGame.resetExit.
            exit.PopupExitGame = Sliding("Exit Popup", "Exit the game?", true);
            Btn("Yes", exit.PopupExitGame, scene, "Exit");
            Btn("No", exit.PopupExitGame, exit, "resetExit");

            // Free coins: the fill grows over 600 s, then a click collects 50.
            freeCoins coins = Obj("Free Coins").AddComponent<freeCoins>();
            // The fill, the collect button and the popup are children of Free Coins, so they share
            // its active state.
            coins.img = Picture("Free Coins Fill", coins.gameObject);
            Btn("Collect Free Coins", coins.gameObject, coins, "collect_coins");
            coins.coin_popup = Panel("Free Coins Popup", coins.gameObject, "Free coins are not ready yet");

            // The networked game's menu part: an invitation to a room carrying the player's id.
            networking net = Obj("Network").AddComponent<networking>();
            // The invitation is placed 400 units past the right edge, so Hidden (x > Screen.width)
            // treats it as not shown until it is moved on screen.
            net.newGameAvailable = Btn("New Game Available", net.gameObject, scene, "Join_Game_notRandom");
            net.newGameAvailable.transform.position = new Vector3(Screen.width + 400, Screen.height / 2, 0);
            net.noNetwork = Panel("No Network", net.gameObject, "No network");
            net.Max_CCU_gameobject = Panel("Max CCU Popup", net.gameObject, "The server is full");
            net.t = Label("Seat", net.gameObject);
            net.t1 = Label("Room", net.gameObject);
            net.playersName = new Text[4];
            // Fills indexes 0..3 with Player Name 1..4.
            for (int i = 0; i < 4; i++) net.playersName[i] = Label("Player Name " + (i + 1), net.gameObject);
            net.defaultImg = Blank("Default Picture");
        }

        /// <summary>
        /// Puts a city button at mid-screen shifted by dx and scales it evenly in x and y, with a z
        /// scale of 0. For example, New Delhi's dx of -53 places it at Screen.width / 2 - 53.
        /// </summary>
        static Button City(string name, SwipeFunctionMultiplayer row, SceneChanging scene, string method, float dx, float scale)
        {
            Button city = Btn(name, row.gameObject, scene, method);
            city.transform.position = new Vector3(Screen.width / 2 + dx, Screen.height / 2, 0);
            city.transform.localScale = new Vector3(scale, scale, 0);
            return city;
        }
    }
}
