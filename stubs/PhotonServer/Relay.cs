// Stand-in for the game's networking server: a relay on loopback TCP. A lobby lists the rooms;
// players join a room by name or at random, or create one (with a player limit); each gets an
// actor number. Events (instantiations, RPCs) go to the other players of the room; cached ones are
// kept per room and replayed in order to players who join later. When a player leaves (or its link
// breaks), its cached events are dropped and the others are told, so they destroy its objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class Relay
{
    class Peer { public NetworkStream s; public Room room; public int actor; }
    class Room { public string name; public int max, next = 1; public List<Peer> peers = new List<Peer>(); public List<(int actor, byte[] body)> cache = new List<(int, byte[])>(); }

    readonly object gate = new object();
    readonly List<Peer> peers = new List<Peer>();
    readonly List<Room> rooms = new List<Room>();
    readonly TcpListener listener;
    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public static void Main(string[] args)
    {
        int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PHOTON_PORT") ?? "5055");
        Console.WriteLine("relay listening on 127.0.0.1:" + new Relay(port).Port);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Listens on 127.0.0.1:port (0 picks a free port) on a background thread.</summary>
    public Relay(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            try { while (true) { TcpClient c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }
            catch (Exception) { } // stopped
        }) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Stop(); }

    void Serve(TcpClient c)
    {
        var p = new Peer { s = c.GetStream() };
        lock (gate) { peers.Add(p); SendList(p); }
        try { for (byte[] m; (m = Wire.Receive(p.s)) != null;) lock (gate) Handle(p, m); }
        catch (Exception) { } // link broken
        lock (gate) { peers.Remove(p); Leave(p); }
        c.Close();
    }

    void Handle(Peer p, byte[] m)
    {
        var r = new BinaryReader(new MemoryStream(m));
        byte op = r.ReadByte();
        if (op == Wire.Event && p.room != null)
        {
            bool cache = r.ReadBoolean();
            byte[] body = r.ReadBytes(m.Length - 2);
            if (cache) p.room.cache.Add((p.actor, body));
            foreach (Peer q in p.room.peers)
                if (q != p) Send(q, Wire.Event, w => { w.Write(p.actor); w.Write(body); });
            return;
        }
        if (op == Wire.Leave) { Leave(p); return; }
        if (p.room != null) return;
        if (op == Wire.Join)
        {
            string name = r.ReadString();
            Room room = rooms.Find(x => x.name == name);
            if (room == null) Send(p, Wire.Failed, w => { w.Write((byte)0); w.Write("room does not exist"); });
            else if (!Open(room)) Send(p, Wire.Failed, w => { w.Write((byte)0); w.Write("room is full"); });
            else Enter(p, room);
        }
        else if (op == Wire.JoinRandom)
        {
            Room room = rooms.Find(Open);
            if (room == null) Send(p, Wire.Failed, w => { w.Write((byte)1); w.Write("no open room"); });
            else Enter(p, room);
        }
        else if (op == Wire.Create)
        {
            string name = r.ReadString();
            if (name == "") name = Guid.NewGuid().ToString();
            if (rooms.Exists(x => x.name == name)) Send(p, Wire.Failed, w => { w.Write((byte)2); w.Write("room exists"); });
            else
            {
                var room = new Room { name = name, max = r.ReadInt32() };
                rooms.Add(room);
                Enter(p, room);
            }
        }
    }

    static bool Open(Room room) { return room.max <= 0 || room.peers.Count < room.max; }

    void Enter(Peer p, Room room)
    {
        p.room = room;
        p.actor = room.next++;
        room.peers.Add(p);
        Send(p, Wire.Joined, w => { w.Write(room.name); w.Write(room.max); w.Write(p.actor); w.Write(room.peers.Count); });
        foreach (var e in room.cache) Send(p, Wire.Event, w => { w.Write(e.actor); w.Write(e.body); });
        foreach (Peer q in room.peers)
            if (q != p) Send(q, Wire.PlayerJoined, w => { w.Write(p.actor); w.Write(room.peers.Count); });
        UpdateLobby();
    }

    void Leave(Peer p)
    {
        Room room = p.room;
        if (room == null) return;
        p.room = null;
        room.peers.Remove(p);
        room.cache.RemoveAll(e => e.actor == p.actor);
        foreach (Peer q in room.peers) Send(q, Wire.PlayerLeft, w => { w.Write(p.actor); w.Write(room.peers.Count); });
        if (room.peers.Count == 0) rooms.Remove(room);
        UpdateLobby();
    }

    void UpdateLobby() { foreach (Peer q in peers) if (q.room == null) SendList(q); }

    void SendList(Peer p)
    {
        Send(p, Wire.RoomList, w =>
        {
            w.Write(peers.Count);
            w.Write(rooms.Count);
            foreach (Room room in rooms) { w.Write(room.name); w.Write(room.peers.Count); w.Write(room.max); }
        });
    }

    // A peer whose link is broken is dropped by its own thread.
    static void Send(Peer p, byte op, Action<BinaryWriter> body)
    {
        try { Wire.Send(p.s, op, body); } catch (IOException) { } catch (ObjectDisposedException) { }
    }
}
