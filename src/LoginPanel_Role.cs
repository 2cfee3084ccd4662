/*
 * Runs the role-creation panel: the player picks a sex (which moves the scene camera), a camp and
 * a name, then submits them to LoginManager.CreateRole. OnAwake finds the widgets, lowers the
 * bottom panel 254 units and wires the clicks. OnShow waits 0.4 s, then DelayShow slides the panel
 * back up and picks a random sex, name and camp. _sex, campType and isChoice are shared state that
 * the submit check reads, and the close button returns the camera and resets _sex to 0. While a
 * sex is chosen, the change-sex button bobs between two x positions through a chained pair of
 * tweens.
 */
using System;
using System.Text;
using UnityEngine;
using System.Runtime.InteropServices;

public class LoginPanel_Role : AppModule
{
    private GameObject downPanel;
    private GameObject campPanel;
    private GameObject wulinBigBg;
    private GameObject wulinSmallBg;
    private GameObject erenBigBg;
    private GameObject erenSmallBg;
    private GameObject selectSexGO;
    private GameObject changeSexGO;
    private Transform wlmSelectTf;
    private Transform ergSelectTf;

    private UIButton _randomBtn;
    private UIButton _submitBtn;
    private UIInput _nameInput;
    private CloseButton closeBtn;
    /// <summary>
    /// Camp sent to CreateRole: 2 after the wulin button, 1 after the eren button, and 0 while none
    /// is picked, which blocks submitting.
    /// </summary>
    private uint campType;

    /// <summary>
    /// Set by SetSex and never cleared here, so submit is refused until a sex has been chosen at
    /// least once.
    /// </summary>
    private bool isChoice;

    private TweenPosition tweenPos;
    private const int SEX_BG_WIDTH = 185;
    private const int LEFT_POSX = -575;
    private const int LEFT_MOVE_POSX = -633;
    private const int RIGHT_POSX = 335;
    private const int RIGHT_MOVE_POSX = 383;
    /// <summary>
    /// Byte limit for the name. A CJK character takes 3 bytes in UTF-8, so 7 of them make 21 bytes
    /// and pass, while 8 make 24 and are rejected.
    /// </summary>
    private const int MAX_LEN = 21;

    private NguiParticle campBgEffect;
    private NguiParticle wulinmengSelectEffect;
    private NguiParticle erenguSelectEffect;

    private Vector3 downPanelPos;
    private string DEFAULT_TEXT = LanguageXml.GetLanguage("输入角色名字");
    /// <summary>
    /// 1 or 2 once chosen; OnChangeSex toggles between these two and ignores any other value. It is
    /// 0 after the close button returns the camera, which makes submit ask for a sex again.
    /// </summary>
    private uint _sex = 1;

    protected override void OnAwake()
    {
        base.isTryGC = false;
        // OnBackMainCameraPath is the close action; OnComplete receives the created button so it
        // can be stored and toggled later.
        CloseButton.AddCloseButton(transform, OnBackMainCameraPath, OnComplete);

        selectSexGO = transform.Find("tipSprite").gameObject;
        downPanel = GameObject.Find("downPanel").gameObject;
        campPanel = GameObject.Find("downPanel/campPanel").gameObject;

        ResizeUtil.AlignToBottom(downPanel);

        // The panel is aligned first, and that aligned position is stored as the target DelayShow
        // tweens back to; until then the panel sits 254 units below it.
        downPanelPos = downPanel.transform.localPosition;
        downPanel.transform.localPosition = downPanelPos - new Vector3(0, 254, 0);

        var go = GameObject.Find("downPanel/campPanel/wulinBtn");
        wulinBigBg = go.transform.Find("bigBg").gameObject;
        wulinSmallBg = go.transform.Find("smallBg").gameObject;
        wlmSelectTf = go.transform;
        // The first call, here with false, also creates the selection particle, hides it and
        // leaves the small background showing.
        SetWulinBtnActive(false);
        UIEventListener.Get(go.gameObject).onClick = OnWulinClick;

        go = GameObject.Find("downPanel/campPanel/erenBtn");
        erenBigBg = go.transform.Find("bigBg").gameObject;
        erenSmallBg = go.transform.Find("smallBg").gameObject;
        ergSelectTf = go.transform;
        SetErenBtnActive(false);
        UIEventListener.Get(go.gameObject).onClick = OnErenClick;

        go = GameObject.Find("downPanel/randomBtn");
        _randomBtn = go.GetComponent<UIButton>();

        go = GameObject.Find("downPanel/submitBtn");
        _submitBtn = go.GetComponent<UIButton>();

        go = GameObject.Find("downPanel/nameInput");
        _nameInput = go.GetComponent<UIInput>();
        _nameInput.defaultText = DEFAULT_TEXT;
        // The length check runs on every edit; OnHide removes this handler.
        EventDelegate.Add(_nameInput.onChange, OnNameChange);

        changeSexGO = transform.Find("changeSexBtn").gameObject;
        changeSexGO.SetActive(false);

        // The camp buttons stay hidden until DelayShow's tween finishes.
        campPanel.SetActive(false);

        UIEventListener.Get(changeSexGO).onClick = OnChangeSex;
        UIEventListener.Get(_randomBtn.gameObject).onClick = OnRandomClick;
        UIEventListener.Get(_submitBtn.gameObject).onClick = OnSubmitClick;
    }

