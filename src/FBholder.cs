/*
 * Runs the menu's Facebook session and friend-invite flow. On Awake it resets the player names and
 * starts a login when the saved "FBSession" flag is "true". Login first checks connectivity in a
 * coroutine that reads a page in the background and looks for a marker. It then connects Photon if
 * needed and calls FB.Init, whose callback either shows the logged-in menus or asks FB.Login. The
 * profile callbacks fill the UI and PlayerPrefs. The friend flow resets the partner and challenger
 * slots to "0" and lists the friends; InviteAFriend fills the slots in order, and
 * onChallengeClicked sends an app request whose callback hands off to SceneChanging through
 * PlayerPrefs strings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net.NetworkInformation;
using System.Net;


public class FBholder : MonoBehaviour
{
    public Text scoreDisplayText;
    public GameObject IsLoggedInObject;
    public GameObject IsNotLoggedInObject;
    public GameObject friendScrollList;
    public GameObject friendEnrtyPanel;
    public Text InviteText;
    public GameObject Multiplayer_Gameobject, Main_Menu_Object, When_Logged_in, PlayWithFriends_gameobject;
    public GameObject friendEntryPrefab;

    public GameObject top_bar;
    public Text coinText;
    //profile details
    public GameObject FBUsername;
    public Image guest_pic;
    public GameObject j;
    public Image s;
    /// <summary>
    /// Flat string map built by Util.DeserializeJSONProfile; DealWithUsername reads its "id",
    /// "first_name" and "last_name" keys.
    /// </summary>
    private Dictionary<string, string> profile;
    private List<object> friendsDictionary;
    private List<object> scoreList;


    //Canvas Popup references
    public GameObject Popup;        //Favebook access Error popup
    public GameObject PopupFB;        //Not logged In popup
    public GameObject PopupFBLogout;    //LogOut popup
    public GameObject is_Not_LoggedIn;
    public GameObject is_LoggedIn;

    private int login_for_first_time;

    public Animator loading;    //loading when facebook post is happending process
    public GameObject connectingPanel;
    private bool connection;  

    public List<GameObject> friends = new List<GameObject>();

    public Image statsProfilePic;
    public Text statsUserName;

    public static Text test1;

    /// <summary>
    /// "0" marks an empty slot: InviteAFriend fills PatnerId, then Challenger1, then Challenger2 by
    /// testing each against "0", and resetPlayers and playWithPatnerOnly set all three back to "0".
    /// </summary>
    public string PatnerId =  "0";
    public string Challenger1 = "0";
    public string Challenger2 = "0";

    /// <summary>
    /// Recipient array for onChallengeClicked: one id in partner-only mode, three ids otherwise.
    /// </summary>
    private string[] ids;

    public GameObject fbLogin_button, fbLogout_button;
   
    //To check Connectivity
    private bool connect;
    private static Facebook.FacebookDelegate be;

    private void Awake()
    {
        connection = false;
        connectingPanel.SetActive(false);
        // The guest picture stays on j until DealWithProfilePicture replaces it with the Facebook
        // picture.
        j.GetComponent<Image>().sprite = guest_pic.sprite;
        PlayerPrefs.SetString("Scene", "Menu");
        // Leaving any open Photon room means the menu never starts while still inside a game room.
        if (PhotonNetwork.inRoom) PhotonNetwork.LeaveRoom();

        // Default seat names; after login DealWithUsername overwrites all four with the Facebook
        // first name.
        PlayerPrefs.SetString("name1", "Player 1");
        PlayerPrefs.SetString("name2", "Player 2");
        PlayerPrefs.SetString("name3", "Player 3");
        PlayerPrefs.SetString("name4", "Player 4");
        // Connected only reports device reachability; the login decision itself comes from
        // checkInternetConnection.
        Debug.Log(Connected);
        // Auto-login: AuthCallback sets FBSession to "true" only on success, and failure, logout
        // and StopFBAutoLogin set it to "false"; an unset key reads as an empty string, so no
        // login starts. Value 1 skips the popup slide that value 2 triggers.
        if (PlayerPrefs.GetString("FBSession").Equals("true"))
        {
            FBlogin(1);
        }
        
    }

    /// <summary>
    /// Blocking HTTP GET that returns the first 80 characters of a 2xx response body, or "" for any
    /// other status or any exception; checkInternetConnection runs it on a Task so the frame loop
    /// keeps going.
    /// </summary>
    public string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(resource);
        try
        {
            using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse())
            {
                // Status 200 through 298 counts as success. Any other status leaves html empty,
                // and GetResponse's own exceptions fall to the catch below.
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document
                        char[] cs = new char[80];
                        // One Read may fill fewer than 80 slots; the unfilled ones stay '\0' and
                        // are still appended, so a 2xx result is always 80 characters long.
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return "";
        }
        return html;
    }

    /// <summary>
    /// Waits for a WWW fetch, then polls a background Task until it finishes, and calls action
    /// exactly once with true or false.
    /// </summary>
    IEnumerator checkInternetConnection(Action<bool> action) {
        WWW www = new WWW("http://www.bing.com");
        yield return www;
        var request = System.Threading.Tasks.Task.Run(() => GetHtmlFromUri("http://google.com"));
        while (!request.IsCompleted) yield return null;
        string HtmlText = request.Result;
        // Both failure paths of GetHtmlFromUri, a non-2xx status and an exception, arrive here as
        // an empty string.
        if (HtmlText == "")
        {
            //No connection
            action(false);
            Debug.Log("no connection");
        }
        else if (!HtmlText.Contains("schema.org/WebPage"))
        {
            //Redirecting since the beginning of googles html contains 
            //that phrase and it was not found
            action(false);
            Debug.Log("no connection");
        }
        else
        {
            //success
            action(true);
            Debug.Log("connection yes hai");
        }
    }

    /// <summary>
    /// FB.Init callback: a session that is already logged in goes straight to the logged-in menus;
    /// otherwise FBlogin1 opens the Facebook login prompt.
    /// </summary>
    private void SetInit() {
        Debug.Log("FB Init done.");
        if (FB.IsLoggedIn) {
            DealWithFBMenues(true);
            Debug.Log("FB Logged In");
            top_bar.SetActive(true);
            Debug.Log("from fb login, count of players: " + PhotonNetwork.countOfPlayers);
            DealWithFBMenues(true);
        }
        else {
            Debug.Log("Not logged in");
            FBlogin1();
        }
    }



    /// <summary>
    /// Called when the Facebook overlay hides or shows the game; setting timeScale to 0 freezes
    /// time-based updates until the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown) {
        if (!isGameShown) {
            // pause game without dimming the screen
            Time.timeScale = 0;
        }
        else {
            Time.timeScale = 1;
        }
    }

    IEnumerator Popup_timer(float timer, bool isConnected)
    {
        
        yield return new WaitForSeconds(timer);
        
    }

    /// <summary>
    /// Shows the connecting panel and loading animation. DealWithProfilePicture,
    /// DealWithFBMenues(false), appRequestCallback or StopFBAutoLogin hide them later. Only
    /// buttonValue 2 slides Popup in when the connection check succeeds.
    /// </summary>
    public void FBlogin(int buttonValue)
    {
        PopupFB.SetActive(false);
        connectingPanel.SetActive(true);
        loading.SetBool("isLoading", true);

        StartCoroutine(checkInternetConnection((isConnected) => {
            // handle connection status here
            Debug.Log(isConnected);

            if (isConnected)
            {
                if (buttonValue == 2)
                    iTween.MoveTo(Popup, iTween.Hash("y", Screen.height / 2, "easetype", "spring", "time", 1.2f));

                // "0.1" is the game version passed to Photon, which keeps clients of different
                // versions apart; this connect is issued before FB.Init.
                if (!PhotonNetwork.connected)
                    PhotonNetwork.ConnectUsingSettings("0.1");
                FB.Init(SetInit, OnHideUnity);
                StartCoroutine(Popup_timer(3, true));
                Debug.Log("Hello");
            }
            else
            {
                StartCoroutine(Popup_timer(1, false));
                Popup.SetActive(true);
                // Offline path: Popup is enabled and slid to the screen's vertical centre with a
                // spring ease over 1.2 seconds.
                iTween.MoveTo(Popup, iTween.Hash("y", Screen.height / 2, "easetype", "spring", "time", 1.2f));
            }
        }));

    }

    public void FBlogin1()
    {
        // Requests email, publish_actions and user_friends as a comma-separated list; the outcome
        // arrives in AuthCallback.
        FB.Login("email, publish_actions, user_friends", AuthCallback);
    }

    void AuthCallback(FBResult result)
    {
        // Persisting FBSession here means the next Awake auto-logs in only after a login that
        // succeeded.
        if (FB.IsLoggedIn)
        {
            PlayerPrefs.SetString("FBSession", "true");
            Debug.Log("FB login worked!");
            Popup.SetActive(false);
            top_bar.SetActive(true);
            Debug.Log("from fb login, count of players: " + PhotonNetwork.countOfPlayers);
            DealWithFBMenues(true);
        }
        else
        {
            PlayerPrefs.SetString("FBSession", "false");
            Debug.Log("FB Login fail");
            DealWithFBMenues(false);
        }
    }

    void DealWithFBMenues(bool isLoggedIn)
    {
        // The logged-in branch swaps the login and logout buttons and fires two independent Graph
        // requests, so the name and picture callbacks may arrive in either order.
        if (isLoggedIn)
        {
            fbLogin_button.SetActive(false);
            fbLogout_button.SetActive(true);
            IsLoggedInObject.SetActive(true);
            IsNotLoggedInObject.SetActive(false);
            When_Logged_in.SetActive(true);
            // Asks only for the id, first_name and last_name fields that DealWithUsername reads.
            FB.API("/me?fields=id,first_name,last_name", HttpMethod.GET, DealWithUsername);
            FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, DealWithProfilePicture);
        }
        else
        {
            IsLoggedInObject.SetActive(false);
            IsNotLoggedInObject.SetActive(true);
            guest_pic.enabled = true;
            When_Logged_in.SetActive(true);
            connectingPanel.SetActive(false);
        }
    }

    void DealWithProfilePicture(FBResult result)
    {
        // On error it re-issues the same request with itself as the callback, so it keeps asking
        // until one request succeeds.
        if (result.Error != null)
        {
            Debug.LogError("Error with profile picture");
            FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, DealWithProfilePicture);
            return;
        }

        var image = guest_pic.GetComponent<UnityEngine.UI.Image>();
        // The sprite rect matches the 128x128 size requested in the picture URL, with the pivot at
        // the bottom-left corner.
        image.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2(0, 0));
        // The same texture feeds j's GUITexture and Image and the stats picture, so every profile
        // image shows the same picture.
        j.GetComponent<GUITexture>().texture = result.Texture;
        j.GetComponent<Image>().sprite = image.sprite;
        statsProfilePic.sprite = image.sprite;
        connectingPanel.SetActive(false);
        loading.SetBool("isLoading", false);
        
    }

    private static bool Connected 
    {
        get
        {
            // True only for LAN or carrier-data reachability; this shows a network route exists
            // but contacts no server, and the setter discards any value.
            return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
        }
        set
        {
        }
    }

    void DealWithUsername(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("problem with getting username");
            FB.API("/me?fields=id,first_name,last_name", HttpMethod.GET, DealWithUsername);
            return;
        }

        Debug.Log("id: " + result.Text);

        profile = Util.DeserializeJSONProfile(result.Text);
        var usernameText = FBUsername.GetComponent<Text>();
        usernameText.text = profile["first_name"];
        // Stores the Facebook id in PlayerPrefs before raising the static PlayerStats.updateStats
        // flag.
        PlayerPrefs.SetString("FB_ID",profile["id"].ToString());
        PlayerStats.updateStats = true;
        Debug.Log(true);
        foreach (KeyValuePair <string , string> entry in profile)
        {
                Debug.Log("enter room : " + entry.Key + " " + entry.Value);
        }
        // Full name for the stats panel, while the menu label shows only the first name.
        statsUserName.text = profile["first_name"]+" "+profile["last_name"];

        // All four seat names become the logged-in user's first name, replacing the "Player N"
        // defaults set in Awake.
        PlayerPrefs.SetString("name1", usernameText.text);
        PlayerPrefs.SetString("name2", usernameText.text);
        PlayerPrefs.SetString("name3", usernameText.text);
        PlayerPrefs.SetString("name4", usernameText.text);
    }

    public void Get_Scores()
    {
        FB.API("/app/scores?fields=score", HttpMethod.GET, DealWithScore);
    }

    /// <summary>
    /// Clears the score text and the list's children, then for each score entry appends a line and
    /// builds a panel. For example, {user:{name:"A",id:"1"},score:10} appends "\nA - 10. ".
    /// </summary>
    void DealWithScore(FBResult result)
    {
        Debug.Log("All FB Friends Data: " + result.Text);
        scoreDisplayText.text = string.Empty;

        scoreList = Util.DeserializeScores(result.Text);

        var usernameText = FBUsername.GetComponent<Text>();

        // Destroy is deferred to the end of the frame, so removing children while walking the
        // transform doesn't disturb this loop.
        foreach (Transform ob in friendScrollList.transform)
        {
            UnityEngine.Object.Destroy(ob.gameObject);
        }
        foreach (var item in scoreList)
        {
            //get the user that holds the score
            var entry = (Dictionary<string, object>)item;
            var user = (Dictionary<string, object>)entry["user"];

            scoreDisplayText.text += "\n" + user["name"] + " - " + entry["score"] + ". ";

            GameObject entryObj = Instantiate(friendEnrtyPanel);
            entryObj.transform.parent = friendScrollList.transform;
            var username = entryObj.transform.Find("username");
            var usernameText1 = username.GetComponent<Text>();
            usernameText1.text = user["name"].ToString();

            var id = entryObj.transform.Find("id");
            var idText = id.GetComponent<Text>();
            idText.text = user["id"].ToString();

            var userDp = entryObj.transform.Find("dp");
            var FriendAvatar = userDp.GetComponent<Image>();
            // FriendAvatar is declared inside the loop, so each picture callback sets the avatar
            // of its own entry even when responses arrive out of order.
            FB.API(Util.GetPictureURL(user["id"].ToString(), 128, 128), HttpMethod.GET, delegate (FBResult pictureResult)
            {
                if (pictureResult.Error != null)
                {
                    Debug.Log(pictureResult.Error);
                }
                else
                {
                    var image = FriendAvatar;
                    image.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, 128, 128), new Vector2(0, 0));
                }
            });
        }
    }

    public void Set_Scores()
    {
        Dictionary<string, string> query = new Dictionary<string, string>();
        // Posts to /me/Scores, and the callback discards the response.
        FB.API("/me/Scores", HttpMethod.POST, delegate (FBResult result)
        {
        }, query);
    }
    

    public void onAddNewFriends()
    {
        FB.AppRequest(
            "Come and Join me, I need your help",
            null,
            null,
            null,
            null,
            "data ",
            "Invite your friends to join you",
            appRequestCallback2
        );
    }
    
    /// <summary>
    /// Only logs whether the invite dialog was cancelled or sent; "cancelled" is checked before
    /// "request", and the values read into obj are not used.
    /// </summary>
    void appRequestCallback2(FBResult result)
    {
        Debug.Log("appRequestCallback2");
        if (result != null)
        {
            var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;
            object obj = 0;
            if (responseObject.TryGetValue("cancelled", out obj))
            {
                Debug.Log("Request cancelled");
            } else if (responseObject.TryGetValue("request", out obj)) {
                Debug.Log("Request sent");
            }
        }
    }

    /// <summary>
    /// Sends the app request to the given ids and keeps the loading overlay up until
    /// appRequestCallback reports cancel or send.
    /// </summary>
    public void onChallengeClicked(string[] arrId)
    {
        connectingPanel.SetActive(true);
        loading.SetBool("isLoading", true);
        FB.AppRequest(
               "Come and Join me, waiting for you",
               null,
               null,
               arrId,
               "data",
               "Join my room",
               appRequestCallback
           );
    }

    void appRequestCallback(FBResult result)
    {
        Debug.Log("appRequestCallback");
        if (result != null)
        {
            var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;
            object obj = 0;
            if (responseObject.TryGetValue("cancelled", out obj))
            {
                Debug.Log("Request cancelled");
                connectingPanel.SetActive(false);
                loading.SetBool("isLoading", false);
            }
            else if (responseObject.TryGetValue("request", out obj))
            {
                Debug.Log("Request sent");
                connectingPanel.SetActive(false);
                

                // Once the request is sent the game is joined through the SceneChanging component
                // on the object named ButtonGameObject1. The saved patnerOnly flag picks the
                // partner-only join or the non-random join.
                loading.SetBool("isLoading", false);
                //if Invite is done for PatnerOnly
                if (PlayerPrefs.GetString("patnerOnly").Equals("true"))
                {
                    GameObject.Find("ButtonGameObject1").GetComponent<SceneChanging>().Join_Game_patnerOnly();  //for patner only==> call this function
                }
                else
                    GameObject.Find("ButtonGameObject1").GetComponent<SceneChanging>().Join_Game_notRandom();
                
            }
        }
    }

    /// <summary>
    /// Swaps to the play-with-friends panels, then requests /me/friends, which DealWithFriends
    /// turns into list entries.
    /// </summary>
    public void FriendList()
    {

        Multiplayer_Gameobject.SetActive(false);
        Main_Menu_Object.SetActive(true);
        PlayWithFriends_gameobject.SetActive(true);
        When_Logged_in.SetActive(false);
        FB.API("/me/friends", HttpMethod.GET, DealWithFriends);
    }

    void DealWithFriends(FBResult result)
    {
        Debug.Log("friends: " + result.Text);
        // Expects a JSON object whose "data" array holds friend objects; getDataValueForKey turns
        // a missing "id" or "name" into an empty string.
        var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;
        List<object> list = new List<object>() { };
        list = (List<object>)responseObject["data"];
        int _friendCount = list.Count;
        Debug.Log("Found friends on FB, _friendCount ... " + _friendCount);

        foreach (Transform ob in friendScrollList.transform)
        {
            UnityEngine.Object.Destroy(ob.gameObject);
        }

        List<string> usingRoomFriends = new List<string>();

        for (int i = 0; i < _friendCount; i++)
        {
            var friend = getDataValueForKey((Dictionary<string, object>)list[i], "id");
            var friendName = getDataValueForKey((Dictionary<string, object>)list[i], "name");

            Debug.Log(i + "/" + _friendCount + " " + friend + " " + friendName);
           
            GameObject entry = Instantiate(friendEnrtyPanel);
            entry.transform.parent = friendScrollList.transform;
            var username = entry.transform.Find("username");
            var rankName = entry.transform.Find("rank_name");
            var totalWinnings = entry.transform.Find("total_winnings");
            var rankNumber = entry.transform.Find("rank_number");
            var userDp = entry.transform.Find("dp");
            var usernameText1 = username.GetComponent<Text>();
            var rankName_Text = rankName.GetComponent<Text>();
            var totalWinnings_Text = totalWinnings.GetComponent<Text>();
            var rankNumber_Text = rankNumber.GetComponent<Text>();
            var UserAvatar = userDp.GetComponent<Image>();
            // UserAvatar is a per-iteration local, so each asynchronous picture lands on its own
            // friend entry.
            FB.API(Util.GetPictureURL(friend.ToString(), 128, 128), HttpMethod.GET, delegate (FBResult pictureResult)
            {
                if (pictureResult.Error != null)
                {
                    Debug.Log(pictureResult.Error);
                }
                else
                {
                    Debug.Log("else");
                    var image = UserAvatar;
                    image.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, 128, 128), new Vector2(0, 0));
                }
            });


            var id = entry.transform.Find("id");
            var idText = id.GetComponent<Text>();
            idText.text = friend.ToString();

            //temp
            int num = UnityEngine.Random.Range(3,60);
            int totalWinnings_number = UnityEngine.Random.Range(283,4568);
            int rankNumber_number = UnityEngine.Random.Range(2987, 28764);

            usernameText1.text = friendName;
            totalWinnings_Text.text = rankNumber_number.ToString();
            rankNumber_Text.text = num.ToString();

            usingRoomFriends.Add(friend);

        }
    }

    /// <summary>
    /// Returns the value cast to string when the key exists, otherwise an empty string.
    /// </summary>
    string getDataValueForKey(Dictionary<string, object> dict, string key)
    {
        object dataValue;
        if (dict.TryGetValue(key, out dataValue))
        {
            return (string)dataValue;
        }
        else
            return string.Empty;
    }

    /// <summary>
    /// Receives the id Text of the clicked entry and hides that entry, so a friend can't fill two
    /// slots. The first click fills PatnerId; in partner-only mode that one id is sent at once.
    /// Otherwise the second click fills Challenger1 and the third fills Challenger2 and sends all
    /// three.
    /// </summary>
    public void InviteAFriend(Text userId)
    {
        Debug.Log("Invite A Friend: called: " + userId.text);

        if (PatnerId.Equals("0") )
        {
            PatnerId = userId.text;
            InviteText.text = "Select Opponents";
            userId.transform.parent.gameObject.SetActive(false);


            //if user clicks  patner only
            if (PlayerPrefs.GetString("patnerOnly").Equals("true"))
            {
                InviteText.text = "Choose Patner";
                Debug.Log("Choose Patner only called");
                // Joins the three slots with '?': choosing partner "11" here gives "11?0?0", since
                // both challengers are still "0".
                PlayerPrefs.SetString("RoomName",PatnerId + "?" + Challenger1 + "?" + Challenger2);

                ids = new string[] { PatnerId};

                PlayerPrefs.SetString("PatnerId", PatnerId);

                 onChallengeClicked(ids);
            }
            
            
        }
            
        else if (Challenger1.Equals("0"))
        {
            Challenger1 = userId.text;
            userId.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            Challenger2 = userId.text;
            userId.transform.parent.gameObject.SetActive(false);

            PlayerPrefs.SetString("isRandomGame","false");
            // For clicks on ids "11", "22" and "33" this stores "11?22?33" and sends the request
            // to all three.
            PlayerPrefs.SetString("RoomName",PatnerId + "?" + Challenger1 + "?" + Challenger2);

            ids = new string[] { PatnerId, Challenger1, Challenger2 };

            PlayerPrefs.SetString("PatnerId", PatnerId);
            PlayerPrefs.SetString("Challenger1", Challenger1);
            PlayerPrefs.SetString("Challenger2", Challenger2);

            //send the list of ids only to selected friends
            onChallengeClicked(ids);

        }
    }

    public void PlayWithFriends()
    {
        PlayerPrefs.SetString("room_selected", "friends_room");
        resetPlayers();
    }

    /// <summary>
    /// Requires a Facebook login and otherwise slides in PopupFB. It resets the slots to "0" and
    /// clears patnerOnly, so InviteAFriend starts from the partner and then asks for two
    /// challengers.
    /// </summary>
    public void resetPlayers()
    {
        if(!FB.IsLoggedIn)
        {
            PopupFB.SetActive(true);
            iTween.MoveTo(PopupFB, iTween.Hash("y", Screen.height / 2, "easetype", "spring", "time", 1.2f));
            return;
        }
        PatnerId =  "0";
        Challenger1 = "0";
        Challenger2 = "0";
        InviteText.text = "Chose a Partner";
        PlayerPrefs.SetString("patnerOnly","false");
        FriendList();
    }

    /// <summary>
    /// Same as resetPlayers but sets patnerOnly to "true", so InviteAFriend sends the request after
    /// the first pick.
    /// </summary>
    public void playWithPatnerOnly()
    {
        if(!FB.IsLoggedIn)
        {
            PopupFB.SetActive(true);
            iTween.MoveTo(PopupFB, iTween.Hash("y", Screen.height / 2, "easetype", "spring", "time", 1.2f));
            return;
        }
        PatnerId = "0";
        Challenger1 = "0";
        Challenger2 = "0";
        InviteText.text = "Chose a Partner";
        PlayerPrefs.SetString("patnerOnly","true");
        FriendList();
    }
    
    /// <summary>
    /// Only shows the logout confirmation popup; logoutFBConfirm performs the logout.
    /// </summary>
    public void logoutFB()
    {
        if (FB.IsLoggedIn)
        {
            PopupFBLogout.SetActive(true);
            iTween.MoveTo(PopupFBLogout, iTween.Hash("y", Screen.height / 2, "easetype", "spring", "time", 1.2f));

            
            
        }
    }

    public void logoutFBConfirm()
    {
        FB.Logout();
        if (!FB.IsLoggedIn)
        {
            PlayerPrefs.SetString("FBSession", "false");
            Debug.Log("FB is LOGOUT now.");

            fbLogin_button.SetActive(true);
            fbLogout_button.SetActive(false);

            // Reloading the current level runs Awake again, and with FBSession now "false" no
            // auto-login starts.
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    /// <summary>
    /// Clears the saved session flag so the next Awake won't auto-login, then hides the popup and
    /// the loading overlay.
    /// </summary>
    public void StopFBAutoLogin()
    {
        PlayerPrefs.SetString("FBSession", "false");
        Popup.SetActive(false);
        connectingPanel.SetActive(false);
        loading.SetBool("isLoading", false);
    }
}
