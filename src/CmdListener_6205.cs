/*
 * Records a fuben result from a _6205 message and keeps that message in cmd6205. For a known fuben
 * it keeps the higher star count and lowers PassTime by one while it is above zero. If the fuben's
 * chapter is not listed yet, the chapter is added once every configured fuben in it is known and
 * has at least 3 stars. Unknown fubens only produce a log in debug builds.
 */
using System;
using UnityEngine;


public class CmdListener_6205
{
    public static Cmd_6205 cmd6205;

    public CmdListener_6205()
    {
    }

    public static void  Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6205 , onData);
    }

    static void  onData(BaseEvent e)
    {
        SocketEvent data = (SocketEvent) e;
        cmd6205 = new Cmd_6205( data.Data );

        if( FubenManager.Contains( Convert.ToInt32( cmd6205.FubenID ) ))
        {
            FubenInfo fuben = FubenManager.GetInfo( Convert.ToInt32( cmd6205.FubenID ) );
            // Example: a stored 3 with a new 1 stays 3.
            fuben.Star = Math.Max(fuben.Star, (int)cmd6205.Star);
            if( fuben.PassTime > 0 )
            {
                fuben.PassTime -= 1;
            }

            // fubenMap must contain fuben.ID here, because it is indexed directly.
            FubenConf mFubenConf = ConfigManager.Instance.fubenMap[fuben.ID];
            if(!FubenManager.ContainsChapter(mFubenConf.ChapterID))
            {
                bool canInsertChapter = true;
                // Any fuben in the chapter that is missing or below 3 stars stops the scan and
                // blocks the chapter.
                foreach(FubenConf tempFubenConf in ConfigManager.Instance.fubenMap.Values)
                {
                    if(tempFubenConf.ChapterID == mFubenConf.ChapterID)
                    {
                        if(FubenManager.Contains(tempFubenConf.ID))
                        {
                            if (FubenManager.GetInfo(tempFubenConf.ID).Star < 3)
                            {
                                canInsertChapter = false;
                                break;
                            }
                        }
                        else 
                        {
                            canInsertChapter = false;
                            break;
                        } 
                    }
                }
                if (canInsertChapter)
                {
                    // The new chapter entry carries only its id.
                    FubenChapterInfo chapter = new FubenChapterInfo(null);
                    chapter.id = (uint)mFubenConf.ChapterID;
                    FubenManager.GetChapterList().Add(chapter);
                }
            }
        }
        else if( Global.IsDebug )
        {
            Debug.Log( LanguageXml.GetLanguage("静态的6205监听返回后副本列表中没有这个副本") + (int)cmd6205.FubenID );
        }
    }
}