    void OnComplete(CloseButton cb)
    {
        closeBtn = cb;
        // Stores the button and hides it, then gives RoleScene a delegate to SetCloseBtnActive so
        // the scene decides when the button appears. The current scene must be a RoleScene:
        // otherwise the cast yields null and the assignment throws.
        SetCloseBtnActive(false);

        var RoleScene = SceneManager.Instance.Scene as RoleScene;
        RoleScene.SetCloseBtnActive = SetCloseBtnActive;
    }

    public void SetCloseBtnActive(bool isShow)
    {
        // Needs OnComplete to have run first, because closeBtn is only set there.
        closeBtn.gameObject.SetActive(isShow);
    }

    void OnChangeSex(GameObject go)
    {
    	var scene = SceneManager.Instance.Scene as RoleScene;

        // From 1 this plays the girl camera path and sets 2; from 2 it plays the boy path and sets
        // 1.
        if (_sex == 1)
        {
            scene.PlayGirlCameraPath();
            SetSex(2);
        }
        else if (_sex == 2)
        {
            scene.PlayBoyCameraPath();
            SetSex(1);
        }
    }

    void OnBackMainCameraPath()
    {
        changeSexGO.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
        changeSexGO.SetActive(false);
        
        SetTimeout.Start(ShowSelectSexTip, 1f);

    	var scene = SceneManager.Instance.Scene as RoleScene;
        // BackMainCameraPath gets the sex before it is cleared, so these two lines must stay in
        // this order.
        scene.BackMainCameraPath(_sex);
        _sex = 0;
    }

    void ShowSelectSexTip()
    {
        // Cancels this callback's pending timer entry before showing the prompt.
        SetTimeout.Clear(ShowSelectSexTip);
        selectSexGO.SetActive(true);
    }

    void DelayShow()
    {
        // Slides the bottom panel from its lowered start back to the aligned position over 0.4 s;
        // the random defaults are applied only when it arrives.
        var tp = TweenPosition.Begin(downPanel, 0.4f, downPanelPos);
        tp.AddOnFinished(() => 
        {
            campPanel.SetActive(true);
            // A random sex is set and a name is drawn for that value. OnChangeSex then flips it to
            // the other sex, plays that camera path and, through SetSex, marks a sex as chosen.
            _sex = (uint)RandomUtil.Random(1, 3);
            OnRandomClick(null);

        	OnChangeSex(null);

        	// A roll of 1 picks wulin (campType 2); any other roll picks eren (campType 1).
        	if (RandomUtil.Random(1, 3) == 1)
                OnWulinClick(null);
            else
                OnErenClick(null);
        });
    }

    public void SetSex(uint sex)
    {
        _sex = sex;
        isChoice = true;
        
        selectSexGO.SetActive(false);

        changeSexGO.SetActive(true);

        changeSexGO.transform.rotation = new Quaternion(0f, 0f, sex == 1 ? 180 : 0, 0f);

        // Sex 1 puts the button at x 335 on the right and sex 2 at x -575 on the left, both at y
        // 48. The bobbing loop starts from there.
        changeSexGO.transform.localPosition = new Vector3(_sex == 1 ? RIGHT_POSX : LEFT_POSX, 48f, 0f);
        ChangeSexTweenPos();
    }

    private void ChangeSexTweenPos()
    {
        // TweenPosition.Begin reuses the tween on changeSexGO, so the callback that led here is
        // removed before the next leg adds its own; otherwise callbacks would pile up and start
        // extra legs.
        if (tweenPos != null) tweenPos.RemoveOnFinished(new EventDelegate(ChangeSexTweenPos));

        // First leg: 0.5 s to the resting x (335 or -575); OnTweenFinish then runs the second leg.
        tweenPos = TweenPosition.Begin(changeSexGO, 0.5f, new Vector3(_sex == 1 ? RIGHT_POSX : LEFT_POSX, 48, 0));
        tweenPos.AddOnFinished(OnTweenFinish);
    }

    private void OnTweenFinish()
    {
        tweenPos.RemoveOnFinished(new EventDelegate(OnTweenFinish));
        // Second leg: 0.5 s outward to 383 or -633, which is 48 units past rest on the right and
        // 58 on the left. It then hands back to ChangeSexTweenPos, so the loop keeps going.
        tweenPos = TweenPosition.Begin(changeSexGO, 0.5f, new Vector3(_sex == 1 ? RIGHT_MOVE_POSX : LEFT_MOVE_POSX, 48, 0));
        tweenPos.AddOnFinished(ChangeSexTweenPos);
    }

