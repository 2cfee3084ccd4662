/*
 * One row of the combat-power ranking list, created from a loaded prefab by GetGrid and filled by
 * setting Rank and Info. Awake caches three labels and three medal sprites by child path. The
 * prefab must contain those children, and they must be cached before either setter runs, because
 * both setters write to them directly.
 */
using UnityEngine;
using ProtoMsg;

public class OpenServerZhandouliGrid : MonoBehaviour
{
    UILabel rankLabel;
    UILabel nameLabel;
    UILabel forceLabel;

    UISprite rankSprite_1;
    UISprite rankSprite_2;
    UISprite rankSprite_3;

    int rank;
    stOpenFtRank info;

    public OpenServerZhandouliGrid() { }

    public static OpenServerZhandouliGrid GetGrid()
    {
        // The prefab is loaded by name, and this component is then added to it, so Awake runs on
        // that object.
        GameObject go = Main.Instance.StartLoadGrid("OpenServerZhandouliGrid");
        return go.AddComponent<OpenServerZhandouliGrid>();
    }

    public void Awake()
    {
        rankLabel = CommonUtil.GetComponent<UILabel>(transform, "rankLabel");
        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
        forceLabel = CommonUtil.GetComponent<UILabel>(transform, "forceLabel");

        rankSprite_1 = CommonUtil.GetComponent<UISprite>(transform, "rankSprite_1");
        rankSprite_2 = CommonUtil.GetComponent<UISprite>(transform, "rankSprite_2");
        rankSprite_3 = CommonUtil.GetComponent<UISprite>(transform, "rankSprite_3");
    }

    public int Rank
    {
        get { return rank; }
        set
        {
            // The label is cleared and every medal hidden first, so a row that is set again shows
            // nothing left over.
            rank = value;
            rankLabel.text = string.Empty;
            rankSprite_1.gameObject.SetActive(false);
            rankSprite_2.gameObject.SetActive(false);
            rankSprite_3.gameObject.SetActive(false);

            // Ranks 1 to 3 show a medal with empty text. Any other value, including 0 or a
            // negative, is printed, so rank 4 shows "4".
            if (rank == 1)
            {
                rankSprite_1.gameObject.SetActive(true);
            }
            else if (rank == 2)
            {
                rankSprite_2.gameObject.SetActive(true);
            }
            else if (rank == 3)
            {
                rankSprite_3.gameObject.SetActive(true);
            }
            else
            {
                rankLabel.text = rank.ToString();
            }
        }
    }

    public stOpenFtRank Info
    {
        get { return info; }
        set
        {
            info = value;

            // Shows charname and ft as text. The rank is not part of info and must be set
            // separately.
            nameLabel.text = info.charname;
            forceLabel.text = info.ft.ToString();
        }
    }
}
