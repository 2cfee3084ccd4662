/*
 * Builds one skill card: a SkillGrid placed as a child, name and level labels, a selection marker
 * and an effect sprite that gets a particle half a second after creation. GetGrid loads the card
 * object and attaches this component, and Awake does all the wiring. Callers then fill the card
 * through SkillName and SkillLevel and reach the inner grid through Grid.
 */
using UnityEngine;

public class ActorSkillGrid : MonoBehaviour
{
    private SkillGrid grid;
    private UILabel nameLabel;
    private UILabel levelLabel;
    private Transform effectSpriteTf;

    public static ActorSkillGrid GetGrid()
    {
        // The loaded object must contain children named nameLabel, levelLabel, effectSprite and
        // selectSprite/Label, because Awake looks each one up by path.
        GameObject go = Main.Instance.StartLoadGrid("ActorSkillGrid");

        return go.AddComponent<ActorSkillGrid>();
    }

    public void Awake()
    {
        this.grid= SkillGrid.GetSkillGrid();
        this.grid.transform.parent = transform;
        // The offset (-77, 77) in the card's local space moves the inner grid left and up from the
        // card's centre.
        this.grid.transform.localPosition = new Vector3(-77, 77);
        this.grid.transform.localScale = Vector3.one;
        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
        levelLabel = CommonUtil.GetComponent<UILabel>(transform, "levelLabel");
        // The labels, the selection sprite and the effect sprite are raised with BringToTop after
        // the SkillGrid is attached, so they draw above it.
        NguiUtil.BringToTop(gameObject, nameLabel.gameObject);
        NguiUtil.BringToTop(gameObject, levelLabel.gameObject);
        this.effectSpriteTf = transform.Find("effectSprite");
        NguiUtil.BringToTop(gameObject, transform.Find("selectSprite").gameObject);
        NguiUtil.BringToTop(gameObject, effectSpriteTf.gameObject);
        transform.Find("selectSprite/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("已选择");
        transform.Find("selectSprite").gameObject.SetActive(false);
        effectSpriteTf.gameObject.SetActive(false);

        // OnDestroy clears this timer, so ShowParticle does not run for a card destroyed within
        // the 0.5 s delay.
        SetTimeout.Start(ShowParticle, 0.5f, true);
    }

    private void ShowParticle()
    {
        NguiParticle particle = NguiParticle.GetParticle(10001191, null);
        // The particle is parented under effectSprite, which Awake deactivated, so it stays hidden
        // until that sprite is shown.
        particle.transform.parent = effectSpriteTf;
        particle.transform.localScale = Vector3.one;
        particle.transform.localPosition = Vector3.zero;
    }

    public SkillGrid Grid
    {
        get
        {
            return this.grid;
        }
    }

    public string SkillName
    {
        set
        {
            nameLabel.text = value;
        }
    }
    public string SkillLevel
    {
        set
        {
            levelLabel.text = value;
        }
    }

    private void OnDestroy()
    {
        SetTimeout.Clear(ShowParticle);
    }
}
