/*
 * Shows a tooltip for one skill. OnShow takes an AlignData whose selected object's name is the
 * skill ID, fills the name, description and up to four state lines from the skill config, then
 * places the panel beside that object according to the align type. Update hides it when there is
 * no main camera, or when a primary click's raycast hits a collider without a SkillGrid; a click
 * that hits nothing leaves it open. AlignData is the read-only carrier passed as module data,
 * whose optional payload holds an offset vector for some align types.
 */
using System;
using UnityEngine;

public class SkillInfoPanel : AppModule
{
    private const int HEIGHT = 320;
    /// <summary>
    /// Horizontal limits, measured from Global.GUIRootOffset, for the bottom and center alignments.
    /// </summary>
    private const int R_GAPX = 550;
    private const int L_GAPX = -720;

    private UILabel nameTxt,desTxt;
    private SkillGrid skillGrid;
    private UISprite bgMask;



    protected override void OnAwake()
    {
        this.nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        this.desTxt = transform.Find("desTxt").gameObject.GetComponent<UILabel>();      
		
        // Created once per panel; OnShow only changes its SkillID.
        this.skillGrid = SkillGrid.GetSkillGrid();
        this.skillGrid.transform.parent = this.transform;
        this.skillGrid.transform.localPosition = new Vector3(-220, 137, 0);
				
        base.OnAwake();
    }

