// Stand-in for Photon PUN 2 (Photon.Pun): PhotonStream and PhotonMessageInfo; a stream keeps its values in order.
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>
    /// The values an observed component writes or reads, in order. A written stream's ToArray
    /// is what a reading stream takes.
    /// </summary>
    public class PhotonStream
    {
        private List<object> writeData;
        private object[] readData;
        private int currentItem;

        public PhotonStream(bool write, object[] incomingData)
        {
            IsWriting = write;
            if (write)
            {
                writeData = incomingData == null ? new List<object>() : new List<object>(incomingData);
            }
            else
            {
                readData = incomingData ?? new object[0];
            }
        }

        public bool IsWriting { get; private set; }

        public bool IsReading => !IsWriting;

        public int Count => IsWriting ? writeData.Count : readData.Length;

        public int CurrentItem => currentItem;

        public void SetReadStream(object[] incomingData, int pos = 0)
        {
            IsWriting = false;
            readData = incomingData ?? new object[0];
            currentItem = pos;
            writeData = null;
        }

        public void SetWriteStream(List<object> newWriteData, int pos = 0)
        {
            IsWriting = true;
            writeData = newWriteData ?? new List<object>();
            if (pos < writeData.Count)
            {
                writeData.RemoveRange(pos, writeData.Count - pos);
            }
            currentItem = pos;
            readData = null;
        }

        public void ResetWriteStream()
        {
            writeData?.Clear();
        }

        /// <summary>The next value written by the other side.</summary>
        public object ReceiveNext()
        {
            if (IsWriting)
            {
                Debug.LogError("Error: you cannot read this stream that you are writing!");
                return null;
            }
            object value = readData[currentItem];
            currentItem++;
            return value;
        }

        /// <summary>The next value, left in the stream.</summary>
        public object PeekNext()
        {
            if (IsWriting)
            {
                Debug.LogError("Error: you cannot read this stream that you are writing!");
                return null;
            }
            return readData[currentItem];
        }

        public void SendNext(object obj)
        {
            if (!IsWriting)
            {
                Debug.LogError("Error: you cannot write/send to this stream that you are reading!");
                return;
            }
            writeData.Add(obj);
        }

        /// <summary>The game's call form for writing a byte block: the same as SendNext.</summary>
        public void Write(byte[] data)
        {
            SendNext(data);
        }

        /// <summary>True while a reading stream has values left.</summary>
        public bool HasNext()
        {
            return IsReading && currentItem < readData.Length;
        }

        public bool CopyToListAndClear(List<object> target)
        {
            if (!IsWriting)
            {
                return false;
            }
            target.AddRange(writeData);
            writeData.Clear();
            return true;
        }

        public object[] ToArray()
        {
            return IsWriting ? writeData.ToArray() : readData;
        }

        private void Exchange<T>(ref T value)
        {
            if (IsWriting)
            {
                writeData.Add(value);
            }
            else if (readData.Length > currentItem)
            {
                value = (T)readData[currentItem];
                currentItem++;
            }
        }

        public void Serialize(ref bool myBool)
        {
            Exchange(ref myBool);
        }

        public void Serialize(ref byte value)
        {
            Exchange(ref value);
        }

        public void Serialize(ref short value)
        {
            Exchange(ref value);
        }

        public void Serialize(ref char value)
        {
            Exchange(ref value);
        }

        public void Serialize(ref int myInt)
        {
            Exchange(ref myInt);
        }

        public void Serialize(ref long value)
        {
            Exchange(ref value);
        }

        public void Serialize(ref float obj)
        {
            Exchange(ref obj);
        }

        public void Serialize(ref double value)
        {
            Exchange(ref value);
        }

        public void Serialize(ref string value)
        {
            Exchange(ref value);
        }

        public void Serialize(ref Vector2 obj)
        {
            Exchange(ref obj);
        }

        public void Serialize(ref Vector3 obj)
        {
            Exchange(ref obj);
        }

        public void Serialize(ref Quaternion obj)
        {
            Exchange(ref obj);
        }

        /// <summary>Writes the player's actor number; reads the player of the current room.</summary>
        public void Serialize(ref Player obj)
        {
            if (IsWriting)
            {
                writeData.Add(obj?.ActorNumber ?? 0);
            }
            else if (readData.Length > currentItem)
            {
                int actor = (int)readData[currentItem];
                currentItem++;
                obj = PhotonNetwork.CurrentRoom?.GetPlayer(actor);
            }
        }
    }

    /// <summary>
    /// Who sent an RPC, instantiate or serialization, when (server time) and through which view.
    /// </summary>
    public struct PhotonMessageInfo
    {
        private readonly int timeInt;

        public readonly Player Sender;

        public readonly PhotonView photonView;

        public PhotonMessageInfo(Player player, int timestamp, PhotonView view)
        {
            Sender = player;
            timeInt = timestamp;
            photonView = view;
        }

        public double timestamp => SentServerTime;

        public double SentServerTime => (uint)timeInt / 1000.0;

        public int SentServerTimestamp => timeInt;

        public override string ToString()
        {
            return string.Format("[PhotonMessageInfo: Sender='{1}' Senttime={0}]", SentServerTime, Sender);
        }
    }
}
