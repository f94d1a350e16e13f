// Stands in for the SmartFox client library's socket layer (Sfs2X.Bitswarm): framing and encoding shared by SmartFox and StubServer.
//
// Wire protocol (TCP):
//   frame    = length (int32, big-endian) + body of that many bytes
//   body     = object (an envelope SFSObject)
//   object   = count (int32) + count x (key (BinaryWriter string) + value)
//   value    = type (byte, SFSDataType) + data:  Bool byte | Int int32 | Long int64 | Float float32
//              | UtfString, Text: present byte (0 = null) + BinaryWriter string
//              | SFSObject: present byte + object | SFSArray: present byte + count (int32) + count x value
//   (BinaryWriter / BinaryReader, little-endian, UTF-8 strings with a 7-bit encoded length)
// Envelope: "c" (UtfString) names the message; the other keys depend on it.
//   client -> server: login {zone, user, pass, p SFSObject} | logout | join {room} | ext {cmd, p SFSObject} | ping
//   server -> client: login_ok {id Int, name, p SFSObject} | login_error {message} | logout_ok
//                     | join_ok {id Int, room} | join_error {message} | ext {cmd, p SFSObject} | pong
// Every string key of the envelope is a UtfString.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Sfs2X.Entities.Data;

namespace Sfs2X.Bitswarm
{
    internal sealed class Connection
    {
        readonly Socket socket;
        byte[] buffer = new byte[8192];
        int length;
        // bytes sent by each in-process connection ("local>remote"): the other side waits for them in Read,
        // so that over loopback a message sent in one frame is read in the next, however busy the machine
        static readonly ConcurrentDictionary<string, long> sentBy = new ConcurrentDictionary<string, long>();
        readonly string outgoing, incoming;
        long received;

        public bool Closed { get; private set; }

        public Connection(Socket socket)
        {
            this.socket = socket;
            socket.NoDelay = true;
            outgoing = socket.LocalEndPoint + ">" + socket.RemoteEndPoint;
            incoming = socket.RemoteEndPoint + ">" + socket.LocalEndPoint;
        }

        public static SFSObject Envelope(string controller)
        {
            SFSObject envelope = new SFSObject();
            envelope.PutUtfString("c", controller);
            return envelope;
        }

        public void Send(SFSObject envelope)
        {
            if (Closed) return;
            MemoryStream body = new MemoryStream();
            body.Write(new byte[4], 0, 4);
            BinaryWriter writer = new BinaryWriter(body);
            WriteObject(writer, envelope);
            writer.Flush();
            byte[] frame = body.ToArray();
            BinaryPrimitives.WriteInt32BigEndian(frame, frame.Length - 4);
            try
            {
                socket.Send(frame);
                sentBy.AddOrUpdate(outgoing, frame.Length, (key, sent) => sent + frame.Length);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Closed = true;
            }
        }

        /// <summary>Every complete frame now on the socket, without blocking; sets Closed when the other side has gone.</summary>
        public List<SFSObject> Read()
        {
            List<SFSObject> frames = new List<SFSObject>();
            try
            {
                long expected = sentBy.TryGetValue(incoming, out long sent) ? sent : 0;
                Stopwatch waited = Stopwatch.StartNew();
                while (!Closed && (socket.Poll(0, SelectMode.SelectRead)
                    || (received < expected && waited.ElapsedMilliseconds < 500 && socket.Poll(1000, SelectMode.SelectRead))))
                {
                    int available = socket.Available;
                    if (available == 0)
                    {
                        Closed = true;
                        break;
                    }
                    if (length + available > buffer.Length) Array.Resize(ref buffer, Math.Max(buffer.Length * 2, length + available));
                    int read = socket.Receive(buffer, length, available, SocketFlags.None);
                    length += read;
                    received += read;
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Closed = true;
            }
            int start = 0;
            while (length - start >= 4)
            {
                int size = BinaryPrimitives.ReadInt32BigEndian(buffer.AsSpan(start));
                if (length - start - 4 < size) break;
                frames.Add(ReadObject(new BinaryReader(new MemoryStream(buffer, start + 4, size))));
                start += 4 + size;
            }
            Buffer.BlockCopy(buffer, start, buffer, 0, length - start);
            length -= start;
            return frames;
        }

        public void Close()
        {
            Closed = true;
            sentBy.TryRemove(outgoing, out _);
            socket.Close();
        }

        static void WriteObject(BinaryWriter writer, SFSObject obj)
        {
            List<KeyValuePair<string, SFSDataWrapper>> entries = new List<KeyValuePair<string, SFSDataWrapper>>(obj.Entries);
            writer.Write(entries.Count);
            foreach (KeyValuePair<string, SFSDataWrapper> entry in entries)
            {
                writer.Write(entry.Key);
                WriteValue(writer, entry.Value);
            }
        }

        static void WriteValue(BinaryWriter writer, SFSDataWrapper value)
        {
            writer.Write((byte)value.Type);
            switch (value.Type)
            {
                case SFSDataType.Bool: writer.Write((bool)value.Data); return;
                case SFSDataType.Int: writer.Write((int)value.Data); return;
                case SFSDataType.Long: writer.Write((long)value.Data); return;
                case SFSDataType.Float: writer.Write((float)value.Data); return;
            }
            writer.Write(value.Data != null);
            if (value.Data == null) return;
            switch (value.Type)
            {
                case SFSDataType.UtfString:
                case SFSDataType.Text:
                    writer.Write((string)value.Data);
                    return;
                case SFSDataType.SFSObject:
                    WriteObject(writer, (SFSObject)value.Data);
                    return;
                case SFSDataType.SFSArray:
                    List<SFSDataWrapper> items = ((SFSArray)value.Data).Items;
                    writer.Write(items.Count);
                    foreach (SFSDataWrapper item in items) WriteValue(writer, item);
                    return;
            }
        }

        static SFSObject ReadObject(BinaryReader reader)
        {
            SFSObject obj = new SFSObject();
            for (int count = reader.ReadInt32(); count > 0; count--)
            {
                string key = reader.ReadString();
                SFSDataWrapper value = ReadValue(reader);
                obj.Put(key, value.Type, value.Data);
            }
            return obj;
        }

        static SFSDataWrapper ReadValue(BinaryReader reader)
        {
            SFSDataType type = (SFSDataType)reader.ReadByte();
            switch (type)
            {
                case SFSDataType.Bool: return new SFSDataWrapper(type, reader.ReadBoolean());
                case SFSDataType.Int: return new SFSDataWrapper(type, reader.ReadInt32());
                case SFSDataType.Long: return new SFSDataWrapper(type, reader.ReadInt64());
                case SFSDataType.Float: return new SFSDataWrapper(type, reader.ReadSingle());
            }
            if (!reader.ReadBoolean()) return new SFSDataWrapper(type, null);
            switch (type)
            {
                case SFSDataType.UtfString:
                case SFSDataType.Text:
                    return new SFSDataWrapper(type, reader.ReadString());
                case SFSDataType.SFSObject:
                    return new SFSDataWrapper(type, ReadObject(reader));
                case SFSDataType.SFSArray:
                    SFSArray array = new SFSArray();
                    for (int count = reader.ReadInt32(); count > 0; count--) array.Items.Add(ReadValue(reader));
                    return new SFSDataWrapper(type, array);
                default:
                    throw new InvalidDataException("Unknown SFS data type " + (byte)type);
            }
        }
    }
}
