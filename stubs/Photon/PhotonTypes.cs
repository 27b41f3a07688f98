// Stand-in for the networking client library's script-facing types: the behaviours with their
// callbacks, PhotonView (network identity and RPCs), rooms, targets, the [RPC] mark and the
// registration of custom argument types (PhotonPeer.RegisterType).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    /// <summary>The callbacks reach every active behaviour by name; these are the overridable ones.</summary>
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnJoinedLobby() { }
        public virtual void OnReceivedRoomListUpdate() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnConnectionFail(DisconnectCause cause) { }
        public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
        public virtual void OnPhotonMaxCccuReached() { }
    }
}

/// <summary>
/// Only four of the library's targets are here; PUN also has MasterClient, AllViaServer and
/// AllBufferedViaServer. RPC relies on this order, where every value from AllBuffered on counts as
/// buffered.
/// </summary>
public enum PhotonTargets { All, Others, AllBuffered, OthersBuffered }

public enum DisconnectCause { ExceptionOnConnect, DisconnectByServer, InternalReceiveException }

[AttributeUsage(AttributeTargets.Method)]
public class RPC : Attribute { }

public class PhotonPlayer
{
    public readonly int ID;
    public PhotonPlayer(int id) { ID = id; }
    public override string ToString() { return "#" + ID; }
}

public class PhotonMessageInfo
{
    public PhotonPlayer sender;
    public PhotonView photonView;
    public double timestamp;
}

public class RoomInfo
{
    public string name { get; internal set; }
    public int playerCount { get; internal set; }
    public int maxPlayers { get; internal set; }
}

public class Room : RoomInfo
{
    public override string ToString() { return "Room: '" + name + "' " + playerCount + "/" + maxPlayers + " players."; }
}

public class RoomOptions { public int maxPlayers; }

public class TypedLobby { }

public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID;
    internal int ownerId;

    /// <summary>
    /// A view whose owner is 0 belongs to no one here, whereas PUN lets the master client control
    /// such scene views.
    /// </summary>
    public bool isMine { get { return ownerId != 0 && ownerId == PhotonNetwork.actor; } }

    /// <summary>All and AllBuffered run here at once; every target goes to the others through the
    /// relay, which keeps the buffered ones for players who join later.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom) { Debug.LogWarning("RPC " + methodName + " not sent: the client is not in a room."); return; }
        double time = PhotonNetwork.time;
        PhotonNetwork.SendEvent(target >= PhotonTargets.AllBuffered, w =>
        {
            w.Write((byte)'R');
            w.Write(viewID);
            w.Write(methodName);
            w.Write(time);
            w.Write(parameters.Length);
            foreach (object p in parameters) PhotonPeer.Write(w, p);
        });
        if (target == PhotonTargets.All || target == PhotonTargets.AllBuffered)
            Execute(methodName, parameters, new PhotonMessageInfo { sender = new PhotonPlayer(PhotonNetwork.actor), photonView = this, timestamp = time });
    }

    /// <summary>Calls the named method on the components of this object, with the message info
    /// appended when the method takes it.</summary>
    internal void Execute(string methodName, object[] args, PhotonMessageInfo info)
    {
        bool found = false;
        foreach (UnityEngine.MonoBehaviour b in GetComponents<UnityEngine.MonoBehaviour>())
            foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] p = m.GetParameters();
                object[] call = p.Length == args.Length + 1 && p[p.Length - 1].ParameterType == typeof(PhotonMessageInfo) ? args.Append(info).ToArray() : args;
                // The [RPC] mark is never checked, so any method of this name with a matching
                // count of parameters runs, unlike PUN, which looks up marked methods only.
                if (m.Name != methodName || p.Length != call.Length) continue;
                found = true;
                Engine.Guard(() => m.Invoke(b, call));
            }
        if (!found) Debug.LogError("PhotonView " + viewID + " has no method \"" + methodName + "\" taking " + args.Length + " arguments.");
    }
}

/// <summary>RPC arguments on the wire: int, float, string, bool, byte[], arrays of these and of
/// registered custom types, null. Any other type is refused, as the library does.</summary>
public static class PhotonPeer
{
    public delegate byte[] SerializeMethod(object customObject);
    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    /// <summary>
    /// Only these five types and null are built in. Photon also carries byte, short, long, double,
    /// object arrays and hashtables, and PUN registers Vector3, Quaternion and PhotonPlayer. All of
    /// these throw here unless registered.
    /// </summary>
    static readonly Type[] builtin = { typeof(int), typeof(float), typeof(string), typeof(bool), typeof(byte[]) };
    static readonly Dictionary<Type, (byte code, SerializeMethod write, DeserializeMethod read)> custom = new Dictionary<Type, (byte, SerializeMethod, DeserializeMethod)>();
    static readonly Dictionary<byte, Type> codes = new Dictionary<byte, Type>();

    /// <summary>False when the type or the code is taken already.</summary>
    public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
    {
        if (custom.ContainsKey(customType) || codes.ContainsKey(code)) return false;
        custom[customType] = (code, serializeMethod, constructor);
        codes[code] = customType;
        return true;
    }

    internal static void Write(BinaryWriter w, object o)
    {
        if (o == null) { w.Write((byte)'n'); return; }
        Type t = o.GetType();
        if (t.IsArray && t != typeof(byte[]))
        {
            w.Write((byte)'a');
            WriteType(w, t.GetElementType());
            w.Write(((Array)o).Length);
            foreach (object e in (Array)o) Write(w, e);
            return;
        }
        WriteType(w, t);
        if (o is int i) w.Write(i);
        else if (o is float f) w.Write(f);
        else if (o is string s) w.Write(s);
        else if (o is bool b) w.Write(b);
        else { byte[] d = o as byte[] ?? custom[t].write(o); w.Write(d.Length); w.Write(d); }
    }

    static void WriteType(BinaryWriter w, Type t)
    {
        int k = Array.IndexOf(builtin, t);
        if (k >= 0) w.Write((byte)k);
        else if (custom.TryGetValue(t, out var c)) { w.Write((byte)255); w.Write(c.code); }
        else throw new InvalidOperationException("cannot serialize(): " + t + " is not a supported type; register it with PhotonPeer.RegisterType.");
    }

    static Type ReadType(BinaryReader r, byte k)
    {
        if (k != 255) return builtin[k];
        byte code = r.ReadByte();
        return codes.TryGetValue(code, out Type t) ? t : throw new InvalidOperationException("cannot deserialize(): custom type code " + code + " is not registered.");
    }

    internal static object Read(BinaryReader r)
    {
        byte k = r.ReadByte();
        if (k == 'n') return null;
        if (k == 'a')
        {
            Array a = Array.CreateInstance(ReadType(r, r.ReadByte()), r.ReadInt32());
            for (int i = 0; i < a.Length; i++) a.SetValue(Read(r), i);
            return a;
        }
        Type t = ReadType(r, k);
        if (t == typeof(int)) return r.ReadInt32();
        if (t == typeof(float)) return r.ReadSingle();
        if (t == typeof(string)) return r.ReadString();
        if (t == typeof(bool)) return r.ReadBoolean();
        byte[] d = r.ReadBytes(r.ReadInt32());
        return t == typeof(byte[]) ? d : custom[t].read(d);
    }
}
