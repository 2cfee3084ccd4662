/*
 * Shows the player's star-energy stats and a row of seven star-level slots. OnAwake caches the
 * labels and wraps each star_0 to star_6 child in a StarItemGrid. OnShow registers socket handlers
 * for 6371 and 6373, then sends 6370, and OnHide unregisters both handlers. A 6371 reply is parsed
 * into info, which the label refresh and UpdateStarState read on the next frame; a 6373 reply is
 * only logged.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
///面板  同时作为星能材料面板
/// </summary>
public class XingNengPanel : AppModule
{
    Avatar _avatar;
    UILabel _bloodTxt;
    UILabel _attackTxt;
    UILabel _magicAtkTxt;
    UILabel _defenceTxt;
    UILabel _magicDefTxt;
    UILabel _CriticalTxt;
    UILabel _CriticalReduceTxt;
    UILabel _starNumTxt;

    List<StarItemGrid> starList;

    Cmd_6371 info;
    public XingNengPanel()
    {
    }
    protected override void OnAwake()
    {
        base.OnAwake();
        CloseButton.AddCloseButton(this.transform, Hide);
        _bloodTxt = transform.Find("BloodTxt").gameObject.GetComponent<UILabel>();
        _attackTxt = transform.Find("AttackTxt").gameObject.GetComponent<UILabel>();
        _magicAtkTxt = transform.Find("MagicAtkTxt").gameObject.GetComponent<UILabel>();
        _defenceTxt = transform.Find("DefenceTxt").gameObject.GetComponent<UILabel>();
        _magicDefTxt = transform.Find("MagicDefTxt").gameObject.GetComponent<UILabel>();
        _CriticalTxt = transform.Find("CriticalTxt").gameObject.GetComponent<UILabel>();
        _CriticalReduceTxt = transform.Find("CriticalReduceTxt").gameObject.GetComponent<UILabel>();
        _starNumTxt = transform.Find("starNumTxt").gameObject.GetComponent<UILabel>();
        starList = new List<StarItemGrid>();
        // The loop count must match both the star_0 to star_6 children and the 7 used in
        // UpdateStarState, because starList is indexed 0 to 6 there.
        for (int i = 0; i < 7; i++)
        {
            StarItemGrid item = new StarItemGrid(transform.Find("starCont/star_"+i).gameObject);
            starList.Add(item);
        }
    }
    void AddCommandListener()
    {
        //获取星能值
        SocketManager.AddCmdListener(6371u, OnGetXingNengInfo);
        //升星
        SocketManager.AddCmdListener(6373u, OnGetShengXingResult);
    }

    void RemoveCommandListener()
    {
        SocketManager.RemoveCmdListener(6371u, OnGetXingNengInfo);
        SocketManager.RemoveCmdListener(6373u, OnGetShengXingResult);
    }

    void OnGetXingNengInfo(BaseEvent e)
    {
        ByteArray bytes = (e as SocketEvent).Data;
        info = new Cmd_6371(bytes);
        // The parsed reply is kept in the info field, and both the label refresh below and
        // UpdateStarState read that field when this deferred callback runs.
        Main.RunInNextFrame(() =>
        {
            _bloodTxt.text = info.hp.ToString();
            _attackTxt.text = info.attack.ToString();
            _magicAtkTxt.text = info.magicAttack.ToString();
            _defenceTxt.text = info.attackDef.ToString();
            _magicDefTxt.text = info.magicDef.ToString();
            _CriticalTxt.text = info.critical.ToString();
            _CriticalReduceTxt.text = info.criticalDef.ToString();
            _starNumTxt.text = info.has_star.ToString();
            UpdateStarState();
            
        });
    }

    void UpdateStarState()
    {
        // The slots show one round of seven levels, and circleCnt is the number of completed
        // rounds. For example, star_lv 9 gives circleCnt 1, so the slots hold levels 8 through 14.
        uint circleCnt = (uint)Mathf.Floor( info.star_lv / 7);           
        for (int i = 1; i <= 7; i++)
        {
            StarItemGrid temp = starList[i - 1];
            temp.starLevel = (uint)i + circleCnt * 7;
            temp.curStarLevel = info.star_lv;
            temp.hasStar = info.has_star;
            // Levels beyond the number of config entries are hidden. With 12 entries and circleCnt
            // 1, the slots for levels 13 and 14 are turned off.
            if (temp.starLevel > ConfigManager.Instance.xingNengConfMap.Count)
            {
                temp.res.gameObject.SetActive(false);
            }
            else {
                temp.res.gameObject.SetActive(true);
            }
        }
    }


    
    void OnGetShengXingResult(BaseEvent e)
    {
        ByteArray bytes = (e as SocketEvent).Data;
        uint result = bytes.ReadUnsignedByte();//升星结果 2成功，3上限，4材料不足，5　星能不足　6　升级　格子不足
        Debug.Log(result);
    }

    protected override void OnShow()
    {        
        base.OnShow();

        // Without braces, this check covers only the avatar call, so the listeners and the request
        // below always run.
        if (Global.ActorHeroInfo != null)
        Avatar.GetAvatar(ConfigManager.Instance.heroConfMap[Global.ActorHeroID].actionResId, transform.Find("avatarCont/topLeft").gameObject.transform, transform.Find("avatarCont/bottomRight").gameObject.transform, GetNewAvatar
            , this.transform, 180f, true, false);
        // Handlers are attached before 6370 is sent, so a listener is already in place when the
        // 6371 reply arrives.
        AddCommandListener();
        SocketManager.Instance.Send(6370u);
    }

    private void GetNewAvatar(Avatar instance)
    {
        _avatar = instance;
        _avatar.Depth = 1000;
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Removing the handlers stops later replies from rewriting the labels while the panel is
        // hidden.
        RemoveCommandListener();
        
    }
}
