/*
 * Holds a callback slot for recording results paired with a game object.
 */
using System;
using UnityEngine;

public class VoiceInteractive : MonoBehaviour
{
    public VoiceInteractive()
    {
    }	


    /// <summary>
    /// 『语音id,语音文字,语音时长(单位：秒)』
    /// </summary>
    public System.Action<SingleVoiceModel, GameObject> OnRecord;

}
