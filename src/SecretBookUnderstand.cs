/*
 * Runs the row of ten installed-secret-book slots on the parent secret book panel: lock state,
 * red-point hints, selecting a slot, and dragging an installed book onto a slot. Awake builds the
 * slots, then sets which ones are open by player level. Server replies come in through
 * refreshInstall, installSecretBook and unInstallSecretBook, which set each slot's Info and redraw
 * the red points. A press on an occupied slot spawns a floating copy that Update moves with the
 * mouse. On release the copy is destroyed and the drop point goes back to the panel's
 * HitTestScreenPoint, which leads to this class's HitTestScreenPoint sending an install or
 * exchange request.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

//秘籍感悟
public class SecretBookUnderstand : MonoBehaviour
{

    /// <summary>
    /// The number of slots; slot children are looked up as BookGrid_100 through BookGrid_109.
    /// </summary>
    private const int MAX_INSTELLED_NUM = 10; 
   
    /// <summary>
    /// Added to the loop index to get each slot's serial ID and child name, so index i maps to
    /// serial 100 + i.
    /// </summary>
    private const int BASE_TYPE = 100; //外功/内功的base
    /// <summary>
    /// Holds the slots in index order; serial IDs are unique across the list, so the serial-ID
    /// searches below stop at the first match.
    /// </summary>
    private List<SecretBookGrid> installedList = new List<SecretBookGrid>();

    public SecretBookGrid currentSelect;//当前选择的已安装秘籍

    private SecretBookPanel secretBookPanel;

    //长按监听
    private bool isSecretBookPress = false;
    /// <summary>
    /// Stays true while the pointer has not moved since the press, so Update leaves the floating
    /// copy off-screen for a plain click.
    /// </summary>
    private bool isClickSecretBook = false;
    private Vector3 eventMousePos; //记录初始点的位置
    private Transform dragSecretBookTransform;
    private SecretBookGrid dragSecretBook;

    /// <summary>
    /// The slots must exist before isInstallListCanSelect runs, because it only walks
    /// installedList.
    /// </summary>
    void Awake()
    {
        secretBookPanel = transform.parent.GetComponent<SecretBookPanel>();
      
        generateInstallList();
        isInstallListCanSelect();
    }

    public void OnHide()
    {
       
    }

    public void OnShow()
    {
        
    }

    //显示红点信息
    public void showRedPoint()
    {
        // Clears existing markers first, so repeated calls do not stack several RedPoint
        // components on one slot.
        clearRedPoint();
        for (int i = 0; i < installedList.Count; i++)
        {
            if (installedList[i].Info == null)//未安装
            {
                if (installedList[i].IsOpen) //开启
                {
                    // The marker appears only on an empty, open slot that the panel reports a
                    // matching book for, so only slots that could be filled are flagged.
                    if (secretBookPanel.isHaveSerialID(installedList[i].SerialID))
                    {
                        RedPoint redPoint = installedList[i].gameObject.AddComponent<RedPoint>();
                        redPoint.LocalPosition = new Vector3(88f, 88f, 0f);
                        redPoint.LocalScale = Vector3.one * 1.25f;
                    }
                }
            }
        }
    }

    private void clearRedPoint()
    {
        for (int i = 0; i < installedList.Count; i++)
        {
            RedPoint redPoint = installedList[i].transform.GetComponent<RedPoint>();
            Destroy(redPoint);
        }
    }

    //生成已经安装的秘籍栏位
    private void generateInstallList()
    {
        for (int i = 0; i < MAX_INSTELLED_NUM; i++)
        {
            // Each BookGrid_N child must exist; Find returning null would throw here.
            installedList.Add(transform.Find("BookGrid_" + (BASE_TYPE + i)).gameObject.AddComponent<SecretBookGrid>());
            installedList[i].SerialID = BASE_TYPE + i;
            UIEventListener.Get(installedList[i].gameObject).onClick = onClickInstallItem;
            UIEventListener.Get(installedList[i].gameObject).onPress = onPressInstallItem;
        }
    }

    //判断已安装秘书栏位是否可以选择
    private void isInstallListCanSelect()
    {
        for (int i = 0; i < installedList.Count; i++)
        {
            // A slot opens when the player's level reaches the configured level, e.g. openLevel 30
            // and level 30 gives open, level 29 gives locked; this is read only in Awake.
            installedList[i].IsOpen = (ConfigManager.Instance.secretBookOpenConfDict[installedList[i].SerialID].openLevel <= Global.ActorInfo.Level);
        }
    }

    //协议
    //刷新秘书
    public void refreshInstall(stAckInstalledBook_SC stAckInstalledBook)
    {
        for (int i = 0; i < stAckInstalledBook.bookinfo.Count; i++)
        {
            // The server sends a base ID, and the config table turns it into the serial ID that
            // picks the slot.
            SecretBookConf secretBookConf = ConfigManager.Instance.SecretBookConfDict[(int)stAckInstalledBook.bookinfo[i].baseid];//基础ID是服务器提供的，继续去表查找
            for (int j = 0; j < installedList.Count; j++)
            {
                if (installedList[j].SerialID == secretBookConf.serialID)//使用序列ID
                {
                    installedList[j].Info = stAckInstalledBook.bookinfo[i];
                    break;
                }
            }
        }
        showRedPoint();
    }

    //安装秘书
    public void installSecretBook(ProtoMsg.bookInfo installBookInfo)
    {
        SecretBookConf secretBookConf = ConfigManager.Instance.SecretBookConfDict[(int)installBookInfo.baseid];
        for (int j = 0; j < installedList.Count; j++)
        {
            if (installedList[j].SerialID == secretBookConf.serialID)
            {
                installedList[j].Info = installBookInfo;
                break;
            }
        }
        showRedPoint();
    }

    //移除安装秘书
    public void unInstallSecretBook(ProtoMsg.bookInfo installBookInfo)
    {
        SecretBookConf secretBookConf = ConfigManager.Instance.SecretBookConfDict[(int)installBookInfo.baseid];
        for (int j = 0; j < installedList.Count; j++)
        {
            if (installedList[j].SerialID == secretBookConf.serialID)
            {
                installedList[j].Info = null;
                break;
            }
        }
        showRedPoint();
    }

    /// <summary>
    /// Called with the pointer position at release and the dragged slot; only the first slot under
    /// the pointer is considered, thanks to the break.
    /// </summary>
    public void HitTestScreenPoint(Vector3 mousePos, SecretBookGrid installSecretBook)
    {
        for (int i = 0; i < installedList.Count; i++)
        {
            if (CommonUtil.HitTestScreenPoint(installedList[i].gameObject, mousePos))
            {
                // A book may only be dropped on a slot with the same serial ID; any other slot
                // shows a mismatch popup.
                if (installedList[i].SerialID == installSecretBook.SerialID)
                {
                    // An occupied target asks the proxy to exchange the two book IDs, and an empty
                    // one asks for a plain install.
                    if (installedList[i].Info != null)
                    {
                        SingletonInstance<SecretBookProxy>.Instance.RequestExchangeInstall((installedList[i].Info as ProtoMsg.bookInfo).bookid, (installSecretBook.Info as ProtoMsg.bookInfo).bookid);
                    }
                    else
                    {
                        SingletonInstance<SecretBookProxy>.Instance.RequestInstall((installSecretBook.Info as ProtoMsg.bookInfo).bookid);
                    }
                }
                else
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("经脉不符"), 1.5f);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Returns the slot for the serial ID only when it holds a book; an empty slot or an unknown
    /// serial gives null.
    /// </summary>
    public SecretBookGrid getSerialSecretBookInstalled(int serialID)
    {
        for (int i = 0; i < installedList.Count; i++)
        {
            if (installedList[i].SerialID == serialID)
            {
                if (installedList[i].Info != null)
                {
                    return installedList[i];
                }
                break;
            }
        }
        return null;
    }

    //点击安装列表图标
    private void onClickInstallItem(GameObject obj)
    {
        SecretBookGrid installGrid = obj.GetComponent<SecretBookGrid>();
        if (installGrid.IsOpen)
        {
            if (installGrid.Info != null)
            {
                // Clears the highlight on the previous selection, but not when the same slot is
                // clicked again, since it is about to be selected anyway.
                if (currentSelect && currentSelect.SerialID != installGrid.SerialID)
                {
                    currentSelect.IsSelect = false;
                }
                currentSelect = installGrid;
                currentSelect.IsSelect = true;
                secretBookPanel.clickInstallSecretBook(currentSelect);
            }
            else
            {
                // Clicking an open but empty slot hands the serial ID to the panel to fill it
                // automatically.
                secretBookPanel.autoInstallBook(installGrid.SerialID);
            }
        }
        else
        {
            // A locked slot shows its type name and the level it needs to open.
            PopGetItem.ShowSimplePop(installGrid.OpenConf.secretBookTypeName + LanguageXml.GetLanguage("穴位[FF0000]") + installGrid.OpenConf.openLevel + LanguageXml.GetLanguage("[-]级方可打通"), 1.5f);
        }
    }
    private void onPressInstallItem(GameObject obj, bool state)
    {
        SecretBookGrid installGrid = obj.GetComponent<SecretBookGrid>();
        // Empty slots and slots holding mjLeafInfo cannot be dragged.
        if(installGrid.Info == null || installGrid.Info is ProtoMsg.mjLeafInfo)
        {
            return;
        }
        isSecretBookPress = state;
        if (isSecretBookPress)
        {
            // Removes any leftover copy from an earlier press before a new one is made.
            destroyDragSecretBook();

            isClickSecretBook = true;
            eventMousePos = Input.mousePosition;

            generateDragSecretBook();
            dragSecretBook.Info = installGrid.Info;
        }
        else
        {
            destroyDragSecretBook(); 
            // Drop handling goes through the panel, not straight to HitTestScreenPoint here.
            secretBookPanel.HitTestScreenPoint(Input.mousePosition, installGrid);
        }
    }

    //@临时生成不影响列表
    private void generateDragSecretBook()
    {
        dragSecretBookTransform = new GameObject().transform;
        dragSecretBookTransform.gameObject.layer = LayerMask.NameToLayer("NGUI");

        dragSecretBookTransform.parent = secretBookPanel.transform;
        dragSecretBookTransform.localPosition = Vector3.zero;
        dragSecretBookTransform.localScale = Vector3.one;

        UIPanel uiPanel = dragSecretBookTransform.gameObject.AddComponent<UIPanel>();
        // The copy gets its own UIPanel 100 depth above the book panel so it draws over the slots.
        uiPanel.depth = secretBookPanel.transform.GetComponent<UIPanel>().depth + 100;

        dragSecretBook = SecretBookGrid.getSecretBookGrid();
        dragSecretBook.transform.parent = dragSecretBookTransform.transform;
        // Placed far off-screen at x = 10000 until the pointer moves, so a plain click never shows
        // it.
        dragSecretBook.transform.localPosition = new Vector3(10000f, 0, 0);
        dragSecretBook.transform.localScale = Vector3.one * 0.9f;
    }

    void Start()
    {
      
    }

    void Update()
    {
        if (isSecretBookPress)
        {
            if (Input.mousePosition.x != eventMousePos.x || Input.mousePosition.y != eventMousePos.y)
            {
                isClickSecretBook = false;
            }
            if (!isClickSecretBook)
            {
                Vector2 mousePanelPos = Vector2.zero;
                // Maps screen pixels to a centred 1920×1080 panel space; on a 1280-wide screen,
                // mouse x 960 gives (960 − 640) × 1.5 = 480.
                mousePanelPos.x = (Input.mousePosition.x - Screen.width / 2) * (1920f / Screen.width);
                mousePanelPos.y = (Input.mousePosition.y - Screen.height / 2) * (1080f / Screen.height);
                if (dragSecretBook != null)
                {
                    dragSecretBook.transform.localPosition = mousePanelPos;
                }
            }

            // Also removes the copy on a button release that happens while the press flag is still
            // set.
            if (Input.GetButtonUp("Fire1"))
            {
                destroyDragSecretBook();
            }
        }
    }

    /// <summary>
    /// Removes both the container object and the grid component.
    /// </summary>
    private void destroyDragSecretBook()
    {
        if (dragSecretBookTransform != null)
        {
            Destroy(dragSecretBookTransform.gameObject);
        }
        if (dragSecretBook != null)
        {
            Destroy(dragSecretBook);
        }
    }
}
