/*
 * Counts chat messages per sender ID and keeps a short ranked list of frequent senders, announcing
 * through a static event dispatcher whether that list has anyone in it. Each Add updates or
 * creates the sender's entry in the dictionary, then Check rebuilds the list from the top five
 * entries by count (newest first on ties), keeping only those with at least four messages. Every
 * listed entry gets a QuickTalkTimeCheck. When one raises TIME_OVER on the same dispatcher,
 * OnTimeOver zeroes that entry's count and drops it from the list. List stays null until the first
 * Add.
 */
using System.Collections.Generic;
using System;

public class PaopaoChatCountManager
{
    public static string SHOW_MIC = "showMic";
    public static string HIDE_MIC = "hideMic";

    /// <summary>
    /// Static, so listeners added through the static methods below are shared with the
    /// constructor's TIME_OVER subscription and with every instance.
    /// </summary>
    private static EventDispatcher _eventDispatcher = new EventDispatcher();

    private static PaopaoChatCountManager instance;
    public static PaopaoChatCountManager Instance
    {
        get
        {
            if ( instance == null )
            {
                instance = new PaopaoChatCountManager();
            }
            return instance;
        }
    }
    /// <summary>
    /// Minimum message count a sender needs to enter the list.
    /// </summary>
    private uint CHAT_TIMES = 4;

    private List<PaopaoChatCountInfo> finalList;
    private Dictionary<ulong , PaopaoChatCountInfo> dict;

    /// <summary>
    /// Holds one timer per entry that has been listed; entries that later drop out of the list keep
    /// their timer until it expires.
    /// </summary>
    private List<QuickTalkTimeCheck> timeCheckList;

    public PaopaoChatCountManager()
    {
        AddEventListener( QuickTalkTimeCheckEvent.TIME_OVER, OnTimeOver );

        timeCheckList = new List<QuickTalkTimeCheck>();
    }


    /// <summary>
    /// Removing while iterating is only safe because the loop breaks right after the first match.
    /// The entry stays in the dictionary with count 0, so the sender needs four more Adds to be
    /// listed again.
    /// </summary>
    private void OnTimeOver( BaseEvent e )
    {
        QuickTalkTimeCheckEvent te = e as QuickTalkTimeCheckEvent;
        foreach ( QuickTalkTimeCheck info in timeCheckList )
        {
            if ( info.Info == te.Info )
            {
                timeCheckList.Remove( info );

                info.Info.Count = 0;

                finalList.Remove( info.Info );

                if ( finalList.Count == 0 )
                {
                    DispathcEvent( new BaseEvent( PaopaoChatCountManager.HIDE_MIC ) );
                }
                else
                {
                    DispathcEvent( new BaseEvent( PaopaoChatCountManager.SHOW_MIC ) );
                }

                break;
            }
        }
    }

    public void Add(ulong ID , string Name , string content)
    {
        if ( dict == null )
        {
            dict = new Dictionary<ulong , PaopaoChatCountInfo>();
        }

        PaopaoChatCountInfo info;
        // A repeat sender keeps its original Name; only count, time and content change.
        if ( dict.ContainsKey( ID ) == true )
        {
             info = dict[ID];
             info.Count ++;
             info.Time = TimeManager.Time;
             info.content = content;
        }
        else
        {
            info = new PaopaoChatCountInfo();
            info.ID = ID;
            info.Name = Name;
            info.Count = 1;
            info.Time = TimeManager.Time;
            info.content = content;

            dict.Add( ID , info );
        }


        Check(ID);

    }

    /// <summary>
    /// Example: counts A=5, B=4, C=3 give the sorted order A, B, C and max=3. A and B pass the
    /// threshold, so the list is [A, B] and SHOW_MIC is sent.
    /// </summary>
    private void Check(ulong ID)
    {
        List<PaopaoChatCountInfo> sortList = new List<PaopaoChatCountInfo>(dict.Values);
        sortList.Sort(SortList);

        List<PaopaoChatCountInfo> sortResult = new List<PaopaoChatCountInfo>();

        // Only the top five sorted entries are considered, so a sixth sender above the threshold
        // is left out.
        int max = 5;
        if (sortList.Count < max)
        {
            max = sortList.Count;
        }

        for (int i = 0; i < max; i++)
        {
            PaopaoChatCountInfo info = sortList[i];
            if ( info.Count >= CHAT_TIMES )
            {
                info.IsInList = true;
                sortResult.Add(info);
            }
        }


        // The list is replaced on every Add, so a listed entry whose count falls behind five
        // others drops out here without its timer being removed.
        finalList = sortResult;

        if ( finalList.Count > 0 )
        {
            DispathcEvent( new BaseEvent( PaopaoChatCountManager.SHOW_MIC ) );
        }
        else
        {
             DispathcEvent( new BaseEvent( PaopaoChatCountManager.HIDE_MIC ) );
        }

        foreach ( PaopaoChatCountInfo info in finalList )
        {
            QuickTalkTimeCheck timecheckInfo;

            bool isAdd = false;
            foreach (QuickTalkTimeCheck item in timeCheckList)
            {
                if (item.Info == info)
                {
                    timecheckInfo = item;

                    // Only the sender that just posted gets its timer restarted, so other listed
                    // entries keep counting down toward expiry.
                    if (ID == info.ID)
                    {
                        timecheckInfo.Reset();
                    }

                    isAdd = true;
                    break;
                }
            }


            if ( isAdd == false )
            {
                timecheckInfo = new QuickTalkTimeCheck(info);
                timecheckInfo.Reset();
                timeCheckList.Add(timecheckInfo);
            }
        }
    }

    public List<PaopaoChatCountInfo> List
    {
        get
        {
            return finalList;
        }
    }

    /// <summary>
    /// Orders by higher Count first, then by larger Time first. It never returns 0, and equal
    /// counts with equal or older time give 1.
    /// </summary>
    private int SortList(PaopaoChatCountInfo info_1, PaopaoChatCountInfo info_2)
    {
        if (info_1.Count > info_2.Count)
        {
            return -1;
        }
        if (info_1.Count < info_2.Count)
        {
            return 1;
        }
        if (info_1.Time > info_2.Time)
        {
            return -1;
        }
        return 1;
    }

    #region eventdispatch

    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }

    #endregion
}
