/*
 * Plays a quick-battle intro. When the panel is shown with battle data, it requests an avatar
 * model. Each frame it then widens the panel's clip region and slides two scroll pieces apart.
 * When the avatar arrives, its callback retextures the model and fills both sides' name, level and
 * guild labels and hero icons. Once the clip width passes 1500, the model's Animator is enabled
 * and the panel hides itself three seconds later. Hiding shows a win or lose result if a
 * battle-over message is present, sends a leave request and clears that message.
 */
using System;
using UnityEngine;
using ProtoMsg;
using LuaInterface;

public class QuickFightPanel : AppModule
{
    /// <summary>
    /// Animation id handed to Avatar.GetAvatar in OnShow.
    /// </summary>
    private const int animationID = 10001238;
    private UIPanel panel;
    private GameObject leftTop;
    private GameObject rightDown;
    private UILabel leftName;
    private UILabel leftLevel;
    private UILabel leftGuild;
    private UILabel rightName;
    private UILabel rightLevel;
    private UILabel rightGuild;
    private Transform leftScroll;
    private Transform rightScroll;
    /// <summary>
    /// Set by OnShow. Update does nothing until then, and it clears the flag once the reveal
    /// finishes.
    /// </summary>
    private bool startScroll = false;
    private Vector4 panelRange;
    private Vector3 leftScrollPos;
    private Vector3 rightScrollPos;
    private GameObject avatarGameObject;
    private Avatar avatar;
    /// <summary>
    /// Set by OnShow and later read by initUI and OnHide.
    /// </summary>
    private stIntoQuickBattle_SC stIntoQuickBattle;
    private uint selfCamp;

    /// <summary>
    /// Pixels per frame for each scroll piece. The clip width grows by twice this because it opens
    /// on both sides.
    /// </summary>
    private int updateVelocity = 18; //速度;
    /// <summary>
    /// Both the starting clip width and the running width; Update grows it in place.
    /// </summary>
    private int startXSize = 200;
    /// <summary>
    /// Limit on how far each scroll piece may travel from the centre along x.
    /// </summary>
    private int scrollXRange = 620;

