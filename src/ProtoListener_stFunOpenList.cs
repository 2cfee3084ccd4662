/*
 * Registers a listener for stFunOpenList and passes the message's funcid to
 * AppOpenManager.OnStFunOpenList unchanged.
 */
using ProtoMsg;
using UnityEngine;

public class ProtoListener_stFunOpenList
{
    public ProtoListener_stFunOpenList() { }

    public static void Setup()
    {
        ProtoManager.AddMsgListener<stFunOpenList>(OnData);
    }

    static void OnData(BaseEvent e)
    {
        ProtoEvent evt = (ProtoEvent)e;

        stFunOpenList data = evt.GetData<stFunOpenList>();
        AppOpenManager.OnStFunOpenList(data.funcid);
    }
}
