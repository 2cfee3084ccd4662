/*
 * Lists every battle field reward row in a scroll grid. The config map is fetched once at awake.
 * Each show destroys the grid's current children and builds one CampRewadItem per map entry, so
 * reopening the panel does not stack duplicate rows.
 */
using System.Collections.Generic;
using UnityEngine;
public class CampRewardScan : AppModule
{
    private Transform mask;
    private Transform ScrollView;
    private UIGrid Grid;

    /// <summary>
    /// Battle field config keyed by map id; OnShow reads it as ids 1 through Count.
    /// </summary>
    private Dictionary<int, BattleFieldConf> battleRewardScan;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        mask = transform.Find("mask");
        ScrollView = transform.Find("ScrollView");
        Grid = ScrollView.Find("grid").GetComponent<UIGrid>();
        //战场战道场奖励
        battleRewardScan = ConfigManager.Instance.getBattleFieldMap();

        UIEventListener.Get(mask.gameObject).onClick = onClickMask;


    }

    protected override void OnShow()
    {
        //战场战道场奖励
        if (battleRewardScan != null)
        {
            // DestroyImmediate removes the old rows at once, so the grid holds only the new rows
            // when they are added.
            List<Transform> tempList = Grid.GetChildList();

            for (int i = 0; i < tempList.Count; i++)
            {
                GameObject.DestroyImmediate(tempList[i].gameObject);
            }

            // The keys must run from 1 to Count without gaps. Keys 1, 2, 3 give three rows, but
            // keys 1, 2, 4 make battleRewardScan[3] throw KeyNotFoundException.
            for (int i = 0; i < battleRewardScan.Count; i++)
            {
                CampRewadItem CampRewadItem = CampRewadItem.GetGrid();                
                CampRewadItem.Conf = battleRewardScan[i + 1];//BATLEMAP的ID
                Grid.AddChild(CampRewadItem.transform);
            }
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("阵营奖励表出错"));
        }     
    }
    
    protected override void OnHide()
    {
    }

    private void onClickMask(GameObject obj)
    {
        Hide();
    }
}
