/*
 * Tests the relay server end to end by opening real TCP connections to it, sending framed messages
 * through Wire and checking what each peer receives. Peer wraps one connection and skips the
 * room-list broadcasts, so a test can wait for one specific operation. xUnit creates a new
 * instance for each test, so each test gets its own relay, which Dispose stops.
 */
using System;
using System.IO;
using System.Net.Sockets;
using Xunit;

namespace Tests
{
    // The relay's rules, seen through raw connections speaking its messages.
    public class RelayTests : IDisposable
    {
        /// <summary>
        /// The relay is built with 0, and the peers connect to relay.Port rather than to a fixed
        /// number.
        /// </summary>
        readonly Relay relay = new Relay(0);

        public void Dispose() { relay.Stop(); }

        class Peer
        {
            readonly NetworkStream s;
            /// <summary>
            /// The five-second read timeout turns a message that never arrives into an IO error
            /// that fails the test, so the test does not hang.
            /// </summary>
            public Peer(int port) { var c = new TcpClient("127.0.0.1", port); s = c.GetStream(); s.ReadTimeout = 5000; }
            public void Send(byte op, Action<BinaryWriter> body = null) { Wire.Send(s, op, body); }
            /// <summary>
            /// An event body is a cache flag followed by the text. The flagged events are the ones
            /// the relay replays to peers who join later, as the first test shows.
            /// </summary>
            public void Event(bool cache, string text) { Send(Wire.Event, w => { w.Write(cache); w.Write(text); }); }
            public void Close() { s.Close(); }

            /// <summary>The next message with this operation, lobby lists skipped.</summary>
            public BinaryReader Next(byte op)
            {
                byte[] m;
                // Room lists can arrive at any time, so they are skipped unless the caller is
                // waiting for one. Any other unexpected message is not skipped and fails the
                // Assert below.
                do m = Wire.Receive(s); while (m[0] == Wire.RoomList && op != Wire.RoomList);
                Assert.Equal(op, m[0]);
                // The reader starts one byte in, just past the operation byte, at the message
                // body.
                return new BinaryReader(new MemoryStream(m, 1, m.Length - 1));
            }

            /// <summary>
            /// An event delivered to a peer carries the sender's actor number before the text.
            /// </summary>
            public string NextEvent(int actor) { BinaryReader r = Next(Wire.Event); Assert.Equal(actor, r.ReadInt32()); return r.ReadString(); }
            public void Create(string name, int max) { Send(Wire.Create, w => { w.Write(name); w.Write(max); }); Next(Wire.Joined); }
            /// <summary>
            /// The joined reply holds a string and two ints. The second int is returned as this
            /// peer's actor number: the tests expect 2 and then 3, after the creator's 1.
            /// </summary>
            public int Join(string name) { Send(Wire.Join, w => w.Write(name)); BinaryReader r = Next(Wire.Joined); r.ReadString(); r.ReadInt32(); return r.ReadInt32(); }
        }

        [Fact]
        public void LateJoinerGetsBufferedEventsInOrderAndOthersExcludeSender()
        {
            Peer a = new Peer(relay.Port), b = new Peer(relay.Port), late = new Peer(relay.Port);
            a.Create("r", 4);
            b.Join("r");
            // Only "one" and "three" are cached, so the late joiner later receives exactly those
            // two, in that order.
            a.Event(true, "one");
            a.Event(false, "two");
            a.Event(true, "three");
            b.Event(false, "from b");
            Assert.Equal("one", b.NextEvent(1));
            Assert.Equal("two", b.NextEvent(1));
            Assert.Equal("three", b.NextEvent(1));
            // b's join is announced to a before b's event, so the announcement has to be read
            // first.
            a.Next(Wire.PlayerJoined);
            Assert.Equal("from b", a.NextEvent(2));
            // The late joiner gets actor 3, then the cached events are replayed to it, then live
            // events follow.
            Assert.Equal(3, late.Join("r"));
            Assert.Equal("one", late.NextEvent(1));
            Assert.Equal("three", late.NextEvent(1));
            a.Event(false, "live");
            Assert.Equal("live", late.NextEvent(1));
        }

        [Fact]
        public void FullRoomRefusesJoinsAndRandomJoin()
        {
            Peer a = new Peer(relay.Port), b = new Peer(relay.Port), c = new Peer(relay.Port);
            c.Send(Wire.JoinRandom);
            // With no rooms at all, a random join fails with code 1.
            Assert.Equal(1, c.Next(Wire.Failed).ReadByte());
            a.Create("pair", 2);
            b.Send(Wire.JoinRandom);
            b.Next(Wire.Joined);
            c.Send(Wire.JoinRandom);
            // Once b joins, the two-seat room is full. A random join then still fails with 1,
            // while a named join to the full room fails with 0.
            Assert.Equal(1, c.Next(Wire.Failed).ReadByte());
            c.Send(Wire.Join, w => w.Write("pair"));
            Assert.Equal(0, c.Next(Wire.Failed).ReadByte());
        }

        [Fact]
        public void LeaverIsAnnouncedAndItsBufferedEventsDropped()
        {
            Peer a = new Peer(relay.Port), b = new Peer(relay.Port), c = new Peer(relay.Port);
            a.Create("r", 4);
            a.Event(true, "a's");
            b.Join("r");
            Assert.Equal("a's", b.NextEvent(1));
            b.Event(true, "b's");
            a.Next(Wire.PlayerJoined);
            Assert.Equal("b's", a.NextEvent(2));
            // Closing the socket counts as leaving. a is told that actor 2 left, followed by a
            // second int (here 1), and b's cached event is dropped, so c replays only a's event.
            b.Close();
            BinaryReader left = a.Next(Wire.PlayerLeft);
            Assert.Equal(2, left.ReadInt32());
            Assert.Equal(1, left.ReadInt32());
            // c gets actor 3 even though actor 2 has left, so in this case the numbers are not
            // reused.
            Assert.Equal(3, c.Join("r"));
            Assert.Equal("a's", c.NextEvent(1));
            a.Next(Wire.PlayerJoined);
            a.Event(false, "next");
            Assert.Equal("next", c.NextEvent(1));
        }
    }
}