    protected override void OnShow()
    {
        AlignData alignData = this.data as AlignData;
            // The selected object's name must parse as an integer, or Convert.ToInt32 throws, and
            // the ID must exist in skillMap.
            this.skillGrid.SkillID = Convert.ToInt32(alignData.SelectGo.name);
            SkillConf sc = ConfigManager.Instance.skillMap[this.skillGrid.SkillID];
            this.nameTxt.text = sc.Name + SkillType.GetColorText(this.skillGrid.SkillID);
            this.desTxt.text = ConfigManager.Instance.GetSkillDesBySkillId(sc.ID);

            // i counts the stateTxt labels filled so far, so the final line goes to stateTxt3 for
            // type 2, stateTxt1 for type 3 and stateTxt0 otherwise.
            int i = 0;
            if (SkillType.GetSkillType(this.skillGrid.SkillID) == 2)
            {
                // Each value of zero prints the localized text for none instead of a number.
                if (sc.NormalCD == 0)
                {
                    CommonUtil.GetComponent<UILabel>(this.transform, "stateTxt" + i).text = LanguageXml.GetLanguage("[ffffb4]冷却时间:[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(this.transform, "stateTxt" + i).text = LanguageXml.GetLanguage("[ffffb4]冷却时间:[-]") + sc.NormalCD + LanguageXml.GetLanguage("回合");
                }
                ++i;

                if (sc.PreviousCD == 0)
                {
                    CommonUtil.GetComponent<UILabel>(this.transform, "stateTxt" + i).text =  LanguageXml.GetLanguage("[ffffb4]进场冷却:[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(this.transform, "stateTxt" + i).text = LanguageXml.GetLanguage("[ffffb4]进场冷却:[-]") + sc.PreviousCD + LanguageXml.GetLanguage("回合");
                }
                ++i;
                if (sc.CostChakra == 0)
                {
                    CommonUtil.GetComponent<UILabel>(this.transform, "stateTxt" + i).text = LanguageXml.GetLanguage("[ffffb4]气力消耗:[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(this.transform, "stateTxt" + i).text = LanguageXml.GetLanguage("[ffffb4]气力消耗:[-]") + sc.CostChakra;
                }
                ++i;
            }
            else if (SkillType.GetSkillType(this.skillGrid.SkillID) == 3)
            {
                if (sc.PursueType == 0)
                {
                    CommonUtil.GetComponent<UILabel>(this.transform, "stateTxt" + i).text = LanguageXml.GetLanguage("[ffffb4]追击:[-]无");
                }
                else
                {
                    CommonUtil.GetComponent<UILabel>(this.transform, "stateTxt" + i).text = LanguageXml.GetLanguage("[ffffb4]追击:[-]") + SkillPursue.GetDes(sc.PursueType);
                }

                ++i;
            }
            // Always written, into the label after any type-specific lines; a zero count shows
            // none.
            CommonUtil.GetComponent<UILabel>(this.transform, "stateTxt" + i).text = LanguageXml.GetLanguage("[ffffb4]造成绝杀值:[-]") + (sc.ComboCount != 0 ? sc.ComboCount.ToString() : LanguageXml.GetLanguage("无"));
            
		
            // Starts 280 units above the selected object; the bg sprite width then sets the
            // horizontal shift.
            float posY = alignData.SelectGo.transform.position.y + 280;
            float posX = alignData.SelectGo.transform.position.x;
			
			float w = this.transform.Find("bg").GetComponent<UISprite>().width;
			// Data must hold a Vector3 here, since it is unboxed without a null check; x moves
			// left by 30% of the width plus offset.x, and y adds offset.y.
			if(alignData.AlignType == AlignTypeEnum.ALIGN_TO_LEFT_CENTER)
			{
				Vector3 offset = (Vector3)alignData.Data;
				posX = posX - (w * 0.3F + offset.x);
				posY = posY + offset.y;
			}
			else if(alignData.AlignType == AlignTypeEnum.ALIGN_TO_RIGHT)
			{
				posX = posX - w * 0.3F;
			}
			else if(alignData.AlignType == AlignTypeEnum.ALIGN_TO_CENTER)
			{
				// Shifts right by 2% of the width, then clamps: with a root offset of 0, a posX of
				// -800 becomes -720.
				posX = posX + w * 0.02F;
				if(posX - Global.GUIRootOffset.x < L_GAPX)
				{
					posX = L_GAPX + Global.GUIRootOffset.x;
				}
			}
			else if(alignData.AlignType == AlignTypeEnum.ALIGN_TO_BOTTOM)
			{
				// A null Data counts as a zero offset; x moves right by the full width plus
				// offset.x and is capped at R_GAPX, so 600 becomes 550 with a zero root offset.
				Vector3 offset = alignData.Data == null ? new Vector3(0,0,0) : (Vector3)alignData.Data;
				posX = posX + w + offset.x;
				if(posX - Global.GUIRootOffset.x > R_GAPX)
				{
					posX = R_GAPX + Global.GUIRootOffset.x;
				}
				// Adds the y component of the object's local rotation quaternion along with
				// offset.y.
				posY = posY + alignData.SelectGo.transform.localRotation.y + offset.y;
			}
			else
			{
				posX = posX + w * 0.45F;
			}
		
            this.transform.position = new Vector3(posX, posY, 0);
			
            base.OnShow();
    }

    void Update()
    {
        // With no main camera any click hides the panel; otherwise clicking a skill keeps it open.
        if (Input.GetButtonDown("Fire1"))
        {
            if (Camera.main == null)
            {
                Hide();
            }
            else
            {
                //检测是否点击技能
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); //获取在视图中的世界坐标
                if (Physics.Raycast(ray, out hit))
                {
                    SkillGrid skillGrid = hit.collider.gameObject.GetComponent<SkillGrid>();
                    if (skillGrid == null)
                    {
                        Hide();
                    }
                }
            }
        }
    }
}
/// <summary>
/// Read-only bundle of the target object, the alignment mode and an optional payload that OnShow
/// unboxes as a Vector3 for the left-center and bottom modes.
/// </summary>
class AlignData
{
	private GameObject selectGo;
	private AlignTypeEnum alignType;
	private object data;
	
	public AlignData(GameObject go, AlignTypeEnum alignType, object data = null)
	{
		this.selectGo = go;
		this.alignType = alignType;
		this.data = data;
	}
	
	public GameObject SelectGo
	{
		get{return this.selectGo;}
	}
	
	public AlignTypeEnum AlignType
	{
		get{return this.alignType;}
	}
	
	public object Data
	{
		get{return this.data;}
	}
}
