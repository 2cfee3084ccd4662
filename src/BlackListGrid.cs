/*
 * Renders one blacklist row: Awake caches the labels and icon and wires the delete button, and
 * assigning Info fills the name, level and add-time text and loads the avatar icon. Clicking
 * delete only sends a removal request for the row's charid; BlackListView destroys the row when
 * the removal event comes back.
 */
using UnityEngine;
using ProtoMsg;

public class BlackListGrid : MonoBehaviour
{
    #region UIComponents

    private UILabel nameTxt;
    private UILabel levelTxt;
    private UILabel addTimeTxt;
    private UITexture iconTexture;

    #endregion

    /// <summary>
    /// Last entry assigned through Info; RemoveBlack reads its charid, so the delete button relies
    /// on Info having been set first.
    /// </summary>
    private stBlackInfoMsg info;

    /// <summary>
    /// Hero config id of the icon last requested; it starts at 0, so the first assignment always
    /// loads an icon and later ones reload only when sex maps to a different id.
    /// </summary>
    private int avatarId;

    void Awake()
    {
        //初始化UI组件
        nameTxt = transform.Find("nameTxt").GetComponent<UILabel>();
        levelTxt = transform.Find("levelTxt").GetComponent<UILabel>();
        // The add-time text is shown in the child named offlineLabel.
        addTimeTxt = transform.Find("offlineLabel").GetComponent<UILabel>();
        iconTexture = transform.Find("iconTexture").GetComponent<UITexture>();

        UIEventListener.Get(transform.Find("deleteBtn").gameObject).onClick = RemoveBlack;
        transform.Find("deleteBtn/label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("删除黑名单");
    }

    private void RemoveBlack(GameObject go)
    {
        RelationManager.Instance.ReqRemoveBlackList(info.charid);
    }

    public stBlackInfoMsg Info
    {
        get { return info; }
        set
        {
            info = value;

            nameTxt.text = LanguageXml.GetLanguage("名字：") + info.name;
            levelTxt.text = LanguageXml.GetLanguage("等级：") + info.level;
            addTimeTxt.text = LanguageXml.GetLanguage("加入时间：") + TimeUtil.ParseToDateString1(info.add_time);
            // sex 1 selects hero config 2000 and any other value selects 2001, e.g. sex 2 gives
            // 2001.
            int avatarId = info.sex == 1 ? 2000 : 2001;
            if (this.avatarId != avatarId)
            {
                this.avatarId = avatarId;
                TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(ConfigManager.Instance.heroConfMap[avatarId].actionResId), (Texture2D tex) =>
                {
                    // The load finishes later; Unity's null check also matches a destroyed
                    // component, so a texture arriving after the row is gone is destroyed rather
                    // than left unreferenced.
                    if (iconTexture == null)
                    {
                        GameObject.Destroy(tex);
                    }
                    else
                    {
                        iconTexture.mainTexture = tex;
                    }
                });
            }
        }
    }
}