    protected override void OnAwake()
    {
        panel = transform.Find("panel").GetComponent<UIPanel>();
        // Clip region centred at the origin, startXSize wide and 1100 high.
        panelRange = new Vector4(0, 0, startXSize, 1100);
        panel.baseClipRegion = panelRange;
        leftTop = panel.transform.Find("leftTop").gameObject;
        rightDown = panel.transform.Find("rightDown").gameObject;

        leftScroll = panel.transform.Find("leftScroll");
        // Positions are cached so Update can change the copies and write them back each frame.
        leftScrollPos = leftScroll.localPosition;
        rightScroll = panel.transform.Find("rightScroll");
        rightScrollPos = rightScroll.localPosition;

        leftName = panel.transform.Find("leftName").GetComponent<UILabel>();
        leftLevel = panel.transform.Find("leftLevel").GetComponent<UILabel>();
        leftGuild = panel.transform.Find("leftGuild").GetComponent<UILabel>();

        rightName = panel.transform.Find("rightName").GetComponent<UILabel>();
        rightLevel = panel.transform.Find("rightLevel").GetComponent<UILabel>();
        rightGuild = panel.transform.Find("rightGuild").GetComponent<UILabel>();
    }
    protected override void OnHide()
    {
        // The result screen appears only if a battle-over message exists. Its win_camp is compared
        // with this battle's own camp to pick WIN or LOSE.
        if (SingletonInstance<CampManager>.Instance.StBattleOver != null)
        {
            if (SingletonInstance<CampManager>.Instance.StBattleOver.win_camp == stIntoQuickBattle.selfcamp)
            {
                ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.WIN, true, false, true);
            }
            else
            {
                ModuleManager.Show(ModuleEnum.UI_MonsterBattleResult, MonsterBattleResult.BattleResultMode.LOSE, true, false, true);
            }
        }
        // Sent on every hide, whether or not a result was shown.
        ProtoManager.Send(new stLeaveQuickBattle_CS());
        SingletonInstance<CampManager>.Instance.StBattleOver = null;
    }
    protected override void OnShow()
    {
        if (data != null)
        {
            stIntoQuickBattle = data as stIntoQuickBattle_SC;
            selfCamp = stIntoQuickBattle.selfcamp;
            // GetNewAvatar runs once the model is ready and calls initUI, so the labels are only
            // filled after the model loads.
            avatarGameObject = Avatar.GetAvatar(animationID, leftTop.transform, rightDown.transform, GetNewAvatar, panel.transform, 180f, false, false, 137f, 0, true);
        }
        else
        {
            Debug.Log(LanguageXml.GetLanguage("没有双方数据"));
    }

        // Set whether or not data arrived, so the reveal runs either way.
        startScroll = true;
}
    private void GetNewAvatar(Avatar instance)
    {
        // If the callback fires again, the earlier avatar is destroyed and replaced.
        if (avatar != null)
        {
            UnityEngine.Object.DestroyImmediate(avatar);
        }
        avatar = instance;
        //玩家移位
        avatar.Model.transform.localPosition = new Vector3(100f, 25, 138);
        //角色特效材质调整
        Renderer[] heroRenderer = avatar.Model.GetComponentsInChildren<Renderer>();
        foreach (Renderer childObject in heroRenderer)
        {
            // Every child renderer is first switched to the alpha-blended shader. The three named
            // parts below are then overridden with the additive one.
            childObject.material.shader = Shader.Find("Effects/AlphaBlended");
        }
        avatar.Model.transform.Find("DaoGuang_1").GetComponent<Renderer>().material.shader = Shader.Find("Particles/Additive");
        avatar.Model.transform.Find("DaoGuang_2").GetComponent<Renderer>().material.shader = Shader.Find("Particles/Additive");
        avatar.Model.transform.Find("bao_zhu").GetComponent<Renderer>().material.shader = Shader.Find("Particles/Additive");

        // The camera sits on the object returned by GetAvatar. This sets it to 137, the same value
        // passed to GetAvatar.
        avatarGameObject.transform.GetComponent<Camera>().fieldOfView = 137;
        avatar.Depth = 100;

        initUI();
    }
    private void initUI()
    {
        int j;
        // Each btinfo entry is checked against the user's id. The match fills the left labels and
        // the model's "R_" slots, and every other entry fills the right labels and the "L_" slots.
        for (j = 0; j < stIntoQuickBattle.btinfo.Count; j++)
        {
            if (stIntoQuickBattle.btinfo[j].charid == Global.ActorInfo.UserID)
            {
                leftName.text = stIntoQuickBattle.btinfo[j].name;
                leftLevel.text = "LV:" + stIntoQuickBattle.btinfo[j].level;
                leftGuild.text = stIntoQuickBattle.btinfo[j].guildname;
                for (int i = 0; i < stIntoQuickBattle.btinfo[j].bthero.Count; i++)
                {
                    int newJ = i;//缓存i值为新值,否者异部加载完成后取i值为4;

                    // The hero's baseid indexes heroConfMap to get actionResId for the icon URL.
                    // The texture is applied when the load completes.
                    TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[(int)stIntoQuickBattle.btinfo[j].bthero[newJ].baseid].actionResId), (texture) =>
                    {
                        // Hero index 0 goes to slot "R_1_zhu/R1", and index n goes to
                        // "R_(n+1)_jiang/R(n+1)". For example, index 2 goes to "R_3_jiang/R3".
                        if (newJ == 0)
                        {
                            // The icon is nudged slightly forward on z and shrunk to 80% each time
                            // this callback runs.
                            avatar.Model.transform.Find("R_" + (newJ + 1) + "_zhu/R" + (newJ + 1)).localPosition = new Vector3(0, 0, -0.0001f);
                            avatar.Model.transform.Find("R_" + (newJ + 1) + "_zhu/R" + (newJ + 1)).localScale *= 0.8f;
                            avatar.Model.transform.Find("R_" + (newJ + 1) + "_zhu/R" + (newJ + 1)).GetComponent<Renderer>().material.mainTexture = texture;
                        }
                        else
                        {
                            avatar.Model.transform.Find("R_" + (newJ + 1) + "_jiang/R" + (newJ + 1)).localPosition = new Vector3(0, 0, -0.0001f);
                            avatar.Model.transform.Find("R_" + (newJ + 1) + "_jiang/R" + (newJ + 1)).localScale *= 0.8f;
                            avatar.Model.transform.Find("R_" + (newJ + 1) + "_jiang/R" + (newJ + 1)).GetComponent<Renderer>().material.mainTexture = texture;
                        }

                    });
                }
                // The model has four slots. With two heroes, for example, i runs over 2 and 3,
                // hiding R_3_jiang and R_4_jiang.
                if (stIntoQuickBattle.btinfo[j].bthero.Count < 4)
                {
                    for (int i = stIntoQuickBattle.btinfo[j].bthero.Count; i < 4; i++)
                    {
                        avatar.Model.transform.Find("R_" + (i + 1) + "_jiang").gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                rightName.text = stIntoQuickBattle.btinfo[j].name;
                rightLevel.text = "LV:" + stIntoQuickBattle.btinfo[j].level;
                rightGuild.text = stIntoQuickBattle.btinfo[j].guildname;
                for (int i = 0; i < stIntoQuickBattle.btinfo[j].bthero.Count; i++)
                {
                    // Same slot mapping as the player's side, using "L_" names.
                    int newJ = i;
                    TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[(int)stIntoQuickBattle.btinfo[j].bthero[newJ].baseid].actionResId), (texture) =>
                    {
                        if (newJ == 0)
                        {
                            avatar.Model.transform.Find("L_" + (newJ + 1) + "_zhu/L" + (newJ + 1)).localPosition = new Vector3(0, 0, -0.0001f);
                            avatar.Model.transform.Find("L_" + (newJ + 1) + "_zhu/L" + (newJ + 1)).localScale *= 0.8f;
                            avatar.Model.transform.Find("L_" + (newJ + 1) + "_zhu/L" + (newJ + 1)).GetComponent<Renderer>().material.mainTexture = texture;
                        }
                        else
                        {
                            avatar.Model.transform.Find("L_" + (newJ + 1) + "_jiang/L" + (newJ + 1)).localPosition = new Vector3(0, 0, -0.0001f);
                            avatar.Model.transform.Find("L_" + (newJ + 1) + "_jiang/L" + (newJ + 1)).localScale *= 0.8f;
                            avatar.Model.transform.Find("L_" + (newJ + 1) + "_jiang/L" + (newJ + 1)).GetComponent<Renderer>().material.mainTexture = texture;
                        }

                    });
                }
                // Unused "L_" slots are hidden the same way, for indexes from the hero count up to
                // 3.
                if (stIntoQuickBattle.btinfo[j].bthero.Count < 4)
                {
                    for (int i = stIntoQuickBattle.btinfo[j].bthero.Count; i < 4; i++)
                    {
                        avatar.Model.transform.Find("L_" + (i + 1) + "_jiang").gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void Update()
    {
        if (startScroll)
        {
            // Starting from 200, the width grows by 36 per frame. It reaches 1496 after 36 frames
            // and 1532 on the 37th, which ends the reveal.
            startXSize += updateVelocity * 2;
            panelRange.z = startXSize;
            panel.baseClipRegion = panelRange;

            // The left piece moves 18 left and the right piece 18 right each frame, each clamped
            // at 620 from the centre.
            leftScrollPos.x -= updateVelocity;
            if (leftScrollPos.x < -scrollXRange)
            {
                leftScrollPos.x = -scrollXRange;
            }
            leftScroll.localPosition = leftScrollPos;

            rightScrollPos.x += updateVelocity;
            if (rightScrollPos.x > scrollXRange)
            {
                rightScrollPos.x = scrollXRange;
            }
            rightScroll.localPosition = rightScrollPos;

            // When the reveal ends, scrolling stops and the avatar's Animator starts playing.
            if (startXSize > 1500)
            {
                startScroll = false;
                if (avatar != null)
                {
                    avatar.Model.GetComponent<Animator>().enabled = true;
                }
                // Clearing first leaves only one pending hide timer.
                SetTimeout.Clear(hidePanel);
                SetTimeout.Start(hidePanel, 3f, true);
            }
        }
    }
    private void hidePanel()
    {
        // The panel is hidden only while its GameObject still exists; the hide then triggers
        // OnHide's result and leave logic.
        if (base.gameObject != null)
        {
            Hide();
        }
    }
}
