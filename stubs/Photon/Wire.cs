// Stand-in for the networking service's transport (shared by the Photon client stand-in and the
// relay in stubs/PhotonServer): length-prefixed messages over TCP, each starting with an operation code.
using System;
using System.IO;

static class Wire
{
    // client -> relay: Join(name), JoinRandom, Create(name, max), Event(cache, payload), Leave
    // relay -> client: RoomList(players, n x (name, count, max)), Joined(name, max, actor, count),
    //                  Failed(kind, message), PlayerJoined(actor, count), PlayerLeft(actor, count), Event(actor, payload)
    public const byte Join = 1, JoinRandom = 2, Create = 3, Event = 4, Leave = 5,
        RoomList = 10, Joined = 11, Failed = 12, PlayerJoined = 13, PlayerLeft = 14;

    public static void Send(Stream s, byte op, Action<BinaryWriter> body)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write(0);
        w.Write(op);
        body?.Invoke(w);
        w.Flush();
        byte[] b = ms.ToArray();
        BitConverter.TryWriteBytes(b, b.Length - 4);
        s.Write(b);
    }

    /// <summary>The next message, or null when the other side has closed.</summary>
    public static byte[] Receive(Stream s)
    {
        var head = new byte[4];
        if (s.ReadAtLeast(head, 4, false) < 4) return null;
        var b = new byte[BitConverter.ToInt32(head)];
        s.ReadExactly(b);
        return b;
    }
}
