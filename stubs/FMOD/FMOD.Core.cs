// Stand-in for the FMOD core API (namespace FMOD): handles and enums as called; no mixer, no sound.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace FMOD
{
    /// <summary>Result code of every FMOD call.</summary>
    public enum RESULT
    {
        OK,
        ERR_BADCOMMAND,
        ERR_CHANNEL_ALLOC,
        ERR_CHANNEL_STOLEN,
        ERR_DMA,
        ERR_DSP_CONNECTION,
        ERR_DSP_DONTPROCESS,
        ERR_DSP_FORMAT,
        ERR_DSP_INUSE,
        ERR_DSP_NOTFOUND,
        ERR_DSP_RESERVED,
        ERR_DSP_SILENCE,
        ERR_DSP_TYPE,
        ERR_FILE_BAD,
        ERR_FILE_COULDNOTSEEK,
        ERR_FILE_DISKEJECTED,
        ERR_FILE_EOF,
        ERR_FILE_ENDOFDATA,
        ERR_FILE_NOTFOUND,
        ERR_FORMAT,
        ERR_HEADER_MISMATCH,
        ERR_HTTP,
        ERR_HTTP_ACCESS,
        ERR_HTTP_PROXY_AUTH,
        ERR_HTTP_SERVER_ERROR,
        ERR_HTTP_TIMEOUT,
        ERR_INITIALIZATION,
        ERR_INITIALIZED,
        ERR_INTERNAL,
        ERR_INVALID_FLOAT,
        ERR_INVALID_HANDLE,
        ERR_INVALID_PARAM,
        ERR_INVALID_POSITION,
        ERR_INVALID_SPEAKER,
        ERR_INVALID_SYNCPOINT,
        ERR_INVALID_THREAD,
        ERR_INVALID_VECTOR,
        ERR_MAXAUDIBLE,
        ERR_MEMORY,
        ERR_MEMORY_CANTPOINT,
        ERR_NEEDS3D,
        ERR_NEEDSHARDWARE,
        ERR_NET_CONNECT,
        ERR_NET_SOCKET_ERROR,
        ERR_NET_URL,
        ERR_NET_WOULD_BLOCK,
        ERR_NOTREADY,
        ERR_OUTPUT_ALLOCATED,
        ERR_OUTPUT_CREATEBUFFER,
        ERR_OUTPUT_DRIVERCALL,
        ERR_OUTPUT_FORMAT,
        ERR_OUTPUT_INIT,
        ERR_OUTPUT_NODRIVERS,
        ERR_PLUGIN,
        ERR_PLUGIN_MISSING,
        ERR_PLUGIN_RESOURCE,
        ERR_PLUGIN_VERSION,
        ERR_RECORD,
        ERR_REVERB_CHANNELGROUP,
        ERR_REVERB_INSTANCE,
        ERR_SUBSOUNDS,
        ERR_SUBSOUND_ALLOCATED,
        ERR_SUBSOUND_CANTMOVE,
        ERR_TAGNOTFOUND,
        ERR_TOOMANYCHANNELS,
        ERR_TRUNCATED,
        ERR_UNIMPLEMENTED,
        ERR_UNINITIALIZED,
        ERR_UNSUPPORTED,
        ERR_VERSION,
        ERR_EVENT_ALREADY_LOADED,
        ERR_EVENT_LIVEUPDATE_BUSY,
        ERR_EVENT_LIVEUPDATE_MISMATCH,
        ERR_EVENT_LIVEUPDATE_TIMEOUT,
        ERR_EVENT_NOTFOUND,
        ERR_STUDIO_UNINITIALIZED,
        ERR_STUDIO_NOT_LOADED,
        ERR_INVALID_STRING,
        ERR_ALREADY_LOCKED,
        ERR_NOT_LOCKED,
        ERR_RECORD_DISCONNECTED,
        ERR_TOOMANYSAMPLES,
    }

    /// <summary>FMOD's 128-bit id, laid out as Studio writes it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct GUID : IEquatable<GUID>
    {
        public int Data1;
        public int Data2;
        public int Data3;
        public int Data4;

        public GUID(Guid guid)
        {
            byte[] bytes = guid.ToByteArray();
            Data1 = BitConverter.ToInt32(bytes, 0);
            Data2 = BitConverter.ToInt32(bytes, 4);
            Data3 = BitConverter.ToInt32(bytes, 8);
            Data4 = BitConverter.ToInt32(bytes, 12);
        }

        public bool IsNull => Data1 == 0 && Data2 == 0 && Data3 == 0 && Data4 == 0;

        public static GUID Parse(string s) => new GUID(Guid.Parse(s));

        public Guid ToGuid()
        {
            byte[] bytes = new byte[16];
            BitConverter.GetBytes(Data1).CopyTo(bytes, 0);
            BitConverter.GetBytes(Data2).CopyTo(bytes, 4);
            BitConverter.GetBytes(Data3).CopyTo(bytes, 8);
            BitConverter.GetBytes(Data4).CopyTo(bytes, 12);
            return new Guid(bytes);
        }

        public bool Equals(GUID other) => Data1 == other.Data1 && Data2 == other.Data2 && Data3 == other.Data3 && Data4 == other.Data4;

        public override bool Equals(object obj) => obj is GUID other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Data1, Data2, Data3, Data4);

        public static bool operator ==(GUID a, GUID b) => a.Equals(b);

        public static bool operator !=(GUID a, GUID b) => !a.Equals(b);

        public static implicit operator Guid(GUID guid) => guid.ToGuid();

        public static implicit operator GUID(Guid guid) => new GUID(guid);

        public override string ToString() => ToGuid().ToString("B");
    }

    /// <summary>A 3D vector in FMOD's layout.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VECTOR
    {
        public float x;
        public float y;
        public float z;
    }

    /// <summary>Position, velocity and orientation of a 3D sound.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ATTRIBUTES_3D
    {
        public VECTOR position;
        public VECTOR velocity;
        public VECTOR forward;
        public VECTOR up;
    }

    /// <summary>Sound creation flags.</summary>
    [Flags]
    public enum MODE : uint
    {
        DEFAULT = 0x00000000,
        LOOP_OFF = 0x00000001,
        LOOP_NORMAL = 0x00000002,
        LOOP_BIDI = 0x00000004,
        _2D = 0x00000008,
        _3D = 0x00000010,
        CREATESTREAM = 0x00000080,
        CREATESAMPLE = 0x00000100,
        CREATECOMPRESSEDSAMPLE = 0x00000200,
        OPENUSER = 0x00000400,
        OPENMEMORY = 0x00000800,
        OPENMEMORY_POINT = 0x10000000,
        OPENRAW = 0x00001000,
        OPENONLY = 0x00002000,
        ACCURATETIME = 0x00004000,
        NONBLOCKING = 0x00010000,
    }

    /// <summary>Units of time and position.</summary>
    [Flags]
    public enum TIMEUNIT : uint
    {
        MS = 0x00000001,
        PCM = 0x00000002,
        PCMBYTES = 0x00000004,
        RAWBYTES = 0x00000008,
        PCMFRACTION = 0x00000010,
    }

    /// <summary>Sample formats.</summary>
    public enum SOUND_FORMAT
    {
        NONE,
        PCM8,
        PCM16,
        PCM24,
        PCM32,
        PCMFLOAT,
        BITSTREAM,
        MAX
    }

    /// <summary>Speaker modes.</summary>
    public enum SPEAKERMODE
    {
        DEFAULT,
        RAW,
        MONO,
        STEREO,
        QUAD,
        SURROUND,
        _5POINT1,
        _7POINT1,
        _7POINT1POINT4,
        MAX,
    }

    /// <summary>Positions in a channel's DSP chain.</summary>
    public enum CHANNELCONTROL_DSP_INDEX
    {
        HEAD = -1,
        FADER = -2,
        TAIL = -3,
    }

    /// <summary>System callback kinds.</summary>
    [Flags]
    public enum SYSTEM_CALLBACK_TYPE : uint
    {
        DEVICELISTCHANGED = 0x00000001,
        DEVICELOST = 0x00000002,
        MEMORYALLOCATIONFAILED = 0x00000004,
        THREADCREATED = 0x00000008,
        BADDSPCONNECTION = 0x00000010,
        PREMIX = 0x00000020,
        POSTMIX = 0x00000040,
        ERROR = 0x00000080,
        ALL = 0xFFFFFFFF,
    }

    public delegate RESULT SYSTEM_CALLBACK(IntPtr system, SYSTEM_CALLBACK_TYPE type, IntPtr commanddata1, IntPtr commanddata2, IntPtr userdata);

    public delegate RESULT SOUND_PCMREAD_CALLBACK(IntPtr sound, IntPtr data, uint datalen);

    public delegate RESULT SOUND_PCMSETPOS_CALLBACK(IntPtr sound, int subsound, uint position, TIMEUNIT postype);

    /// <summary>Extra settings for createSound; kept as given.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CREATESOUNDEXINFO
    {
        public int cbsize;
        public uint length;
        public uint fileoffset;
        public int numchannels;
        public int defaultfrequency;
        public SOUND_FORMAT format;
        public uint decodebuffersize;
        public int initialsubsound;
        public int numsubsounds;
        public IntPtr inclusionlist;
        public int inclusionlistnum;
        public SOUND_PCMREAD_CALLBACK pcmreadcallback;
        public SOUND_PCMSETPOS_CALLBACK pcmsetposcallback;
        public IntPtr userdata;
    }

    /// <summary>A created sound: a handle; nothing is decoded.</summary>
    public struct Sound
    {
        public IntPtr handle;

        public Sound(IntPtr ptr)
        {
            handle = ptr;
        }

        public RESULT release()
        {
            handle = IntPtr.Zero;
            return RESULT.OK;
        }

        public bool hasHandle() => handle != IntPtr.Zero;

        public void clearHandle()
        {
            handle = IntPtr.Zero;
        }
    }

    /// <summary>A DSP unit; keeps its bypass flag and float parameters.</summary>
    public struct DSP
    {
        public IntPtr handle;

        public DSP(IntPtr ptr)
        {
            handle = ptr;
        }

        public RESULT setParameterFloat(int index, float value)
        {
            // Any index is accepted. A handle with no state gets fresh state instead of an error.
            // FMOD returns ERR_INVALID_PARAM for an index the DSP does not have and
            // ERR_INVALID_HANDLE for an invalid handle.
            Handles.Get<DspState>(ref handle).Floats[index] = value;
            return RESULT.OK;
        }

        public RESULT getParameterFloat(int index, out float value)
        {
            // An index never set reads as 0 in this stub, not as the parameter's default value as
            // in FMOD.
            Handles.Get<DspState>(ref handle).Floats.TryGetValue(index, out value);
            return RESULT.OK;
        }

        public RESULT setBypass(bool bypass)
        {
            Handles.Get<DspState>(ref handle).Bypass = bypass;
            return RESULT.OK;
        }

        public RESULT getBypass(out bool bypass)
        {
            bypass = Handles.Get<DspState>(ref handle).Bypass;
            return RESULT.OK;
        }

        public bool hasHandle() => handle != IntPtr.Zero;
    }

    internal sealed class DspState
    {
        public readonly Dictionary<int, float> Floats = new Dictionary<int, float>();
        public bool Bypass;
    }

    internal sealed class ChannelState
    {
        public bool Paused;
        public float Pitch = 1f;
        public float Volume = 1f;
        public readonly List<DSP> Dsps = new List<DSP>();
    }

    /// <summary>A playing channel: keeps pause, pitch and volume; its position does not move.</summary>
    public struct Channel
    {
        public IntPtr handle;

        public Channel(IntPtr ptr)
        {
            handle = ptr;
        }

        public RESULT setPaused(bool paused)
        {
            Handles.Get<ChannelState>(ref handle).Paused = paused;
            return RESULT.OK;
        }

        public RESULT getPaused(out bool paused)
        {
            paused = Handles.Get<ChannelState>(ref handle).Paused;
            return RESULT.OK;
        }

        public RESULT setPitch(float pitch)
        {
            Handles.Get<ChannelState>(ref handle).Pitch = pitch;
            return RESULT.OK;
        }

        public RESULT getPitch(out float pitch)
        {
            pitch = Handles.Get<ChannelState>(ref handle).Pitch;
            return RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            Handles.Get<ChannelState>(ref handle).Volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            volume = Handles.Get<ChannelState>(ref handle).Volume;
            return RESULT.OK;
        }

        public RESULT getPosition(out uint position, TIMEUNIT postype)
        {
            // Always 0 in this stub, since nothing moves a channel's position; FMOD reports how
            // far playback has gone.
            position = 0;
            return handle == IntPtr.Zero ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT stop()
        {
            // Does nothing in this stub. FMOD stops the channel, after which its handle is no
            // longer valid.
            return RESULT.OK;
        }

        public bool hasHandle() => handle != IntPtr.Zero;

        public void clearHandle()
        {
            handle = IntPtr.Zero;
        }
    }

    /// <summary>A group of channels: keeps its DSP chain, pause and volume.</summary>
    public struct ChannelGroup
    {
        public IntPtr handle;

        public ChannelGroup(IntPtr ptr)
        {
            handle = ptr;
        }

        public RESULT getDSP(int index, out DSP dsp)
        {
            ChannelState state = Handles.Get<ChannelState>(ref handle);
            // Any index is served by adding DSPs until it exists, and every negative index (HEAD,
            // FADER, TAIL) maps to position 0. FMOD returns ERR_INVALID_PARAM for an index past
            // the chain and resolves those special indices to their own units.
            while (state.Dsps.Count <= Math.Max(index, 0))
            {
                state.Dsps.Add(new DSP(Handles.New(new DspState())));
            }
            dsp = state.Dsps[Math.Max(index, 0)];
            return RESULT.OK;
        }

        public RESULT addDSP(int index, DSP dsp)
        {
            ChannelState state = Handles.Get<ChannelState>(ref handle);
            if (index < 0 || index > state.Dsps.Count)
            {
                state.Dsps.Add(dsp);
            }
            else
            {
                state.Dsps.Insert(index, dsp);
            }
            return RESULT.OK;
        }

        public RESULT removeDSP(DSP dsp)
        {
            Handles.Get<ChannelState>(ref handle).Dsps.RemoveAll(d => d.handle == dsp.handle);
            return RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            Handles.Get<ChannelState>(ref handle).Paused = paused;
            return RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            Handles.Get<ChannelState>(ref handle).Volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            volume = Handles.Get<ChannelState>(ref handle).Volume;
            return RESULT.OK;
        }

        public bool hasHandle() => handle != IntPtr.Zero;
    }

    /// <summary>
    /// The core system. This machine has no output device, so the driver list is empty.
    /// </summary>
    public struct System
    {
        public IntPtr handle;

        private static ChannelGroup master;
        private static int driver;
        private static SYSTEM_CALLBACK callback;
        private static SYSTEM_CALLBACK_TYPE callbackMask;

        public System(IntPtr ptr)
        {
            handle = ptr;
        }

        public bool hasHandle() => handle != IntPtr.Zero;

        public RESULT getNumDrivers(out int numdrivers)
        {
            numdrivers = 0;
            return RESULT.OK;
        }

        public RESULT getDriver(out int id)
        {
            id = driver;
            return RESULT.OK;
        }

        public RESULT setDriver(int id)
        {
            driver = id;
            return RESULT.OK;
        }

        public RESULT getDriverInfo(int id, out string name, int namelen, out Guid guid, out int systemrate, out SPEAKERMODE speakermode, out int speakermodechannels)
        {
            name = string.Empty;
            guid = Guid.Empty;
            systemrate = 0;
            speakermode = SPEAKERMODE.DEFAULT;
            speakermodechannels = 0;
            return RESULT.ERR_INVALID_PARAM;
        }

        public RESULT getSoftwareFormat(out int samplerate, out SPEAKERMODE speakermode, out int numrawspeakers)
        {
            samplerate = 48000;
            speakermode = SPEAKERMODE.STEREO;
            numrawspeakers = 0;
            return RESULT.OK;
        }

        public RESULT setCallback(SYSTEM_CALLBACK callback, SYSTEM_CALLBACK_TYPE callbackmask = SYSTEM_CALLBACK_TYPE.ALL)
        {
            // Only stored: this stub never calls it, whereas FMOD invokes it for the kinds in the
            // mask.
            System.callback = callback;
            callbackMask = callbackmask;
            return RESULT.OK;
        }

        /// <summary>
        /// Neither overload opens a file or fails here. FMOD returns an error such as
        /// ERR_FILE_NOTFOUND for a missing file.
        /// </summary>
        public RESULT createSound(string name, MODE mode, ref CREATESOUNDEXINFO exinfo, out Sound sound)
        {
            sound = new Sound(Handles.New(exinfo));
            return RESULT.OK;
        }

        public RESULT createSound(string name, MODE mode, out Sound sound)
        {
            sound = new Sound(Handles.New(name));
            return RESULT.OK;
        }

        public RESULT playSound(Sound sound, ChannelGroup channelgroup, bool paused, out Channel channel)
        {
            // The channelgroup argument is ignored and a channel is made even for an invalid
            // sound. FMOD plays into the given group, or the master group when its handle is zero.
            ChannelState state = new ChannelState { Paused = paused };
            channel = new Channel(Handles.New(state));
            return sound.handle == IntPtr.Zero ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT getMasterChannelGroup(out ChannelGroup channelgroup)
        {
            if (master.handle == IntPtr.Zero)
            {
                master = new ChannelGroup(Handles.New(new ChannelState()));
            }
            channelgroup = master;
            return RESULT.OK;
        }

        public RESULT update()
        {
            // Does nothing in this stub; FMOD's update does the system's per-frame work and fires
            // its callbacks.
            return RESULT.OK;
        }
    }

    /// <summary>Hands out the handles of this stand-in and the state behind each.</summary>
    internal static class Handles
    {
        private static readonly Dictionary<IntPtr, object> states = new Dictionary<IntPtr, object>();
        private static long next;

        public static IntPtr New(object state)
        {
            IntPtr ptr = new IntPtr(Interlocked.Increment(ref next));
            states[ptr] = state;
            return ptr;
        }

        public static bool TryGet<T>(IntPtr ptr, out T state) where T : class
        {
            state = null;
            if (ptr != IntPtr.Zero && states.TryGetValue(ptr, out object value))
            {
                state = value as T;
            }
            return state != null;
        }

        /// <summary>The state behind a handle, made on first use for a handle that has none.</summary>
        public static T Get<T>(ref IntPtr ptr) where T : class, new()
        {
            if (TryGet(ptr, out T state))
            {
                return state;
            }
            state = new T();
            ptr = New(state);
            return state;
        }

        public static void Remove(IntPtr ptr)
        {
            states.Remove(ptr);
        }
    }
}
