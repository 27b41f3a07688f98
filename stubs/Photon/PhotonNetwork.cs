// Stand-in for the networking client library's PhotonNetwork: connects over TCP to the relay
// (stubs/PhotonServer) named by the setting PHOTON_SERVER (host:port, default 127.0.0.1:5055),
// matches rooms through its lobby, instantiates networked objects on every client and carries RPCs.
// Replies arrive on a background thread and are handled on the main thread (Engine.Post), where the
// callbacks reach every active behaviour by method name, as the library's messages do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class PhotonNetwork
{
    static TcpClient tcp;
    static RoomInfo[] rooms = new RoomInfo[0];
    static readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
    static int viewCount;
    internal static int actor;

    public static bool connected { get; private set; }
    public static Room room { get; private set; }
    public static bool inRoom { get { return room != null; } }
    public static int countOfPlayers { get; private set; }
    internal static double time { get { return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds; } }

    public static RoomInfo[] GetRoomList() { return rooms; }

    public static void LoadLevel(string name) { Application.LoadLevel(name); }

    /// <summary>Connects in the background; OnJoinedLobby follows, or OnFailedToConnectToPhoton.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (tcp != null) { Debug.LogWarning("ConnectUsingSettings() failed: already connecting or connected."); return false; }
        string[] server = (Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "127.0.0.1:5055").Split(':');
        TcpClient client = tcp = new TcpClient();
        new Thread(() =>
        {
            try { client.Connect(server[0], int.Parse(server[1])); }
            catch (Exception) { Engine.Post(() => { tcp = null; Callback("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect); }); return; }
            DisconnectCause cause = DisconnectCause.DisconnectByServer;
            try { for (byte[] m; (m = Wire.Receive(client.GetStream())) != null;) { byte[] message = m; Engine.Post(() => Handle(message)); } }
            catch (Exception) { cause = DisconnectCause.InternalReceiveException; }
            Engine.Post(() => Lost(cause));
        }) { IsBackground = true }.Start();
        return true;
    }

    public static bool JoinRoom(string roomName) { return Request(Wire.Join, w => w.Write(roomName)); }

    public static bool JoinRandomRoom() { return Request(Wire.JoinRandom, null); }

    /// <summary>A null name lets the relay pick a unique one.</summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        return Request(Wire.Create, w => { w.Write(roomName ?? ""); w.Write(roomOptions == null ? 0 : roomOptions.maxPlayers); });
    }

    /// <summary>Out of the room: the others see this player's objects go, its own networked objects
    /// are destroyed, and the relay's room list follows, as in the lobby.</summary>
    public static bool LeaveRoom()
    {
        if (!inRoom) return false;
        Send(Wire.Leave, null);
        OutOfRoom();
        return true;
    }

    /// <summary>Its networked objects destroyed, the client is in no room.</summary>
    static void OutOfRoom()
    {
        if (inRoom) DestroyViews(0);
        room = null;
        actor = 0;
    }

    static bool Request(byte op, Action<BinaryWriter> body)
    {
        if (!connected || inRoom) { Debug.LogError("Room operation failed: the client is not in the lobby."); return false; }
        Send(op, body);
        return true;
    }

    // A broken link is reported by the receiving thread (OnConnectionFail).
    static void Send(byte op, Action<BinaryWriter> body)
    {
        try { Wire.Send(tcp.GetStream(), op, body); } catch (IOException) { }
    }

    /// <summary>Creates the prefab here, owned by this client, and on the other clients of the room
    /// (buffered, so players who join later get it too).</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        if (!inRoom) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room."); return null; }
        int id = actor * 1000 + viewCount + 1;
        GameObject go = Spawn(actor, prefabName, position, id);
        if (go == null) return null;
        viewCount += go.GetComponentsInChildren<PhotonView>().Length;
        SendEvent(true, w => { w.Write((byte)'I'); w.Write(prefabName); w.Write(position.x); w.Write(position.y); w.Write(position.z); w.Write(id); });
        return go;
    }

    static GameObject Spawn(int owner, string prefabName, Vector3 position, int id)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". It is not among the Resources."); return null; }
        PhotonView[] ids = prefab.GetComponentsInChildren<PhotonView>();
        for (int i = 0; i < ids.Length; i++) { ids[i].viewID = id + i; ids[i].ownerId = owner; }
        var go = (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
        foreach (PhotonView v in ids) v.viewID = v.ownerId = 0;
        foreach (PhotonView v in go.GetComponentsInChildren<PhotonView>()) views[v.viewID] = v;
        return go;
    }

    internal static void SendEvent(bool buffered, Action<BinaryWriter> body)
    {
        var ms = new MemoryStream();
        body(new BinaryWriter(ms));
        Send(Wire.Event, w => { w.Write(buffered); w.Write(ms.ToArray()); });
    }

    static void Handle(byte[] m)
    {
        var r = new BinaryReader(new MemoryStream(m));
        byte op = r.ReadByte();
        if (op == Wire.RoomList)
        {
            countOfPlayers = r.ReadInt32();
            rooms = new RoomInfo[r.ReadInt32()];
            for (int i = 0; i < rooms.Length; i++) rooms[i] = new RoomInfo { name = r.ReadString(), playerCount = r.ReadInt32(), maxPlayers = r.ReadInt32() };
            if (!connected) { connected = true; Callback("OnJoinedLobby"); }
            Callback("OnReceivedRoomListUpdate");
        }
        else if (op == Wire.Joined)
        {
            room = new Room { name = r.ReadString(), maxPlayers = r.ReadInt32() };
            actor = r.ReadInt32();
            room.playerCount = r.ReadInt32();
            viewCount = 0;
            Callback("OnJoinedRoom");
        }
        else if (op == Wire.Failed)
        {
            byte kind = r.ReadByte();
            Callback(kind == 0 ? "OnPhotonJoinRoomFailed" : kind == 1 ? "OnPhotonRandomJoinFailed" : "OnPhotonCreateRoomFailed", (object)new object[] { kind, r.ReadString() });
        }
        else if (room == null) return; // sent by the relay before it took this client's leave
        else if (op == Wire.PlayerJoined || op == Wire.PlayerLeft)
        {
            var other = new PhotonPlayer(r.ReadInt32());
            room.playerCount = r.ReadInt32();
            if (op == Wire.PlayerLeft) DestroyViews(other.ID);
            Callback(op == Wire.PlayerJoined ? "OnPhotonPlayerConnected" : "OnPhotonPlayerDisconnected", other);
        }
        else if (op == Wire.Event)
        {
            int sender = r.ReadInt32();
            if (r.ReadByte() == 'I') { Spawn(sender, r.ReadString(), new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()), r.ReadInt32()); return; }
            int id = r.ReadInt32();
            string method = r.ReadString();
            var info = new PhotonMessageInfo { sender = new PhotonPlayer(sender), timestamp = r.ReadDouble() };
            var args = new object[r.ReadInt32()];
            for (int i = 0; i < args.Length; i++) args[i] = PhotonPeer.Read(r);
            if (views.TryGetValue(id, out PhotonView view) && view) { info.photonView = view; view.Execute(method, args, info); }
            else Debug.LogWarning("Received RPC \"" + method + "\" for view ID " + id + ", which does not exist here.");
        }
    }

    /// <summary>The link is gone: out of the room (its objects destroyed) and out of the lobby.</summary>
    static void Lost(DisconnectCause cause)
    {
        tcp = null;
        connected = false;
        rooms = new RoomInfo[0];
        OutOfRoom();
        Callback("OnConnectionFail", cause);
    }

    /// <summary>Destroys the objects of one player, or all networked objects (owner 0).</summary>
    static void DestroyViews(int owner)
    {
        foreach (PhotonView v in views.Values.Where(v => owner == 0 || v.ownerId == owner).ToList())
        {
            views.Remove(v.viewID);
            if (v) Object.Destroy(v.gameObject);
        }
    }

    /// <summary>Calls the method by name on every active behaviour, with the argument when the
    /// method takes one, else without.</summary>
    static void Callback(string name, object arg = null)
    {
        foreach (UnityEngine.MonoBehaviour b in Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
            if (arg == null || !Engine.Call(b, name, new[] { arg })) Engine.Call(b, name, null);
    }
}
