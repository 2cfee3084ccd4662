/*
 * Keeps per-channel chat preferences in a lazily created shared instance: whether a channel
 * receives messages and whether its voice messages auto-play. Setters store one value per channel
 * id, and getters fall back to a default for channels never set.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatSettingManager {

	private static ChatSettingManager instance;

    /// <summary> 保存频道信息列表 </summary>
    private Dictionary<int, bool> channelDict;
    /// <summary> 保存频道是否自动播放语音列表 </summary>
    private Dictionary<int, bool> voiceDict;

    private bool _isAutoPlayVoice;

    public ChatSettingManager()
    {
        channelDict = new Dictionary<int, bool>();
        voiceDict = new Dictionary<int, bool>();
    }

    public static ChatSettingManager Instance
    {
        get 
        {
            // Created on first read; the public constructor still allows separate instances with
            // their own dictionaries.
            if (instance == null)
            {
                instance = new ChatSettingManager();
            }

            return instance;
        }
    }


    /// <summary>
    /// 设置频道接受消息状态
    /// </summary>
    /// <param name="channel">频道</param>
    /// <param name="b">是否接受</param>
    public void SetChannelState(int channel, bool b)
    {
        // Adds a new channel or overwrites an existing one, so repeated calls keep only the last
        // value.
        if (!channelDict.ContainsKey(channel))
        {
            channelDict.Add(channel, b);
        }
        else
		{
            channelDict[channel] = b;
        }
    }


    /// <summary>
    /// 设置频道自动播放语音状态
    /// </summary>
    /// <param name="channel">频道</param>
    /// <param name="b">是否自动语音播放</param>
    public void SetVoiceState(int channel, bool b)
    {
        if (!voiceDict.ContainsKey(channel))
        {
            voiceDict.Add(channel, b);
        }
        else
        {
            voiceDict[channel] = b;
        }
    }

    /// <summary>
    /// 获取频道个性化设置
    /// </summary>
    public bool GetChannelState(int channel)
	{
		// A channel never set, such as channel 3, receives messages here, yet GetVoicelState
		// returns false for it.
		if (!channelDict.ContainsKey(channel))
		{//没有设置过的频道，默认为接受消息
			return true;
		}

        return channelDict[channel];
    }

    /// <summary>
    /// 获取频道个性化语音自动播放设置
    /// </summary>
    public bool GetVoicelState(int channel)
    {
        if (!voiceDict.ContainsKey(channel))
        {//没有设置过的频道，默认为不自动播放语音
            return false;
        }

        return voiceDict[channel];
    }
}
