/*
 * Keeps a running clock set from NTP servers and derives day and week boundaries from it. Awake
 * registers the static Instance and starts a sync. FixedUpdate starts another sync once
 * UPDATE_INTERVAL seconds of game time have passed, and Update advances currentTime by each
 * frame's delta between syncs. UpdateTime walks the host list, and GetNetworkTimeAsync sends one
 * NTP request per resolved address and reads the server's transmit timestamp. The static helpers
 * read Instance, so they need a live component.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using JetBrains.Annotations;
using UnityEngine;

public class NetTimeService : MonoBehaviour
{
    public static NetTimeService Instance { get; set; }
    public DateTime CurrentTime => currentTime;
    public long UnixTime => AsUnixTimeSeconds(CurrentTime);

    /// <summary>
    /// Replaced on each successful sync and advanced every frame in between.
    /// </summary>
    public DateTime currentTime;
    public const float UPDATE_INTERVAL = 15f;
    public float nextUpdateTime;
    public const int DAY_START_HOUR = 8;

    public readonly string[] timeUrls = new string[] {
        "time.nist.gov",
        "time-nw.nist.gov",
        "time-a-b.nist.gov",
        "time-b-b.nist.gov",
        "time-c-b.nist.gov",
        "time-d-b.nist.gov",
        "time-a-g.nist.gov",
        "time-b-g.nist.gov",
        "time-c-g.nist.gov",
        "time-d-g.nist.gov",
        "time-a-wwv.nist.gov",
        "time-b-wwv.nist.gov",
        "time-c-wwv.nist.gov",
        "time-d-wwv.nist.gov" };

    public void Awake()
    {
        Instance = this;

        // Starts the sync without awaiting it, so Awake returns before any reply arrives.
        UpdateTime();
    }

    public void FixedUpdate()
    {
        if (Time.time > nextUpdateTime)
        {
            UpdateTime();
        }
    }

    /// <summary>
    /// The cast to DateTimeOffset uses zero offset for Utc-kind values and the local offset for
    /// other kinds.
    /// </summary>
    public static long AsUnixTimeSeconds(System.DateTime time)
    {
        return ((System.DateTimeOffset)time).ToUnixTimeSeconds();
    }

    public static System.DateTime SecondsToUnixTime(long seconds)
    {
        return System.DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
    }

    /// <summary>
    /// Shifts back 8 hours, truncates to midnight and adds 8 hours back, which gives the latest
    /// 08:00 at or before now. At 06:00 on day D this yields 08:00 on day D−1.
    /// </summary>
    public static long DayStartUnixTime()
    {
        var time = Instance.CurrentTime;
        time = time.AddHours(-DAY_START_HOUR);
        time = time.Date;
        time = time.AddHours(DAY_START_HOUR);
        if (Instance.CurrentTime < time)
        {
            time = time.AddDays(-1);
        }
        return AsUnixTimeSeconds(time);
    }

    /// <summary>
    /// Same 8-hour shift, then steps back DayOfWeek days, with Sunday as 0. Tuesday 10:00 becomes
    /// Tuesday 02:00, then Sunday 02:00, then Sunday 08:00.
    /// </summary>
    public static long WeekStartUnixTime()
    {
        var time = Instance.CurrentTime;
        time = time.AddHours(-DAY_START_HOUR);
        time = time.AddDays(-(int)time.DayOfWeek);
        time = time.Date;
        time = time.AddHours(DAY_START_HOUR);
        return AsUnixTimeSeconds(time);
    }

    /// <summary>
    /// Adds 86400 seconds, one day, to the current day start and returns it as a UTC DateTime.
    /// </summary>
    public static DateTime NextDayStartTime()
    {
        long secondsForNewDay = DayStartUnixTime() + 60 * 60 * 24;
        return SecondsToUnixTime(secondsForNewDay);
    }

    public static TimeSpan TimeToNextDayStartTime()
    {
        return NextDayStartTime().Subtract(Instance.CurrentTime);
    }

    public static DateTime NextWeekStartTime()
    {
        long secondsForNewDay = WeekStartUnixTime() + 60 * 60 * 24 * 7;
        return SecondsToUnixTime(secondsForNewDay);
    }

    public static TimeSpan TimeToNextWeekStartTime()
    {
        return NextWeekStartTime().Subtract(Instance.CurrentTime);
    }

    /// <summary>
    /// Time.deltaTime follows Time.timeScale, so the clock between syncs runs with game time.
    /// </summary>
    public void Update()
    {
        currentTime = currentTime.AddSeconds(Time.deltaTime);
    }

    [ItemCanBeNull]
    public async Task UpdateTime()
    {
        // Set before the first await so FixedUpdate does not start another sync while this one
        // waits.
        nextUpdateTime = Time.time + UPDATE_INTERVAL;

        foreach (var url in timeUrls)
        {
            var (result, time) = await GetNetworkTimeAsync(url);
            // If we are getting a network error then we should keep using the old time
            if (!result)
            {
                return;
            }

            // A default time means no address of this host answered usefully, so the next host is
            // tried.
            if (time == default(DateTime))
            {
                continue;
            }

            // The first usable answer wins and the remaining hosts are skipped.
            currentTime = time;
            nextUpdateTime = Time.time + UPDATE_INTERVAL;
            break;
        }
    }

#nullable enable
    public async Task<(bool Result, DateTime Time)> GetNetworkTimeAsync(string ntpServer)
    {
        var addresses = await Dns.GetHostAddressesAsync(ntpServer);
        if (addresses == null)
        {
            return (false, default);
        }

        // A standard NTP request is 48 bytes, all zero except the first.
        var ntpData = new byte[48];

        ntpData[0] = 0x1B; //LeapIndicator = 0 (no warning), VersionNum = 3 (IPv4 only), Mode = 3 (Client Mode)

        // Try all of the addresses in the list
        foreach (var address in addresses)
        {
            // Port 123 is the standard NTP port.
            IPEndPoint ipEndPoint = new IPEndPoint(address, 123);
            try
            {
                using (UdpClient client = new UdpClient())
                {
                    var bytesSentValue = await client.SendAsync(ntpData, ntpData.Length, ipEndPoint);
                    if (bytesSentValue != ntpData.Length)
                    {
                        continue;
                    }

                    // An unanswered request is abandoned after one update interval and the next address is tried.
                    var receiveTask = client.ReceiveAsync();
                    if (await Task.WhenAny(receiveTask, Task.Delay(TimeSpan.FromSeconds(UPDATE_INTERVAL))) != receiveTask)
                    {
                        continue;
                    }
                    var readResult = await receiveTask;

                    var serverResponse = readResult.Buffer;
                    client.Close();
                    // Only a full 48-byte reply contains the transmit timestamp at offset 40.
                    if (serverResponse == null || serverResponse.Length != 48)
                    {
                        continue;
                    }

                    //Offset to get to the "Transmit Timestamp" field (time at which the reply departed the server for the client, in 64-bit timestamp format."
                    const byte serverReplyTime = 40;

                    //Get the seconds part
                    ulong intPart = BitConverter.ToUInt32(serverResponse, serverReplyTime);

                    //Get the seconds fraction
                    ulong fractPart = BitConverter.ToUInt32(serverResponse, serverReplyTime + 4);

                    //Convert From big-endian to little-endian
                    intPart = SwapEndianness(intPart);
                    fractPart = SwapEndianness(fractPart);

                    // intPart counts seconds since 1900 and fractPart counts 1/2^32 parts of a
                    // second, so a fraction of 0x80000000 adds 500 ms.
                    var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);

                    //**UTC** time
                    var networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds);

                    return (true, networkDateTime);
                }
            }
            catch (Exception e)
            {
                // Any failure on this address, whether send, receive or parse, moves on to the
                // next one.
                continue;
            }
        }

        // If we have gone through all of the addresses that haven't succeeded yet we should return true because it isn't a network error.
        return (true, default);
#nullable restore
    }

    /// <summary>
    /// Reverses the order of the low four bytes: 0x11223344 becomes 0x44332211.
    /// </summary>
    public static uint SwapEndianness(ulong x)
    {
        return (uint)(((x & 0x000000ff) << 24) +
                       ((x & 0x0000ff00) << 8) +
                       ((x & 0x00ff0000) >> 8) +
                       ((x & 0xff000000) >> 24));
    }
}
