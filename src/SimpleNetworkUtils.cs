using Photon.Pun;
using UnityEngine;

public static class SimpleNetworkUtils
{
    public static long Offset = 0;
    public static bool UseOffset = false;

    /// <summary>
    /// Objects without a PhotonView, or a null transform, get overrideSeed unchanged.
    /// </summary>
    public static int GetDeterministicSeed(Transform trans, int overrideSeed = 12345)
    {
        if (trans && trans.gameObject.TryGetComponent(out PhotonView pv))
        {
            return GetDeterministicSeed(pv);
        }

        return overrideSeed;
    }

    public static int GetDeterministicSeed(PhotonView pv, int overrideSeed = 12345)
    {
        // 12345 is the sentinel for "no override", so passing 12345 explicitly behaves as unset.
        if(overrideSeed != 12345)
        {
            return GetDeterministicSeed(overrideSeed);
        }

        //40 bit max
        var viewId = pv.ViewID;
        //11 bit max
        var instantiateId = pv.InstantiationId;
        //1 bit max
        var isRoomV = pv.IsRoomView ? 0b1 : 0b0;

        // Only view properties are combined, so every client gets the same seed for the same view.
        long combined = (long)viewId | ((long)instantiateId << 40) | ((long)isRoomV << 51);
        return GetDeterministicSeed((int)(combined ^ (combined >> 32)));
    }

    public static int GetDeterministicSeed(int seed)
    {
        //We want different seeds for different levels of a quest, this numeric conversion is to help scramble the dispersal of seeds a little
        long multiplied = ((long)seed * 0x1945L) & 0x7fffffff;
        int scrambled = (int)((multiplied >> 15) | ((multiplied & 0x7111) << 17)) ^ 0x1ABC;

        return scrambled;
    }

    public static bool HasTimestampBeenReached(int timeStampToReach)
    {
        if (!UseOffset)
        {
            return PhotonNetwork.ServerTimestamp >= timeStampToReach;
        }
        // Offset shifts the local view of server time on top of ServerTimestamp.
        return PhotonNetwork.ServerTimestamp + Offset >= timeStampToReach;
    }

    /// <summary>
    /// Moves the target earlier by the time already elapsed between set and target.
    /// </summary>
    public static bool HasTimestampBeenReached(int timeStampToReach, int timeWhenTimeStampGotSet)
    {
        int passedTime = GetAlreadyPassedMsToTimestamp(timeStampToReach, timeWhenTimeStampGotSet);
        return HasTimestampBeenReached(timeStampToReach - passedTime);
    }

    /// <summary>
    /// Returns the time left in millisec until the timestamp will be reached.
    /// </summary>
    /// <returns>Milliseconds [ms] untils timestamp is reached.</returns>
    public static int GetRemainingMsToTimeStamp(int timeStampToReach)
    {
        if (!UseOffset)
        {
            return timeStampToReach - PhotonNetwork.ServerTimestamp;
        }    
        return timeStampToReach - (PhotonNetwork.ServerTimestamp + (int)Offset);
    }

    public static int GetAlreadyPassedMsToTimestamp(int timeStampToReach, int timeWhenTimeStampGotSet)
    {
        // Equals timeStampToReach - timeWhenTimeStampGotSet, e.g. 5000 - 2000 = 3000. The current
        // time cancels out.
        return GetRemainingMsToTimeStamp(timeStampToReach) - GetRemainingMsToTimeStamp(timeWhenTimeStampGotSet);
    }
}
