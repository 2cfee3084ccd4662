/*
 * Holds a local copy of boolean flags kept over the socket connection. Setup rebuilds them from 32
 * unsigned ints, each expanded by ByteUtil.ToBitArray to width 32, for 32 × 32 = 1024 flags.
 * SetBuffer only sends a request; the local flag changes when a 6782 message arrives, which also
 * fires and discards any callbacks waiting on that index. Indices past the loaded flags read
 * false.
 */
using System;
using System.Collections.Generic;

public class BufferManager {
    private const int bufferEnumlen = 32;

    private static List<bool> bufferList = new List<bool>();

    private static Dictionary<int, Action> callbackDictionary = new Dictionary<int, Action>();

    public static void Setup(ByteArray data) {
        bufferList.Clear();

        for (int i = 0; i < bufferEnumlen; i++) {
            bool[] boolArray = ByteUtil.ToBitArray(data.ReadUnsignedInt(), bufferEnumlen);
            bufferList.AddRange(boolArray);
        }

        Toolbar.Instance.updateAppNewTag();

        SocketManager.AddCmdListener(6782u, OnCmd_6782);
    }

    public static bool GetBuffer(BufferEnum buffer) {
        int index = (int)buffer;

        if (index < bufferList.Count) {
            return bufferList[index];
        }

        return false;
    }

    public static void SetBuffer(BufferEnum buffer, bool flag, Action callback = null) {
        int index = (int)buffer;

        // Callbacks for the same index are combined, so all of them run on the next reply.
        if (callback != null) {
            if (callbackDictionary.ContainsKey(index)) {
                callbackDictionary[index] += callback;
            } else {
                callbackDictionary.Add(index, callback);
            }
        }

        // Convert.ToByte sends true as 1 and false as 0.
        SocketManager.Send(6783u, index, Convert.ToByte(flag));
    }

    public static bool GetBuffer(int index) {
        if (index < bufferList.Count) {
            return bufferList[index];
        }
  
        return false;
    }

    public static void SetBuffer(int index, bool flag, Action callback = null) {
        if (callback != null) {
            if (callbackDictionary.ContainsKey(index)) {
                callbackDictionary[index] += callback;
            } else {
                callbackDictionary.Add(index, callback);
            }
        }

        SocketManager.Send(6783u, index, Convert.ToByte(flag));
    }

    private static void OnCmd_6782(BaseEvent e) {
        SocketEvent se = e as SocketEvent;
        Cmd_6782 cmd_6782 = new Cmd_6782(se.Data);

        bufferList[cmd_6782.index] = cmd_6782.flag;

        if (callbackDictionary.ContainsKey(cmd_6782.index)) {
            Action callback = callbackDictionary[cmd_6782.index];
            // The entry is removed before invoking, so a callback that calls SetBuffer again waits
            // for a later reply.
            callbackDictionary.Remove(cmd_6782.index);
            callback();
        } 
    }
}
