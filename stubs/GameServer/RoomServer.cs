/*
 * Stand-in for the game's TCP room/match server, not the real server: speaks the framing of the
 * client's NetPacket/NetBuffer (u16 frame length including the 4-byte header, u16 message id,
 * payload; little-endian; strings are u16 byte count + UTF-16LE) and serves the messages that
 * NetWorkSend sends: CreateRoom, JoinRoom, LeaveRoom, RoomToBattle, QueueUp, LeaveQueue,
 * OpCustom, Serialize and UserRegistration. There is no login: a connection's user id and nick
 * come from the messages that carry them.
 * Rooms get a free 4-digit number (1000-9999; 5-6 digits only if those run out). Seats are the
 * lowest free seat from 1, but one who joins a custom room gets seat 0 and the host's client gives
 * the seat (DistributionCamp, then a camp change); the creator or first matched player is master;
 * when the master leaves, the earliest remaining member becomes master. Matching by the i16 mode
 * of QueueUp: two players for any mode but 3 (大乱斗); mode 3 starts at once with 4 waiting, or
 * with all (2 or 3) waiting once the first of them has waited RoyaleWait (5 s by default).
 * Not served: UDP (UdpActivate is ignored), SwitchMaster, friends, invites, team queue, GameStart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class RoomServer
    {
        // Message ids (src/UserMessage.cs) and join errors (src/RangerNet/ErrorCode.cs).
        const ushort CreateRoom = 3, JoinRoom = 4, LeaveRoom = 5, RoomToBattle = 6, QueueUp = 7, LeaveQueue = 8,
            AllReady = 14, OpCustom = 15, Serialize = 16, UserRegistration = 21;
        const short Full = 1, AlreadyIn = 2, NoSuchRoom = 3;
        // CustomTarget: All (sender included) and Othter (everyone else).
        const short TargetAll = 0, TargetOthers = 1;
        public const short RoyaleMode = 3;
        public const int RoyaleMax = 4;

        class Conn
        {
            public int Number;
            public Socket Socket;
            public string UserId = "", Nick = "";
            public Room Room;
            public int Seat;
            public long JoinTime;
            public short? QueueMode;
            public DateTime QueuedAt;
            public override string ToString() => UserId == "" ? $"#{Number}" : $"#{Number} {UserId}";
        }

        class Room
        {
            public int Id, Capacity;
            public Conn Master;
            public readonly List<Conn> Members = new List<Conn>();
        }

        readonly TcpListener listener;
        readonly TextWriter log;
        readonly object gate = new object();
        readonly List<Conn> conns = new List<Conn>();
        readonly List<Conn> queue = new List<Conn>();
        readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        readonly Random random = new Random();
        Timer timer;
        int nextNumber = 1;

        /// <summary>How long the first of 2 or 3 waiting 大乱斗 players waits before they start.</summary>
        public TimeSpan RoyaleWait { get; set; } = TimeSpan.FromSeconds(5);

        /// <summary>The listening port (the one picked by the system when constructed with 0).</summary>
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public RoomServer(int port, TextWriter log)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.log = log;
        }

        public void Start()
        {
            listener.Start();
            timer = new Timer(_ => { lock (gate) Match(RoyaleMode); }, null, 250, 250);
            new Thread(AcceptLoop) { IsBackground = true, Name = "RoomServer" }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            timer?.Dispose();
            lock (gate)
                foreach (Conn c in conns.ToList()) c.Socket.Close();
        }

        void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try { socket = listener.AcceptSocket(); }
                catch (Exception) { return; } // the listener was stopped
                socket.NoDelay = true;
                socket.SendTimeout = 5000;
                var c = new Conn { Socket = socket };
                lock (gate)
                {
                    c.Number = nextNumber++;
                    conns.Add(c);
                    Log($"tcp {c} connected");
                }
                new Thread(() => Serve(c)) { IsBackground = true, Name = "RoomServer " + c.Number }.Start();
            }
        }

        // Reads frames from one connection; a read may hold part of a frame or several frames.
        void Serve(Conn c)
        {
            byte[] buffer = new byte[65536];
            int have = 0;
            try
            {
                while (true)
                {
                    int n = c.Socket.Receive(buffer, have, buffer.Length - have, SocketFlags.None);
                    if (n <= 0) break;
                    have += n;
                    int pos = 0;
                    while (have - pos >= 4)
                    {
                        int len = buffer[pos] | buffer[pos + 1] << 8;
                        if (len < 4) throw new InvalidDataException($"frame length {len}");
                        if (have - pos < len) break;
                        ushort id = (ushort)(buffer[pos + 2] | buffer[pos + 3] << 8);
                        byte[] payload = buffer.AsSpan(pos + 4, len - 4).ToArray();
                        pos += len;
                        lock (gate) Handle(c, id, payload);
                    }
                    Buffer.BlockCopy(buffer, pos, buffer, 0, have - pos);
                    have -= pos;
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidDataException)
            {
                if (e is InvalidDataException) lock (gate) Log($"tcp {c} bad data: {e.Message}");
            }
            lock (gate) Drop(c);
        }

        void Handle(Conn c, ushort id, byte[] payload)
        {
            var r = new BinaryReader(new MemoryStream(payload));
            try
            {
                switch (id)
                {
                    case UserRegistration:
                        c.UserId = ReadString(r);
                        Log($"tcp {c} registered");
                        break;
                    case CreateRoom:
                    {
                        c.UserId = ReadString(r);
                        c.Nick = ReadString(r);
                        short count = r.ReadInt16();
                        Unqueue(c);
                        Leave(c);
                        var room = new Room { Id = NewRoomId(), Capacity = Math.Max(1, (int)count) };
                        rooms[room.Id] = room;
                        Add(room, c);
                        Log($"tcp {c} created room {room.Id} for {room.Capacity}");
                        SendJoined(c, room, c);
                        break;
                    }
                    case JoinRoom:
                    {
                        c.UserId = ReadString(r);
                        int roomId = r.ReadInt32();
                        c.Nick = ReadString(r);
                        short error = 0;
                        if (!rooms.TryGetValue(roomId, out Room room)) error = NoSuchRoom;
                        else if (room.Members.Any(m => m == c || m.UserId == c.UserId)) error = AlreadyIn;
                        else if (room.Members.Count >= room.Capacity) error = Full;
                        if (error != 0)
                        {
                            Log($"tcp {c} cannot join room {roomId}: error {error}");
                            Send(c, JoinRoom, w => w.Write(error));
                            break;
                        }
                        Unqueue(c);
                        Leave(c);
                        Add(room, c);
                        c.Seat = 0; // the host's client hands out the seats of a custom room
                        Log($"tcp {c} joined room {room.Id}");
                        foreach (Conn m in room.Members.ToList()) SendJoined(m, room, c);
                        break;
                    }
                    case LeaveRoom:
                        if (c.Room == null) Log($"tcp {c} left no room (ignored)");
                        else Leave(c);
                        break;
                    case RoomToBattle:
                        if (c.Room == null || c.Room.Master != c)
                        {
                            Log($"tcp {c} RoomToBattle while not a room master (ignored)");
                            break;
                        }
                        Log($"room {c.Room.Id} starts");
                        foreach (Conn m in c.Room.Members.ToList()) Send(m, AllReady, null);
                        break;
                    case QueueUp:
                    {
                        c.UserId = ReadString(r);
                        c.Nick = ReadString(r);
                        short mode = r.ReadInt16(); // then i32 2 or i16 rank, not used
                        Unqueue(c);
                        Leave(c);
                        c.QueueMode = mode;
                        c.QueuedAt = DateTime.UtcNow;
                        queue.Add(c);
                        Log($"tcp {c} queued for mode {mode}");
                        Match(mode);
                        break;
                    }
                    case LeaveQueue:
                        Unqueue(c);
                        Send(c, LeaveQueue, null);
                        break;
                    case OpCustom:
                    {
                        if (c.Room == null) break; // e.g. a solo game: nobody to tell
                        short target = r.ReadInt16();
                        byte[] rest = payload.AsSpan(2).ToArray();
                        if (target != TargetAll && target != TargetOthers)
                        {
                            Log($"tcp {c} OpCustom with target {target} (dropped)");
                            break;
                        }
                        foreach (Conn m in c.Room.Members.ToList())
                            if (target == TargetAll || m != c)
                                Send(m, OpCustom, w => { w.Write((short)0); w.Write(rest); });
                        break;
                    }
                    case Serialize:
                        if (c.Room == null) break;
                        foreach (Conn m in c.Room.Members.ToList())
                            if (m != c) Send(m, Serialize, w => { w.Write((short)0); w.Write(payload); });
                        break;
                }
            }
            catch (EndOfStreamException)
            {
                Log($"tcp {c} message {id} too short (ignored)");
            }
            catch (Exception e)
            {
                Log($"tcp {c} message {id}: {e.Message} (ignored)");
            }
        }

        // Starts every match the queue of this mode allows.
        void Match(short mode)
        {
            while (true)
            {
                List<Conn> waiting = queue.Where(q => q.QueueMode == mode).ToList();
                List<Conn> players;
                if (mode != RoyaleMode)
                    players = waiting.Count >= 2 ? waiting.Take(2).ToList() : null;
                else if (waiting.Count >= RoyaleMax)
                    players = waiting.Take(RoyaleMax).ToList();
                else if (waiting.Count >= 2 && DateTime.UtcNow - waiting[0].QueuedAt >= RoyaleWait)
                    players = waiting;
                else
                    players = null;
                if (players == null) return;

                var room = new Room { Id = NewRoomId(), Capacity = players.Count };
                rooms[room.Id] = room;
                foreach (Conn p in players)
                {
                    queue.Remove(p);
                    p.QueueMode = null;
                    Add(room, p);
                }
                Log($"mode {mode} matched room {room.Id}: {string.Join(", ", players)}");
                foreach (Conn p in players) SendJoined(p, room, p);
                foreach (Conn p in players) Send(p, AllReady, null);
            }
        }

        void Add(Room room, Conn c)
        {
            int seat = 1;
            while (room.Members.Any(m => m.Seat == seat)) seat++;
            c.Room = room;
            c.Seat = seat;
            c.JoinTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            room.Members.Add(c);
            room.Master ??= c;
        }

        // Takes c out of its room and tells the members who stay; an empty room is deleted.
        void Leave(Conn c)
        {
            Room room = c.Room;
            if (room == null) return;
            room.Members.Remove(c);
            c.Room = null;
            c.Seat = 0;
            if (room.Members.Count == 0)
            {
                rooms.Remove(room.Id);
                Log($"tcp {c} left room {room.Id}, now closed");
                return;
            }
            if (room.Master == c) room.Master = room.Members[0];
            Log($"tcp {c} left room {room.Id}, master {room.Master.UserId}");
            foreach (Conn m in room.Members.ToList())
                Send(m, LeaveRoom, w => { w.Write((short)0); WriteString(w, c.UserId); WriteString(w, room.Master.UserId); });
        }

        void Unqueue(Conn c)
        {
            if (queue.Remove(c)) Log($"tcp {c} left the queue");
            c.QueueMode = null;
        }

        void Drop(Conn c)
        {
            if (!conns.Remove(c)) return;
            Unqueue(c);
            Leave(c);
            c.Socket.Close();
            Log($"tcp {c} disconnected");
        }

        int NewRoomId()
        {
            int id;
            do id = rooms.Count < 4000 ? random.Next(1000, 10000) : random.Next(10000, 1000000);
            while (rooms.ContainsKey(id));
            return id;
        }

        // JoinRoom: err 0, room, the joined user, the master, then every member as RangerPlayer.Read
        // reads it: ID in 64 and nick in 16 NUL-padded UTF-16 units, i64 join time (Unix ms), i16 seat.
        void SendJoined(Conn to, Room room, Conn joined)
        {
            Send(to, JoinRoom, w =>
            {
                w.Write((short)0);
                w.Write(room.Id);
                WriteString(w, joined.UserId);
                WriteString(w, room.Master.UserId);
                w.Write((short)room.Members.Count);
                foreach (Conn m in room.Members)
                {
                    WriteFixed(w, m.UserId, 64);
                    WriteFixed(w, m.Nick, 16);
                    w.Write(m.JoinTime);
                    w.Write((short)m.Seat);
                }
            });
        }

        // One frame, written in one send; a connection that cannot take it is closed (and dropped
        // by its reader).
        void Send(Conn c, ushort id, Action<BinaryWriter> body)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write((ushort)0);
            w.Write(id);
            body?.Invoke(w);
            if (ms.Length > ushort.MaxValue)
            {
                Log($"tcp {c} message {id} of {ms.Length} bytes is too long for a frame (dropped)");
                return;
            }
            w.Seek(0, SeekOrigin.Begin);
            w.Write((ushort)ms.Length);
            try { c.Socket.Send(ms.ToArray()); }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                c.Socket.Close();
            }
        }

        static string ReadString(BinaryReader r)
        {
            int count = r.ReadUInt16();
            byte[] bytes = r.ReadBytes(count);
            if (bytes.Length < count) throw new EndOfStreamException();
            return Encoding.Unicode.GetString(bytes);
        }

        static void WriteString(BinaryWriter w, string s)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(s);
            w.Write((ushort)bytes.Length);
            w.Write(bytes);
        }

        static void WriteFixed(BinaryWriter w, string s, int units)
        {
            byte[] field = new byte[units * 2];
            byte[] bytes = Encoding.Unicode.GetBytes(s);
            Array.Copy(bytes, field, Math.Min(bytes.Length, field.Length));
            w.Write(field);
        }

        void Log(string line)
        {
            try
            {
                log.WriteLine(line);
                log.Flush();
            }
            catch (ObjectDisposedException) { } // a test's log may be gone after Stop
        }
    }
}