    private void SetWulinBtnActive(bool value)
    {
        wulinBigBg.SetActive(value);
        wulinSmallBg.SetActive(!value);

        // The particle is created once, on the first call from OnAwake, parented under the camp
        // button and placed at a fixed local offset; later calls only toggle it.
        if (wulinmengSelectEffect == null)
        {
            wulinmengSelectEffect = NguiParticle.GetParticle(10001202);
            wulinmengSelectEffect.transform.parent = wlmSelectTf;
            wulinmengSelectEffect.transform.localPosition = new Vector3(1300, 478);
        }

        // The effect shows only while this camp is selected, along with the big background.
        if (wulinmengSelectEffect.gameObject != null) wulinmengSelectEffect.gameObject.SetActive(value);
    }

    private void SetErenBtnActive(bool value)
    {
        erenBigBg.SetActive(value);
        erenSmallBg.SetActive(!value);

        // Lazy creation as for the wulin effect, with its own particle and offset.
        if (erenguSelectEffect == null)
        {
            erenguSelectEffect = NguiParticle.GetParticle(10001203);
            erenguSelectEffect.transform.parent = ergSelectTf;
            erenguSelectEffect.transform.localPosition = new Vector3(1145, 625);
        }

        if (erenguSelectEffect.gameObject != null) erenguSelectEffect.gameObject.SetActive(value);
    }

    private void OnWulinClick(GameObject go)
    {
        // Selecting one camp deselects the other, so after any camp click exactly one highlight
        // shows.
        campType = 2;
        SetWulinBtnActive(true);
        SetErenBtnActive(false);
    }

    private void OnErenClick(GameObject go)
    {
        campType = 1;
        SetWulinBtnActive(false);
        SetErenBtnActive(true);
    }

    
    void OnNameChange()
    {
        string name = _nameInput.value;
        
        // Measured with Encoding.Default. When over MAX_LEN, the last character is cut and a
        // warning pops up; only one character is removed per change event.
        if (Encoding.Default.GetBytes(name).Length > MAX_LEN)
        {
            _nameInput.value = name.Substring(0, name.Length - 1);
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("角色名字不能超过7个字！"), 1.5f);
        }
    }

    private void OnRandomClick(GameObject go)
    {
        _nameInput.value = ConfigManager.Instance.GetRandomName(_sex);
    }

    private void OnSubmitClick(GameObject go)
    {
        // The checks run in this order: empty or placeholder name, more than 21 UTF-8 bytes, no
        // sex picked yet, no camp, sex reset to 0. Only when all pass is the request sent, with
        // OnRole and OnRoleError as callbacks.
        if (_nameInput.value == string.Empty || _nameInput.value == DEFAULT_TEXT)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请输入角色名字！"), 1.5f);
        }
        else if (Encoding.UTF8.GetBytes(_nameInput.value).Length > MAX_LEN)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("角色名字不能超过7个字！"), 1.5f);
        }
        else if (isChoice)
        {
            if (campType == 0)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择阵营！"), 1.5f);
            }
            else if (_sex == 0)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择性别！"), 1.5f);
            }
            else
            {
                LoginManager.CreateRole(_sex, _nameInput.value, campType, OnRole, OnRoleError);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择角色性别！"), 1.5f);
        }
    }

    private void OnRole()
    {
        Hide();

        // The panel is hidden first, and the next scene depends on Global.ActorInfo.UserID: 0
        // reloads the role scene, while any other ID goes on to the main city with IsFirstInCity
        // set.
        if (Global.ActorInfo.UserID == 0)
        {
            SceneManager.Instance.Load(30000, SceneEnum.ROLE);
        }
        else
        {
            SettingManager.Instance.SetServerIds(LoginManager.ServerID);
            SDKCode.TDReg();
            SceneManager.Instance.IsFirstInCity = true;
            SceneManager.Instance.Load(Global.mainCity, SceneEnum.CITY);
        }
    }

    private void OnRoleError(Cmd_3006 cmd)
    {
        // A non-null command carries a server error code, which is shown as a popup. Null is
        // treated as a network failure and offers a return to the login panel. Both paths close
        // the loading and connect alerts.
        if (cmd != null)
        {
            PopGetItem.ShowSimplePop(LoginError.GetErrorMessage(cmd.ErrorCode), 1.5f);
        }
        else
        {
            Alarm.Show(Alarm.CHECK_NET, SocketManager.BackToLoginPanel);
        }
        LoadingAlert.HideAlarm();
        ConnectAlarm.HideAlarm();
    }

    protected override void OnShow()
    {
        // DelayShow runs after 0.4 s; OnHide cancels it if the panel closes first.
        SetTimeout.Start(DelayShow, 0.4f);
        
        base.OnShow();
    }

    protected override void OnHide()
    {
        // Pending timers are cancelled so they don't act on a hidden panel, then the particle
        // objects are destroyed.
        SetTimeout.Clear(DelayShow);
        SetTimeout.Clear(ShowSelectSexTip);
        
        if (campBgEffect != null)
        {
            Destroy(campBgEffect.gameObject);
        }

        if (wulinmengSelectEffect != null)
        {
            Destroy(wulinmengSelectEffect.gameObject);
        }

        if (erenguSelectEffect != null)
        {
            Destroy(erenguSelectEffect.gameObject);
        }

        EventDelegate.Remove(_nameInput.onChange, OnNameChange);

        base.OnHide();
    }

    [DllImport("__Internal")]
    private static extern void _ShowFloatView(string str);
}
