/*
 * Shows up to ten installed books in fixed slots and keeps one slot highlighted in step with the
 * parent SecretBookPanel's CurrentSerialID. Awake binds each secretBookInstalled_N slot, disables
 * its inner BookGrid BoxCollider, adds a SecretBookGrid and registers the click handler. Show
 * sorts the received book list by config serialID, fills the first slots, hides and clears the
 * rest, then reselects the panel's current serialID. A selection, by click or by Show, swaps the
 * slot sprites and writes the chosen serialID back to the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;
public class SecretBookInstalledList : MonoBehaviour
{
    /// <summary>
    /// Awake expects children secretBookInstalled_0 to secretBookInstalled_9 under installedGrid.
    /// </summary>
    const int MAX_INSTALLED_NUM = 10;
    const string notSelectSprite = "cd1";
    const string selectSprite = "cd2";

    private SecretBookPanel secretBookPanel;

    private List<Transform> installedList = new List<Transform>();
    private List<SecretBookGrid> installedSecretBookList = new List<SecretBookGrid>();

    private UIGrid installedGrid;

    private UIScrollBar scrollBar;

    private int currentSelectSerialID;

    private Transform currentSelectSecretBook;

    void Awake()
    {
        // The parent must carry a SecretBookPanel; every selection is written back to it.
        secretBookPanel = transform.parent.GetComponent<SecretBookPanel>();

        installedGrid = transform.Find("scrollView/installedGrid").GetComponent<UIGrid>();
        scrollBar = transform.Find("scrollBar").GetComponent<UIScrollBar>();

        for (int i = 0; i < MAX_INSTALLED_NUM; i++)
        {
            installedList.Add(installedGrid.transform.Find("secretBookInstalled_" + i));
            installedGrid.transform.Find("secretBookInstalled_" + i + "/BookGrid").GetComponent<BoxCollider>().enabled = false;
            installedSecretBookList.Add(installedList[i].Find("BookGrid").gameObject.AddComponent<SecretBookGrid>());
            UIEventListener.Get(installedList[i].gameObject).onClick = onClickInstalledSecretBook;
        }

    }

    void onClickInstalledSecretBook(GameObject obj)
    {

        // The index is the text after the first underscore, so secretBookInstalled_3 maps to slot
        // 3; a name lacking an underscore or a numeric suffix throws.
        int index = int.Parse(obj.name.Split('_')[1]);

        CurrentSelectSerialID = installedSecretBookList[index].SerialID;
    }

    public void OnHide()
    {

    }

    public void Show(stAckInstalledBook_SC stAckInstalledBook)
    {
        // A null message leaves every slot unchanged; the sort reorders the message's own list.
        if (stAckInstalledBook != null)
        {
            stAckInstalledBook.bookinfo.Sort(installedSort);
            int i = 0;

            for (; i < stAckInstalledBook.bookinfo.Count; i++)
            {
                this.initInstalledTran(stAckInstalledBook.bookinfo[i], i);
            }

            // Leftover slots are hidden and their Info set to null, which clears their grid state.
            for (int j = i; j < MAX_INSTALLED_NUM; j++)
            {
                installedList[j].gameObject.SetActive(false);
                installedSecretBookList[j].Info = null;

            }

            // The setter ignores an unchanged value, so the highlight moves only when the panel's
            // id differs from the last one selected here.
            CurrentSelectSerialID = secretBookPanel.CurrentSerialID;
        }
    }

    /// <summary>
    /// Orders ascending by each book's config serialID; with serialIDs 3 and 7 this returns -1, so
    /// 3 comes first.
    /// </summary>
    int installedSort(bookInfo info1, bookInfo info2)
    {
        if(ConfigManager.Instance.SecretBookConfDict[(int)info1.baseid].serialID >=ConfigManager.Instance.SecretBookConfDict[(int)info2.baseid].serialID)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// The grid's own level is set to 0 so its label text is blanked, while the slot's
    /// secretBookLevel label shows the level and the name is colored by the config quality.
    /// </summary>
    void initInstalledTran(bookInfo installedSecretBookInfo, int index)
    {
        installedSecretBookList[index].Info = installedSecretBookInfo;

        installedSecretBookList[index].Level = 0;
        installedList[index].Find("secretBookName").GetComponent<UILabel>().text = QualityColor.GetColorText(installedSecretBookList[index].Conf.name, installedSecretBookList[index].Conf.quality);

        installedList[index].Find("secretBookLevel").GetComponent<UILabel>().text = "Lv " + installedSecretBookInfo.level;

        installedList[index].gameObject.SetActive(true);
    }

    public int CurrentSelectSerialID
    {
        set
        {
            // Scans for the first filled slot whose SerialID matches, unhighlights the previous
            // slot and highlights that one; if none matches, the id is stored but the highlight
            // and panel stay as they were.
            if (currentSelectSerialID != value)
            {
                currentSelectSerialID = value;

                for (int i = 0; i < installedSecretBookList.Count; i++)
                {
                    if (installedSecretBookList[i].Info != null && installedSecretBookList[i].SerialID == currentSelectSerialID)
                    {
                        tranNotSelect(currentSelectSecretBook);
                        tranSelect(installedList[i], installedSecretBookList[i].SerialID);
                        break;
                    }
                }
            }
        }
        get
        {
            return currentSelectSerialID;
        }
    }

    void tranNotSelect(Transform selectBook)
    {
        if (selectBook != null)
        {
            selectBook.GetComponent<UISprite>().spriteName = notSelectSprite;
        }

    }

    void tranSelect(Transform selectBook, int serialID)
    {
        // The panel is updated before the sprite swap, so the panel and this list name the same
        // book.
        secretBookPanel.CurrentSerialID = serialID;
        currentSelectSecretBook = selectBook;
        currentSelectSecretBook.GetComponent<UISprite>().spriteName = selectSprite;

    }

    /// <summary>
    /// Matches by bookid and refills only that slot; a book not installed leaves the list
    /// unchanged. Because Info compares by reference, a new bookInfo object reloads the grid, while
    /// the same object only refreshes the labels.
    /// </summary>
    public void refreshItem(bookInfo itemInfo)
    {
        for (int i = 0; i < installedSecretBookList.Count; i++)
        {
            // Skips slots that hold no bookInfo, such as empty or part slots.
            bookInfo slotInfo = installedSecretBookList[i].Info as bookInfo;
            if (slotInfo != null && itemInfo.bookid == slotInfo.bookid)
            {

                initInstalledTran(itemInfo, i);
                break;
            }
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
