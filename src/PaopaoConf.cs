/*
 * Holds one bubble type: its display text and tip, plus three pools of chat lines. Read takes the
 * type and two strings. Then, for the system, other-player and own chat texts in that order, it
 * reads a size-630 string and splits it on '|' into the matching list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaopaoConf
{
    public int type;                //泡泡类型
    public string text;             //泡泡内表示的文本（为展示时取的）
    public string tips;             //泡泡内表示的文本外显示文本（为TIPS提示）
    string sysCallTxt;              //系统聊天文本
    string otherCallTxt;            //他人正常聊天文本
    string myCallTxt;               //自己正常聊天文本
    public List<string> sysCallTextList;       //系统聊天
    public List<string> otherCallTextList;       //玩家他人聊天
    public List<string> myCallTextList;       //自己正常聊天

    //读取二进制配置
    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out type);
        binayUtil.readUTFBytes(out text, 150);
        binayUtil.readUTFBytes(out tips, 150);
        binayUtil.readUTFBytes(out sysCallTxt, 630);
        sysCallTextList = new List<string>();
        // Split keeps empty pieces. "a|b" gives two entries, and an empty text gives a list with
        // one empty string rather than an empty list.
        string[] systxtArry = sysCallTxt.Split(new char[] { '|' });
        for (int i = 0; i < systxtArry.Length; i++) {
            sysCallTextList.Add(systxtArry[i]);
        }
        binayUtil.readUTFBytes(out otherCallTxt, 630);
        otherCallTextList = new List<string>();
        string[] otherstxtArry = otherCallTxt.Split(new char[] { '|' });
        for (int i = 0; i < otherstxtArry.Length; i++) {
            otherCallTextList.Add(otherstxtArry[i]);
        }
        binayUtil.readUTFBytes(out myCallTxt, 630);
        myCallTextList = new List<string>();
        string[] mytxtArry = myCallTxt.Split(new char[] { '|' });
        for (int i = 0; i < mytxtArry.Length; i++) {
            myCallTextList.Add(mytxtArry[i]);
        }
    }
}
