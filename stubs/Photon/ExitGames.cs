// Stand-in for ExitGames.Client.Photon (Photon's client library): the data types the game hands to Photon, no socket.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Photon's property table: a dictionary whose indexer answers null for a missing key.
    /// </summary>
    public class Hashtable : Dictionary<object, object>
    {
        public Hashtable()
        {
        }

        public Hashtable(int capacity) : base(capacity)
        {
        }

        public Hashtable(IDictionary<object, object> other) : base(other)
        {
        }

        public new object this[object key]
        {
            get
            {
                TryGetValue(key, out object value);
                return value;
            }
            set { base[key] = value; }
        }

        public new DictionaryEntryEnumerator GetEnumerator()
        {
            return new DictionaryEntryEnumerator(((IDictionary)this).GetEnumerator());
        }

        public object Clone()
        {
            return new Hashtable(this);
        }

        public override string ToString()
        {
            return ToStringFull();
        }

        public string ToStringFull()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<object, object> pair in (IEnumerable<KeyValuePair<object, object>>)this)
            {
                parts.Add(pair.Key + "=" + pair.Value);
            }
            return "{" + string.Join(", ", parts) + "}";
        }
    }

    /// <summary>
    /// Enumerates a Hashtable as DictionaryEntry items, as Photon's foreach does.
    /// </summary>
    public class DictionaryEntryEnumerator : IEnumerator<DictionaryEntry>
    {
        private readonly IDictionaryEnumerator inner;

        public DictionaryEntryEnumerator(IDictionaryEnumerator original)
        {
            inner = original;
        }

        public DictionaryEntry Current => (DictionaryEntry)inner.Current;

        object IEnumerator.Current => inner.Current;

        public object Key => inner.Key;

        public object Value => inner.Value;

        public bool MoveNext()
        {
            return inner.MoveNext();
        }

        public void Reset()
        {
            inner.Reset();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Transport protocols; kept as data.</summary>
    public enum ConnectionProtocol : byte
    {
        Udp = 0,
        Tcp = 1,
        WebSocket = 4,
        WebSocketSecure = 5
    }

    /// <summary>Log levels of the client library.</summary>
    public enum DebugLevel : byte
    {
        OFF = 0,
        ERROR = 1,
        WARNING = 2,
        INFO = 3,
        ALL = 5
    }

    /// <summary>
    /// How a message would travel. Kept as given; nothing is sent.
    /// </summary>
    public enum DeliveryMode
    {
        Unreliable,
        Reliable,
        UnreliableUnsequenced,
        ReliableUnsequenced
    }

    /// <summary>
    /// Send options of an operation (reliability, channel, encryption), kept as given.
    /// </summary>
    public struct SendOptions
    {
        public static readonly SendOptions SendReliable = new SendOptions { Reliability = true };
        public static readonly SendOptions SendUnreliable = new SendOptions { Reliability = false };

        public DeliveryMode DeliveryMode;
        public bool Encrypt;
        public byte Channel;

        public bool Reliability
        {
            get { return DeliveryMode == DeliveryMode.Reliable; }
            set { DeliveryMode = value ? DeliveryMode.Reliable : DeliveryMode.Unreliable; }
        }
    }

    /// <summary>
    /// The parameters of an event or operation, by byte code.
    /// </summary>
    public class ParameterDictionary : Dictionary<byte, object>
    {
        public new object this[byte code]
        {
            get
            {
                TryGetValue(code, out object value);
                return value;
            }
            set { base[code] = value; }
        }
    }

    /// <summary>
    /// An event as delivered to IOnEventCallback targets: its code, sender and content.
    /// </summary>
    public class EventData
    {
        /// <summary>Parameter code of the sender's actor number (Photon's ParameterCode.ActorNr).</summary>
        public byte SenderKey = 254;

        /// <summary>Parameter code of the content (Photon's ParameterCode.Data).</summary>
        public byte CustomDataKey = 245;

        public byte Code;

        public readonly ParameterDictionary Parameters = new ParameterDictionary();

        public object this[byte key]
        {
            get { return Parameters[key]; }
            set { Parameters[key] = value; }
        }

        public int Sender
        {
            get
            {
                object value = Parameters[SenderKey];
                return value is int actor ? actor : -1;
            }
        }

        public object CustomData => Parameters[CustomDataKey];

        public override string ToString()
        {
            return "Event " + Code + " from " + Sender;
        }
    }

    /// <summary>
    /// The answer to an operation, as handed to IWebRpcCallback.
    /// </summary>
    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public readonly ParameterDictionary Parameters = new ParameterDictionary();

        public object this[byte key]
        {
            get { return Parameters[key]; }
            set { Parameters[key] = value; }
        }
    }

    /// <summary>
    /// A growable byte buffer with a read/write position, handed to custom type serializers.
    /// </summary>
    public class StreamBuffer
    {
        private readonly MemoryStream stream;

        public StreamBuffer(int size = 0)
        {
            stream = new MemoryStream(size);
        }

        public StreamBuffer(byte[] buffer)
        {
            stream = new MemoryStream();
            stream.Write(buffer, 0, buffer.Length);
            stream.Position = 0;
        }

        public int Length => (int)stream.Length;

        public int Position
        {
            get { return (int)stream.Position; }
            set { stream.Position = value; }
        }

        public int Available => Math.Max(0, Length - Position);

        public void Write(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
        }

        public void WriteByte(byte value)
        {
            stream.WriteByte(value);
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return stream.Read(buffer, offset, count);
        }

        public byte ReadByte()
        {
            int value = stream.ReadByte();
            if (value < 0)
            {
                throw new EndOfStreamException("StreamBuffer has no more bytes.");
            }
            return (byte)value;
        }

        public int Seek(long offset, SeekOrigin origin)
        {
            return (int)stream.Seek(offset, origin);
        }

        public void SetLength(long value)
        {
            stream.SetLength(value);
        }

        public byte[] ToArray()
        {
            return stream.ToArray();
        }

        public byte[] ToArrayFromPos()
        {
            byte[] all = stream.ToArray();
            byte[] rest = new byte[Math.Max(0, all.Length - Position)];
            Array.Copy(all, Position, rest, 0, rest.Length);
            return rest;
        }

        public byte[] GetBuffer()
        {
            return stream.GetBuffer();
        }
    }

    /// <summary>
    /// Big-endian number packing into byte arrays, as Photon's protocol writes them.
    /// </summary>
    public static class Protocol
    {
        public static void Serialize(short value, byte[] target, ref int targetOffset)
        {
            target[targetOffset++] = (byte)(value >> 8);
            target[targetOffset++] = (byte)value;
        }

        public static void Serialize(int value, byte[] target, ref int targetOffset)
        {
            target[targetOffset++] = (byte)(value >> 24);
            target[targetOffset++] = (byte)(value >> 16);
            target[targetOffset++] = (byte)(value >> 8);
            target[targetOffset++] = (byte)value;
        }

        public static void Serialize(float value, byte[] target, ref int targetOffset)
        {
            Serialize(BitConverter.SingleToInt32Bits(value), target, ref targetOffset);
        }

        public static void Deserialize(out short value, byte[] source, ref int offset)
        {
            value = (short)((source[offset] << 8) | source[offset + 1]);
            offset += 2;
        }

        public static void Deserialize(out int value, byte[] source, ref int offset)
        {
            value = (source[offset] << 24) | (source[offset + 1] << 16) | (source[offset + 2] << 8) | source[offset + 3];
            offset += 4;
        }

        public static void Deserialize(out float value, byte[] source, ref int offset)
        {
            Deserialize(out int bits, source, ref offset);
            value = BitConverter.Int32BitsToSingle(bits);
        }
    }

    /// <summary>Writes a custom type into a stream buffer; returns the byte count written.</summary>
    public delegate short SerializeStreamMethod(StreamBuffer outStream, object customobject);

    /// <summary>Reads a custom type from a stream buffer.</summary>
    public delegate object DeserializeStreamMethod(StreamBuffer inStream, short length);

    /// <summary>Turns a custom type into bytes.</summary>
    public delegate byte[] SerializeMethod(object customObject);

    /// <summary>Turns bytes back into a custom type.</summary>
    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    /// <summary>
    /// A custom type registered with PhotonPeer.RegisterType: its code and serializers.
    /// </summary>
    public class CustomType
    {
        public readonly Type Type;
        public readonly byte Code;
        public readonly SerializeMethod SerializeFunction;
        public readonly DeserializeMethod DeserializeFunction;
        public readonly SerializeStreamMethod SerializeStreamFunction;
        public readonly DeserializeStreamMethod DeserializeStreamFunction;

        public CustomType(Type type, byte code, SerializeMethod serializeFunction, DeserializeMethod deserializeFunction)
        {
            Type = type;
            Code = code;
            SerializeFunction = serializeFunction;
            DeserializeFunction = deserializeFunction;
        }

        public CustomType(Type type, byte code, SerializeStreamMethod serializeFunction, DeserializeStreamMethod deserializeFunction)
        {
            Type = type;
            Code = code;
            SerializeStreamFunction = serializeFunction;
            DeserializeStreamFunction = deserializeFunction;
        }
    }

    /// <summary>
    /// Traffic counters of a peer. No traffic goes out, so they stay at zero.
    /// </summary>
    public class TrafficStats
    {
        public int TotalPacketBytes { get; internal set; }
        public int TotalCommandBytes { get; internal set; }
        public int TotalPacketCount { get; internal set; }
        public int TotalCommandsInPackets { get; internal set; }
    }

    /// <summary>
    /// Photon's peer. Here it keeps the registered custom types and round-trips them through their
    /// own serializers; it opens no connection.
    /// </summary>
    public class PhotonPeer
    {
        internal static readonly Dictionary<Type, CustomType> TypeDict = new Dictionary<Type, CustomType>();
        internal static readonly Dictionary<byte, CustomType> CodeDict = new Dictionary<byte, CustomType>();

        public TrafficStats TrafficStatsIncoming { get; } = new TrafficStats();
        public TrafficStats TrafficStatsOutgoing { get; } = new TrafficStats();
        public bool TrafficStatsEnabled { get; set; }
        public int RoundTripTime { get; set; }
        public int RoundTripTimeVariance { get; set; }
        public int SentCountAllowance { get; set; } = 7;
        public int DisconnectTimeout { get; set; } = 10000;
        public bool IsSimulationEnabled { get; set; }

        public static bool RegisterType(Type customType, byte code, SerializeStreamMethod serializeMethod, DeserializeStreamMethod constructor)
        {
            return Register(new CustomType(customType, code, serializeMethod, constructor));
        }

        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            return Register(new CustomType(customType, code, serializeMethod, constructor));
        }

        private static bool Register(CustomType type)
        {
            if (TypeDict.ContainsKey(type.Type) || CodeDict.ContainsKey(type.Code))
            {
                return false;
            }
            TypeDict.Add(type.Type, type);
            CodeDict.Add(type.Code, type);
            return true;
        }

        /// <summary>The custom type registered for this type, or null.</summary>
        public static CustomType GetRegisteredType(Type type)
        {
            TypeDict.TryGetValue(type, out CustomType custom);
            return custom;
        }

        /// <summary>
        /// Writes a value with its registered serializer and reads it back with the registered
        /// deserializer, as a receiver would. Values of types not registered come back as they are.
        /// </summary>
        public static object RoundTrip(object value)
        {
            if (value == null || !TypeDict.TryGetValue(value.GetType(), out CustomType custom))
            {
                return value;
            }
            if (custom.SerializeStreamFunction != null)
            {
                StreamBuffer buffer = new StreamBuffer();
                short length = custom.SerializeStreamFunction(buffer, value);
                buffer.Position = 0;
                return custom.DeserializeStreamFunction(buffer, length);
            }
            return custom.DeserializeFunction(custom.SerializeFunction(value));
        }
    }

    /// <summary>
    /// Helpers of Photon's client library.
    /// </summary>
    public static class SupportClass
    {
        private static readonly System.Diagnostics.Stopwatch Watch = System.Diagnostics.Stopwatch.StartNew();

        /// <summary>Milliseconds since this process started using Photon.</summary>
        public static int GetTickCount()
        {
            return (int)Watch.ElapsedMilliseconds;
        }

        public static string DictionaryToString(IDictionary dictionary)
        {
            List<string> parts = new List<string>();
            foreach (DictionaryEntry entry in dictionary)
            {
                parts.Add(entry.Key + "=" + entry.Value);
            }
            return "{" + string.Join(", ", parts) + "}";
        }
    }
}

namespace ExitGames.Client.Photon.StructWrapping
{
    /// <summary>
    /// A boxed struct value, as Photon wraps them to avoid allocations.
    /// </summary>
    public class StructWrapper<T>
    {
        public T value;

        public StructWrapper(T value)
        {
            this.value = value;
        }
    }
}
