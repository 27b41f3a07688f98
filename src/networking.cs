/*
 * Matches the local player to a Photon room and, once inside, spawns that player's networked
 * avatar and shares their profile picture and name. create picks a join path from stored
 * preferences. A failed join falls through to OnPhotonJoinRoomFailed or OnPhotonRandomJoinFailed,
 * which create a four-seat room and set iAmMaster. OnJoinedRoom uses the room's player count to
 * choose which of the prefabs p2 to p5 to instantiate, so a player's seat depends on join order.
 * Update then reads the other avatars every frame to fill the remaining profile slots relative to
 * the local seat, while a coroutine started in Start polls the room list and reveals
 * newGameAvailable when a room carrying the player's ID appears.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Derives from Photon.PunBehaviour, so PUN calls the overridden On... methods below as connection
/// and room events occur.
/// </summary>
public class networking : Photon.PunBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and readable without a reference; it is assigned
    /// on each OnJoinedRoom.
    /// </summary>
    public static Room currentRoom;
    public GameObject firstimage;
    /// <summary>
    /// Set false in Start and true once the lobby is joined.
    /// </summary>
    public bool flags;
    /// <summary>
    /// Each holds the avatar spawned for seats 1 to 4 in OnJoinedRoom; a single join sets only one
    /// of them.
    /// </summary>
    GameObject j, j2, j3, j4;
    public Text [] playersName;
    /// <summary>
    /// Written into name labels 1 to 3 in OnJoinedRoom and on every Update while p5(Clone) exists.
    /// </summary>
    public string p2name, p3name, p4name;
    /// <summary>
    /// Refreshed on every room-list update; create and WaitAndFindRoom call
    /// PhotonNetwork.GetRoomList directly instead.
    /// </summary>
    private RoomInfo[] roomsList;
    public Text t, t1;
    public Sprite defaultImg;
    public GameObject Max_CCU_gameobject;
    /// <summary>
    /// False until OnJoinedRoom has run; it decides whether a dropped connection shows the
    /// noNetwork panel.
    /// </summary>
    public bool isInGame;
    public GameObject noNetwork;
    /// <summary>
    /// True only when this client created the room after a failed join.
    /// </summary>
    public bool iAmMaster;
    public Button newGameAvailable;

    /// <summary>
    /// Chooses the join path from string preferences compared exactly with "true"; partner-only
    /// takes precedence over random. The partner-only branch and the default branch do the same
    /// work: each looks for a listed room whose name contains this player's FB_ID and otherwise
    /// joins the stored RoomName.
    /// </summary>
    public void create()
    {
        // Reset before each attempt, so it ends up true only if a failure callback goes on to
        // create a room.
        iAmMaster = false;

        if (PlayerPrefs.GetString("patnerOnly").Equals("true"))
        {

            Debug.Log("Room List: " + PhotonNetwork.GetRoomList().Length);
            foreach (RoomInfo game in PhotonNetwork.GetRoomList())
            {
                Debug.Log("Room Name: " + game.name + " " + game.playerCount + "/" + game.maxPlayers);

                // A room name is read as '?'-separated IDs, e.g. "a?b" gives ["a", "b"]; a name
                // with no '?' yields a single element, the whole name.
                String[] otherIds = game.name.Split('?');
                

                Debug.Log("My ID: " + PlayerPrefs.GetString("FB_ID"));
                for (int i = 0; i < otherIds.Length; i++)
                {
                    Debug.Log("Other ID: " + otherIds[i]);
                    // Exact, case-sensitive comparison; the first matching room wins, and the
                    // return skips the fallback join below.
                    if (otherIds[i].Equals(PlayerPrefs.GetString("FB_ID")))
                    {
                        PhotonNetwork.JoinRoom(game.name);
                        return;
                    }
                    


                }


            }
            // No listed room carries the ID, so try the stored name; if that room does not exist
            // the join fails and OnPhotonJoinRoomFailed creates it under the same name.
            PhotonNetwork.JoinRoom(PlayerPrefs.GetString("RoomName"));

            return;
        }

        else if (PlayerPrefs.GetString("isRandomGame").Equals("true"))
        {

            // Fails when no open room is available, after which OnPhotonRandomJoinFailed creates
            // one.
            PhotonNetwork.JoinRandomRoom();
        }

        else
        {
            
            // Same scan as the partner-only branch, using the same FB_ID preference.
            Debug.Log("Room List: " + PhotonNetwork.GetRoomList().Length);
            foreach (RoomInfo game in PhotonNetwork.GetRoomList())
            {
                Debug.Log("Room Name: " + game.name + " " + game.playerCount + "/" + game.maxPlayers);

                String[] otherIds = game.name.Split('?');
                

                Debug.Log("My ID: " + PlayerPrefs.GetString("FB_ID"));
                for (int i = 0; i < otherIds.Length; i++)
                {
                    Debug.Log("Other ID: " + otherIds[i]);
                    if (otherIds[i].Equals(PlayerPrefs.GetString("FB_ID")))
                    {
                        PhotonNetwork.JoinRoom(game.name);
                        return;
                    }

                }
            }
            PhotonNetwork.JoinRoom(PlayerPrefs.GetString("RoomName"));

            return;
        }
        
    }

    /// <summary>
    /// Runs for the component's lifetime from Start. While logged out it hides the button and
    /// checks again every 10 seconds. Once logged in it rescans the room list every 5 seconds for
    /// as long as the login lasts; if the login ends the second loop exits and the coroutine
    /// finishes without restarting.
    /// </summary>
    IEnumerator WaitAndFindRoom()
    {
        while (!FB.IsLoggedIn)
        {
            newGameAvailable.gameObject.SetActive(false);
            yield return new WaitForSeconds(10);
            Debug.Log("FB NOT LOG");
        }
        while (FB.IsLoggedIn)
        {

            Debug.Log("FB LOG lOG LOG");
            yield return new WaitForSeconds(5);
            foreach (RoomInfo game in PhotonNetwork.GetRoomList())
            {
                String[] otherIds = game.name.Split('?');
                for (int i = 0; i < otherIds.Length; i++)
                {
                    if (otherIds[i].Equals(PlayerPrefs.GetString("FB_ID")))
                    {
                        Debug.Log("GAME NAME in Coroutien: " + game.name);
                        // On each match the button is shown and tweened to x = Screen.width with a
                        // spring ease over 1.2 seconds; yield return null waits one frame, then
                        // scanning continues, so a room still listed triggers the tween again
                        // every 5-second round.
                        newGameAvailable.gameObject.SetActive(true);
                        iTween.MoveTo(newGameAvailable.gameObject, iTween.Hash("x" , Screen.width, "easetype", "spring", "time", 1.2));
                        yield return null;
                        
                    }



                }
            }

        }
    }
    

    /// <summary>
    /// Reached after a named join in create fails; it turns the miss into room creation.
    /// </summary>
    void OnPhotonJoinRoomFailed()
    {
        Debug.Log("OnPhotonJoinRoomFailed. ");


        // Four seats matches the four player-count branches in OnJoinedRoom.
        RoomOptions ro = new RoomOptions() { maxPlayers = 4 };

        Debug.Log("yeah");
        // Set before CreateRoom, so the flag is already true when OnJoinedRoom runs for the
        // creator.
        iAmMaster = true;
        // Uses the same name the fallback join tried, so a partner who later joins that name lands
        // in this room.
        PhotonNetwork.CreateRoom(PlayerPrefs.GetString("RoomName"), ro, null);
        return;
    }

    void OnPhotonRandomJoinFailed()
    {
        Debug.Log("OnPhotonRANDOMJoinRoomFailed. ");


        RoomOptions ro = new RoomOptions() { maxPlayers = 4 };

        Debug.Log("yeah");
        iAmMaster = true;
        // A null name lets the server assign a unique room name.
        PhotonNetwork.CreateRoom(null, ro, null);
        return;
    }

    public override void OnConnectionFail(DisconnectCause cause)
    {
        Debug.Log(cause);
        base.OnConnectionFail(cause);
        // The panel appears only after a room was joined; losses before that are just logged.
        if (isInGame)
        {
            noNetwork.SetActive(true);
            Debug.Log("You have lost the internet");

        }
    }
    public override void OnJoinedLobby()
    {
        Debug.Log("Connected to Lobby");
        flags = true;
    }
    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        base.OnFailedToConnectToPhoton(cause);
        Debug.Log("No connection    " + cause);
    }

    /// <summary>
    /// Shows the capacity popup and starts Popup_timer to hide it after 3 seconds.
    /// </summary>
    public override void OnPhotonMaxCccuReached()
    {
        Max_CCU_gameobject.SetActive(true);
        StartCoroutine(Popup_timer(true));
        

    }

    /// <summary>
    /// Runs on the joining client. playerCount already includes this client, so 1 means first to
    /// arrive; joining a room that holds two players gives 3, which spawns p4 and sends seat number
    /// 3.
    /// </summary>
    public override void OnJoinedRoom()
    {

        currentRoom = PhotonNetwork.room;
        Debug.Log(currentRoom.playerCount);
        Debug.Log(currentRoom);
        t1.text = currentRoom.ToString();
       
        // An object named TurnHandler carrying CardsLogicNetwork must exist in the scene when the
        // room is joined.
        CardsLogicNetwork cardsLogicNetwork = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
        if (currentRoom.playerCount == 1)
        {
            // PhotonNetwork.Instantiate loads the prefab by name from Resources and creates it for
            // every client in the room.
            j = PhotonNetwork.Instantiate("p2", new Vector3(0, 0, 0), Quaternion.identity, 0);
            if (j.GetComponent<PhotonView>().isMine)
            {
                Debug.Log("Hello");
                if (j.GetComponent<photonsview>() != null)
                {
                    if (FB.IsLoggedIn)
                    {
                        // Sets fbPicAlreadySet on the avatar before its picture is broadcast.
                        j.GetComponent<photonsview>().fbPicAlreadySet = 1;

                        // Slot 0 always shows the local player; slots 1 to 3 start at the default
                        // image until Update fills them from the other avatars.
                        cardsLogicNetwork.profiles[0].sprite = GameObject.Find("ButtonGameObject1").GetComponent<Image>().sprite;
                        cardsLogicNetwork.profiles[1].sprite = defaultImg;
                        cardsLogicNetwork.profiles[2].sprite = defaultImg;
                        cardsLogicNetwork.profiles[3].sprite = defaultImg;

                        String name = PlayerPrefs.GetString("name1");
                        Debug.Log(PlayerPrefs.GetString("name1"));
                        playersName[0].text = name;
                        playersName[1].text = p2name;
                        playersName[2].text = p3name;
                        playersName[3].text = p4name;

                        Debug.Log(name);
                        // The picture is taken from the GUITexture on ButtonGameObject1 and cast
                        // to Texture2D before PNG encoding.
                        Texture2D tempTexture = (Texture2D)GameObject.Find("ButtonGameObject1").GetComponent<GUITexture>().texture;
                        if (tempTexture != null)
                        {
                            // Must encode before sending. Safest to assume any Photon peer may have different format Texture2D.
                            // Use a compression level that the peers will understand.
                            byte[] encodedTexture = tempTexture.EncodeToPNG();

                            if (encodedTexture.Length > 0)
                            {
                                // AllBuffered makes the server keep this RPC and replay it to
                                // players who join later, so later seats still receive earlier
                                // pictures; the arguments are the PNG bytes, the seat number 1 and
                                // the name.
                                j.GetComponent<PhotonView>().RPC("ReceiveWebcamPNG", PhotonTargets.AllBuffered, encodedTexture, 1, name);
                            }
                            else
                            {
                                Debug.LogError("Bad length of bytes to send.");
                            }
                        }
                    }
                    else
                    {
                        // When not logged in, only slot 0 is reset and no picture or name is sent.
                        cardsLogicNetwork.profiles[0].sprite = defaultImg; 
                    }
                }

             
            }
        }


        else if (currentRoom.playerCount == 2)
        {
            j2 = PhotonNetwork.Instantiate("p3", new Vector3(0, 0, 0), Quaternion.identity, 0);
            if (j2.GetComponent<PhotonView>().isMine)
            {
                // Seats 2 to 4 show their view ID in t; seat 1 leaves t unchanged.
                t.text = j2.GetComponent<PhotonView>().viewID.ToString();
                if (j2.GetComponent<photonsview>() != null)
                {
                    if (FB.IsLoggedIn)
                    {
                        j2.GetComponent<photonsview>().fbPicAlreadySet = 1;
                        cardsLogicNetwork.profiles[0].sprite = GameObject.Find("ButtonGameObject1").GetComponent<Image>().sprite;
                        cardsLogicNetwork.profiles[1].sprite = defaultImg;
                        cardsLogicNetwork.profiles[2].sprite = defaultImg;
                        cardsLogicNetwork.profiles[3].sprite = defaultImg;

                        Texture2D tempTexture = (Texture2D)GameObject.Find("ButtonGameObject1").GetComponent<GUITexture>().texture;
                        if (tempTexture != null)
                        {
                            // Must encode before sending. Safest to assume any Photon peer may have different format Texture2D.
                            // Use a compression level that the peers will understand.
                            byte[] encodedTexture = tempTexture.EncodeToPNG();

                            // Each seat reads its own name key (name2, name3, name4). Unlike seat
                            // 1, these names are set only when a texture exists.
                            String name = PlayerPrefs.GetString("name2");

                            playersName[0].text = name;
                            playersName[1].text = p2name;
                            playersName[2].text = p3name;
                            playersName[3].text = p4name;

                            if (encodedTexture.Length > 0)
                            {
                                j2.GetComponent<PhotonView>().RPC("ReceiveWebcamPNG", PhotonTargets.AllBuffered, encodedTexture, 2, name);
                            }
                            else
                            {
                                Debug.LogError("Bad length of bytes to send.");
                            }
                        }
                    }
                    else
                    {
                        cardsLogicNetwork.profiles[0].sprite = defaultImg;
                    }
                }

            }
        }

        else if(currentRoom.playerCount == 3)
        {
            j3 = PhotonNetwork.Instantiate("p4", new Vector3(0, 0, 0), Quaternion.identity, 0);
            if (j3.GetComponent<PhotonView>().isMine)
            {
                t.text = j3.GetComponent<PhotonView>().viewID.ToString();
                if (j3.GetComponent<photonsview>() != null)
                {
                    if (FB.IsLoggedIn)
                    {
                        j3.GetComponent<photonsview>().fbPicAlreadySet = 1;

                        cardsLogicNetwork.profiles[0].sprite = GameObject.Find("ButtonGameObject1").GetComponent<Image>().sprite;
                        cardsLogicNetwork.profiles[1].sprite = defaultImg;
                        cardsLogicNetwork.profiles[2].sprite = defaultImg;
                        cardsLogicNetwork.profiles[3].sprite = defaultImg;

                        Texture2D tempTexture = (Texture2D)GameObject.Find("ButtonGameObject1").GetComponent<GUITexture>().texture;
                        if (tempTexture != null)
                        {
                            // Must encode before sending. Safest to assume any Photon peer may have different format Texture2D.
                            // Use a compression level that the peers will understand.
                            byte[] encodedTexture = tempTexture.EncodeToPNG();

                            String name = PlayerPrefs.GetString("name3");

                            playersName[0].text = name;
                            playersName[1].text = p2name;
                            playersName[2].text = p3name;
                            playersName[3].text = p4name;

                            if (encodedTexture.Length > 0)
                            {
                                j3.GetComponent<PhotonView>().RPC("ReceiveWebcamPNG", PhotonTargets.AllBuffered, encodedTexture, 3, name);
                            }
                            else
                            {
                                Debug.LogError("Bad length of bytes to send.");
                            }
                        }
                    }
                    else
                    {
                        cardsLogicNetwork.profiles[0].sprite = defaultImg;
                    }
                }

            }
        }

        else if (currentRoom.playerCount == 4)
        {

            // A count of 4 is the last seat, which fills the room.
            j4 = PhotonNetwork.Instantiate("p5", new Vector3(0, 0, 0), Quaternion.identity, 0);
            if (j4.GetComponent<PhotonView>().isMine)
            {
                t.text = j4.GetComponent<PhotonView>().viewID.ToString();
                if (j4.GetComponent<photonsview>() != null)
                {
                    if (FB.IsLoggedIn)
                    {
                        j4.GetComponent<photonsview>().fbPicAlreadySet = 1;

                        cardsLogicNetwork.profiles[0].sprite = GameObject.Find("ButtonGameObject1").GetComponent<Image>().sprite;
                        cardsLogicNetwork.profiles[1].sprite = defaultImg;
                        cardsLogicNetwork.profiles[2].sprite = defaultImg;
                        cardsLogicNetwork.profiles[3].sprite = defaultImg;

                        Texture2D tempTexture = (Texture2D)GameObject.Find("ButtonGameObject1").GetComponent<GUITexture>().texture;
                        if (tempTexture != null)
                        {
                            // Must encode before sending. Safest to assume any Photon peer may have different format Texture2D.
                            // Use a compression level that the peers will understand.
                            byte[] encodedTexture = tempTexture.EncodeToPNG();

                            String name = PlayerPrefs.GetString("name4");

                            playersName[0].text = name;
                            playersName[1].text = p2name;
                            playersName[2].text = p3name;
                            playersName[3].text = p4name;

                            if (encodedTexture.Length > 0)
                            {
                                j4.GetComponent<PhotonView>().RPC("ReceiveWebcamPNG", PhotonTargets.AllBuffered, encodedTexture, 4, name);
                            }
                            else
                            {
                                Debug.LogError("Bad length of bytes to send.");
                            }
                        }
                    }
                    else
                    {
                        cardsLogicNetwork.profiles[0].sprite = defaultImg;
                    }
                }

            }
        }
        // Set whichever branch ran, including a count outside 1 to 4 where no avatar is spawned.
        isInGame = true;
        Debug.Log("Connected to Room");
    }

    public override void OnReceivedRoomListUpdate()
    {
        // Keeps the latest lobby listing whenever PUN reports a change.
        roomsList = PhotonNetwork.GetRoomList();
    
    }
    void Start()
    {
        isInGame = false;
        flags = false;
        noNetwork.SetActive(false);
        // Card travels in RPCs (NetworkBroadcasting), and Photon sends a class only once it is
        // registered as a custom type; a second registration is refused and changes nothing.
        PhotonPeer.RegisterType(typeof(Card), (byte)'C', o => { Card c = (Card)o; return Encoding.UTF8.GetBytes(c.suit + "," + c.number + "," + c.status + "," + c.index); },
            b => { String[] f = Encoding.UTF8.GetString(b).Split(','); return new Card(int.Parse(f[0]), int.Parse(f[1]), bool.Parse(f[2]), int.Parse(f[3])); });
        // Started by name, so StopCoroutine("WaitAndFindRoom") can stop it.
        StartCoroutine("WaitAndFindRoom");
    }

    /// <summary>
    /// Hides the capacity popup 3 seconds after OnPhotonMaxCccuReached shows it.
    /// </summary>
    IEnumerator Popup_timer(bool input)
    {
        yield return new WaitForSeconds(3f);
        Max_CCU_gameobject.SetActive(false);

    }
  

   

    // Update is called once per frame
    void Update()
    {

        // Each block finds the avatar this client owns by its clone name and fills slots 1 to 3
        // with the other seats in rotating order, so every client sees the others in the same
        // cycle starting after itself; for example, a local p4 gives slot 1 = p5, slot 2 = p2,
        // slot 3 = p3.
        if (FB.IsLoggedIn)
        {
            // Unity appends "(Clone)" to instantiated objects, so these names match the avatars
            // spawned in OnJoinedRoom.
            if (GameObject.Find("p2(Clone)") != null && GameObject.Find("p2(Clone)").GetComponent<PhotonView>().isMine)
            {
                CardsLogicNetwork cardsLogicNetwork = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
                if (GameObject.Find("p3(Clone)") != null)
                {
                    // Copies whatever sprite the other avatar's Image holds at this moment, so a
                    // picture shows up on the first frame after it is set.
                    cardsLogicNetwork.profiles[1].sprite = GameObject.Find("p3(Clone)").GetComponent<Image>().sprite;
                }
                if (GameObject.Find("p4(Clone)") != null)
                {
                    cardsLogicNetwork.profiles[2].sprite = GameObject.Find("p4(Clone)").GetComponent<Image>().sprite;
                }
                if (GameObject.Find("p5(Clone)") != null)
                {
                    cardsLogicNetwork.profiles[3].sprite = GameObject.Find("p5(Clone)").GetComponent<Image>().sprite;
                }

            }

            if (GameObject.Find("p3(Clone)") != null && GameObject.Find("p3(Clone)").GetComponent<PhotonView>().isMine)
            {
                CardsLogicNetwork cardsLogicNetwork = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
                if (GameObject.Find("p4(Clone)") != null)
                {
                    cardsLogicNetwork.profiles[1].sprite = GameObject.Find("p4(Clone)").GetComponent<Image>().sprite;
                }
                if (GameObject.Find("p5(Clone)") != null)
                {
                    cardsLogicNetwork.profiles[2].sprite = GameObject.Find("p5(Clone)").GetComponent<Image>().sprite;
                }
                if (GameObject.Find("p2(Clone)") != null)
                {
                    cardsLogicNetwork.profiles[3].sprite = GameObject.Find("p2(Clone)").GetComponent<Image>().sprite;
                }

            }

            if (GameObject.Find("p4(Clone)") != null && GameObject.Find("p4(Clone)").GetComponent<PhotonView>().isMine)
            {
                CardsLogicNetwork cardsLogicNetwork = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
                if (GameObject.Find("p5(Clone)") != null)
                {
                    cardsLogicNetwork.profiles[1].sprite = GameObject.Find("p5(Clone)").GetComponent<Image>().sprite;
                }
                if (GameObject.Find("p2(Clone)") != null)
                {
                    cardsLogicNetwork.profiles[2].sprite = GameObject.Find("p2(Clone)").GetComponent<Image>().sprite;
                }
                if (GameObject.Find("p3(Clone)") != null)
                {
                    cardsLogicNetwork.profiles[3].sprite = GameObject.Find("p3(Clone)").GetComponent<Image>().sprite;
                }
                
            }

            // Unlike the blocks above, this one also rewrites name labels 1 to 3 whenever
            // p5(Clone) exists, whoever owns it.
            if (GameObject.Find("p5(Clone)") != null)
            {


                if (GameObject.Find("p5(Clone)").GetComponent<PhotonView>().isMine)
                {

                    CardsLogicNetwork cardsLogicNetwork = GameObject.Find("TurnHandler").GetComponent<CardsLogicNetwork>();
                    if (GameObject.Find("p2(Clone)") != null)
                    {
                        cardsLogicNetwork.profiles[1].sprite = GameObject.Find("p2(Clone)").GetComponent<Image>().sprite;
                    }
                    if (GameObject.Find("p3(Clone)") != null)
                    {
                        cardsLogicNetwork.profiles[2].sprite = GameObject.Find("p3(Clone)").GetComponent<Image>().sprite;
                    }
                    if (GameObject.Find("p4(Clone)") != null)
                    {
                        cardsLogicNetwork.profiles[3].sprite = GameObject.Find("p4(Clone)").GetComponent<Image>().sprite;
                    }

                }

                // Label 0 is left as OnJoinedRoom set it; only the other three are refreshed.
                playersName[1].text = p2name;
                playersName[2].text = p3name;
                playersName[3].text = p4name;

            }
            
        }
    }
}
