/*
 * Shows reward tiers for the player's score and lets the player claim them. Opening the panel
 * sends 6245. The 6246 reply is parsed into JifenRes, whose list holds one state per tier: 0, 1 or
 * 2. flush rebuilds the grid as a rules row followed by the tiers, taking each tier's data from
 * PaiweiScoreXml.ScoreList at the same index. A claim sends 6247 with the tier index and remembers
 * it in currentPos. A 6248 reply whose status byte is 0 shows that tier's rewards, re-reads the
 * states and rebuilds the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Qualifying_scorePanel : AppModule
{
    Transform grid;
    bool FirstEnter;
    int currentPos;
    JifenRes JiFenList;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform.Find("Layer3"), Hide);
        Transform temptrans = transform.Find("Layer3/topContainer");
        ResizeUtil.AlignToTop(temptrans.gameObject);
        // The top container is first aligned to the screen top, then moved 40 units lower.
        temptrans.localPosition = temptrans.localPosition - new Vector3(0, 40, 0);
        grid = transform.Find("Layer3/scroll/grid");
        FirstEnter = true;
        transform.Find("Layer3/Title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("积分奖励");
    }

    protected override void OnShow()
    {
      
        // Both handlers are registered before the request and stay active until OnHide removes
        // them.
        SocketManager.AddCmdListener(6248u, OnCmd_6248);
        SocketManager.AddCmdListener(6246u, OnCmd_6246);
        // 先给服务端发竞技场数据请求
        SocketManager.Send(6245u);


        base.OnShow();
    }


    protected override void OnHide()
    {
        SocketManager.RemoveCmdListener(6246u, OnCmd_6246);
        SocketManager.RemoveCmdListener(6248u, OnCmd_6248);
        base.OnHide();
    }

    /// <summary>
    /// Builds one row. When showdes is true, only the rules section "1" stays visible and info is
    /// not read, so it may be null. Otherwise section "1" is hidden and the reward section is
    /// filled from info.
    /// </summary>
    GameObject getUI_Qualifying_score_T(ScoreXML info, int states, bool showdes = false)
    {
        GameObject score = Main.Instance.StartLoadGrid("QualifyScoreRewardGrid");
        score.transform.Find("1/UILabel_72").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("竞技场积分规则");
        score.transform.Find("1/UILabel_73").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("在竞技场中，每次胜利得2积分，失败得1积分积分会在每天5:00重置");
        UILabel _score_num = score.transform.Find("UILabel_71").gameObject.GetComponent<UILabel>();

        if (showdes)
        {
            score.transform.Find("2").gameObject.SetActive(false);
            _score_num.gameObject.SetActive(false);
            score.transform.Find("UISprite_78").gameObject.SetActive(false);
        }
        else
        {
            _score_num.text = info.score.ToString();

            // With state 0 the button is greyed and labelled, with state 1 it is only labelled,
            // and with state 2 the button is hidden. Any other state leaves the button as the
            // prefab has it.
            switch (states)
            {
                case 0:
                    score.transform.Find("2/btnLinqu/btnlab").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("未达成");
                    score.transform.Find("2/spriteComplete").gameObject.SetActive(false);
                    NguiUtil.SetGrey(score.transform.Find("2/btnLinqu").gameObject,true);
                    break;
                case 1:
                    score.transform.Find("2/btnLinqu/btnlab").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("领取");
                    score.transform.Find("2/spriteComplete").gameObject.SetActive(false);
                   
                    break;
                case 2:
                    score.transform.Find("2/btnLinqu").gameObject.SetActive(false);
                    break;
            }

            // items is read as "id:count" pairs separated by commas. For example, "1001:5,1002:2"
            // gives two item grids: id 1001 labelled "5" and id 1002 labelled "2". A pair without
            // ':' throws at tempstr[1], and a non-numeric id throws in int.Parse.
            string[] itemlist = info.items.Split(','); string[] tempstr;
            foreach (var v in itemlist)
            {
                tempstr = v.Split(':');

                ItemGrid itemGrid = ItemGrid.GetItemGrid();
                itemGrid.transform.parent = score.transform.Find("2/item");
                itemGrid.ItemID = int.Parse(tempstr[0]);
                itemGrid.Label = tempstr[1];
                itemGrid.Select = false;
                itemGrid.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                UIEventListener.Get(itemGrid.gameObject).onClick = OnItemClick;
            }

            score.transform.Find("2/item").gameObject.GetComponent<UIGrid>().Reposition();
            score.transform.Find("1").gameObject.SetActive(false);

            // 领取
            UIEventListener.Get(score.transform.Find("2/btnLinqu").gameObject).onClick = (obj) =>
            {
                LinQu(obj);
            };

            // The button carries info.pos, which LingQuJifen uses directly as an index into
            // JiFenList.list.
            var prefab = score.transform.Find("2/btnLinqu").gameObject.AddComponent<PrefabData>();
            prefab.index = info.pos;
        }

        return score;
    }

    void OnItemClick(GameObject obj)
    {
        ItemGrid info = obj.GetComponent<ItemGrid>();
        if (info.Info != null)
        {
            ItemTips.Show(info.Info.ID);
        }
    }

    void LinQu(GameObject obj)
    {
        PrefabData prefab = obj.GetComponent<PrefabData>();

        LingQuJifen(prefab.index);
    }

    void flush()
    {
        while (grid.childCount > 0)
            UnityEngine.Object.DestroyImmediate(grid.GetChild(0).gameObject);

        // The rules row is added first, so it always sits at the top of the grid.
        GameObject temp = getUI_Qualifying_score_T(null, 0, true);
        temp.transform.parent = grid;
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localScale = Vector3.one;

        List<uint> hasReward = new List<uint>();
        // The states list and ScoreList are matched by index, so ScoreList must be at least as
        // long as the states list.
        int length = JiFenList.list.Count;

        // Three passes group the rows as claimable, then unreached, then claimed. For example,
        // states [2,0,1] give the order: rules, tier 2, tier 1, tier 0.
        for (int i = 0; i < length; i++)
        {
            if (JiFenList.list[i] == 1)
            {
                AddScoreGrid(PaiweiScoreXml.Instance.ScoreList[i], 1);
            }
        }

        for (int i = 0; i < length; i++)
        {
            if (JiFenList.list[i] == 0)
            {
                AddScoreGrid(PaiweiScoreXml.Instance.ScoreList[i], 0);
            }
        }

        for (int i = 0; i < length; i++)
        {
            if (JiFenList.list[i] == 2)
            {
                AddScoreGrid(PaiweiScoreXml.Instance.ScoreList[i], 2);
            }
        }

     

        grid.gameObject.GetComponent<UIGrid>().Reposition();
    }

    void AddScoreGrid(ScoreXML scoreXML, int state)
    {
        GameObject temp;
        temp = getUI_Qualifying_score_T(scoreXML, state);
        temp.transform.parent = grid;
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localScale = Vector3.one;
    }

   
    void OnCmd_6246(BaseEvent e)
    {
        var evt = (SocketEvent)e;
        JiFenList = new JifenRes(evt.Data);
        flush();
    }

    /// <summary>
    /// State 0 shows a message and state 1 sends the claim; state 2 or any other value does
    /// nothing.
    /// </summary>
    public void LingQuJifen(int pos)
    {

        if (JiFenList.list[pos] == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你的积分不足，无法领取奖励！"), 1.5f);
        }
        else if (JiFenList.list[pos] == 1)
        {
            SocketManager.Send(6247u, pos);
            // The reply does not identify the tier, so currentPos is used to look it up when the
            // 6248 reply arrives.
            currentPos = pos;
        }
    }

    void OnCmd_6248(BaseEvent e)
    {
        var evt = (SocketEvent)e;
        // The reply is copied into a ByteArray, and its first unsigned byte is the status.
        // JifenRes is then built from the same buffer, after that byte has been read.
        ByteArray _Bytes = new ByteArray();
        _Bytes.WriteBytes(evt.Data, 0);
        int states = (int)_Bytes.ReadUnsignedByte();

        // A non-zero status shows nothing and leaves the states and rows unchanged.
        if (states == 0)
        {
            // The commas are swapped for slashes for the popup. For example, "1001:5,1002:2"
            // becomes "1001:5/1002:2".
            PopGetItem.ShowPopItem(PaiweiScoreXml.Instance.ScoreList[currentPos].items.Replace(",", "/"));
            JiFenList = new JifenRes(_Bytes);

            string tempStr = string.Empty;
            for (int i = 0; i < JiFenList.list.Count; i++)
            {
                tempStr = tempStr + JiFenList.list[i];
        
            }
         
   

            flush();
        }
    }

 
}
