/*
 * Queues voice clips and plays them one at a time through VoiceManager, lowest sort value first.
 * Add drops clips whose channel has voice turned off in ChatSettingManager, then re-sorts the
 * queue and starts playback if nothing is playing. Play takes the head of the queue and sets the
 * busy flag. Next must be called after each clip ends so the following clip can start. Stop halts
 * playback and empties the queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class VoicePlayList  
{
	private static VoicePlayList instance;
	
	//播放语音队列
	private List<SingleVoiceModel> list;
	
	private bool isPlaying = false;		//用来标记是否正在播放语音
	
	private bool isOpen = true;
	
	public VoicePlayList()
	{
		list = new List<SingleVoiceModel>();
	}
	
	public static VoicePlayList Instance
	{
		get 
		{
		    if (instance == null)
		    {
		       instance = new VoicePlayList();
		    }
		    
		    return instance; 
		}
	}
	
	public void Add(SingleVoiceModel voice, int channel)
	{
        if (!ChatSettingManager.Instance.GetVoicelState(channel))
        {
            return;
        }
			
        // The whole queue is re-sorted on each add, and List.Sort is not stable, so clips with
        // equal sort values may not keep their arrival order.
        list.Add(voice);
        
        //按照优先级排序， 1与2 比较。  所以是升序                                       
        list.Sort(SortList);
        

        //如果当前没有在播放，自动播放					
		if (!isPlaying)
		{
		     Next();
		}
		else
		{
			Debug.Log(LanguageXml.GetLanguage("有语音正在播放..."));
		}
	}
	
	/// <summary>
	/// Ascending comparison, so a clip with sort 1 is placed before one with sort 2 and plays
	/// first.
	/// </summary>
	int SortList(SingleVoiceModel voice1, SingleVoiceModel voice2)
	{
		if (voice1.sort < voice2.sort)
		{
			return -1;
		}
		else if (voice1.sort > voice2.sort)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
	
	void Play()
	{
		if (isPlaying)
		{
			return;
		}
		
		if (list.Count == 0)
		{  
			return;
		}

		// While this flag is set, further Add calls only queue their clip and Play returns early.
		isPlaying = true;

		
		//获取数据列表中的第一项并移除
		SingleVoiceModel voice = list[0];
        

		list.RemoveAt(0);
		
		Debug.Log(LanguageXml.GetLanguage("播放队列语音"));
		//传入要播放的语音
		VoiceManager.Instance.PlayAudio(voice.id, false, false);
	}
	
	//播放完以后手动添加播放下一个，
	public void Next()
	{
		// The flag is cleared first because Play does nothing while it is set.
		isPlaying = false;

		
		if (!isOpen)
		{
			return;
		}
		
		Play();
	}
	
	//语音播放出现中，停止播放语音
	public void Stop()
	{
		if (isPlaying)
		{
			VoiceManager.Instance.StopPlayAudio();
		}
		
		//清空队列
		list.Clear();
		
		isPlaying = false;
	}
	
}
