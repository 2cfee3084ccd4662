/*
 * Shows a guide arrow, a tip box and a particle effect over a chosen UI object, and lifts that
 * object out of its own parent into an overlay container so it draws above a dimming mask.
 * GetGuideArrowView loads the prefab and returns the view inactive. topParent must be set before
 * MoveTo or Show, because its setter finds the "cont" container and the "maskBg" mask. MoveTo
 * first restores the previous target through HideTarget. It then saves the new target's parent,
 * local position and widget depths, moves the target into the container, and aligns the arrow and
 * tip by direction. Hide and HideTarget reverse this, putting the target back under its saved
 * parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideArrowView : MonoBehaviour
{
	// 提示框偏移值
	private const float GAP_X = 85f;

	private const float GAP_Y = 85f;

	/// <summary>
	/// Held as object but cast to GameObject in MoveTo, HideTarget and AlignViewByDirection, so any
	/// other type throws InvalidCastException there.
	/// </summary>
	private object _target;

	private GameObject _topCont;

	private GameObject _mask;

	private UISprite _maskSp;

    // 指针UITexture
	private UISprite _arrow;

    //真正指向箭头方向
    private String _direction;
    /// <summary>
    /// Chooses only how far the tip box is pushed from the anchor point, apart from _direction,
    /// which places and rotates the arrow.
    /// </summary>
    private String _tipdirection;

	private GameObject _topParent;

	private Transform _arrowTransform;

	private UILabel _label;

	private GameObject _arrowTip;

	private UISprite _arrowTipSp;

	private Transform _tipBgTransform;

    private NguiParticle _guideParticle;

    /// <summary>
    /// Set by MoveTo and read by the next HideTarget, so the flags of the previous MoveTo decide
    /// whether the previous target is restored.
    /// </summary>
    private bool isShowFuncArrow;//是否显示箭头
    private bool isShowTip;//是否显示引导提示

	//存储目标对象的父对象
	private GameObject _targetParent;
	/// <summary>
	/// The target's own widget depth when it was taken; a nonzero value means depths must be
	/// restored, and HideTarget resets it to 0 afterwards.
	/// </summary>
	private int _originalDepth;
	/// <summary>
	/// Depths of every widget under the target, in the order GetComponentsInChildren returns them;
	/// HideTarget restores them by index, so that order must not change meanwhile.
	/// </summary>
	private List<int> _originalList;
	/// <summary>
	/// The target's local position under its original parent, put back by HideTarget.
	/// </summary>
	private Vector3 _targetPos;
	/// <summary>
	/// Never changed here, so MoveTo always reparents the target.
	/// </summary>
	private bool isReparent = true;

	public GameObject topParent
	{
		get
		{
			return this._topParent;
		}
		// value must be non-null and must have children named "cont" and "maskBg", or Find returns
		// null and .gameObject throws; it also moves this view under "cont".
		set
		{
			this._topParent = value;
			this._topCont = this._topParent.transform.Find("cont").gameObject;
			this._mask = this._topParent.transform.Find("maskBg").gameObject;
			this._maskSp = this._mask.GetComponent<UISprite>();
			gameObject.transform.parent = this._topCont.transform;
		}
	}

	public object target
	{
		get
		{
			return this._target;
		}
		set
		{
			this._target = value;
		}
	}

	private float _alpha = 1f;
	/// <summary>
	/// Loads the prefab synchronously behind a loading alarm and returns it inactive; the caller
	/// must still set topParent.
	/// </summary>
	static public GuideArrowView GetGuideArrowView()
	{
		LoadingAlert.ShowAlarm(string.Empty, false, 0, true);
		GameObject guideArrowView = Main.Instance.StartLoadGrid("UI_GUIDE_NEW_ARROW");
		guideArrowView.AddComponent<GuideArrowView>();
		guideArrowView.gameObject.SetActive(false);
		LoadingAlert.HideAlarm();
		return guideArrowView.GetComponent<GuideArrowView>();
	}

	/// <summary>
	/// Caches the child parts by path and parents the guide particle to this view;
	/// AlignViewByDirection later moves the particle to _guideVec.
	/// </summary>
	public void Awake()
	{
		this._arrow= CommonUtil.GetComponent<UISprite>(base.transform, "arrow");
		this._arrowTransform = base.transform.Find("arrowCont");//箭头
		this._label = CommonUtil.GetComponent<UILabel>(transform, "arrowTip/tipLabel");
		this._arrowTipSp = CommonUtil.GetComponent<UISprite>(transform, "arrowTip/tipBg/arrowTipTxtBg");
		this._arrowTip = base.transform.Find("arrowTip").gameObject;
		this._tipBgTransform = base.transform.Find("arrowTip/tipBg");
        this._guideParticle = NguiParticle.GetParticle("10001225", null);
        this._guideParticle.transform.parent = gameObject.transform;
        this._guideParticle.transform.localPosition = Vector3.zero;
        this._guideParticle.RenderQueue = 5000;
    }

	/// <summary>
	/// HideTarget runs while target is still set; clearing target last means a second Hide finds
	/// nothing to restore. Needs topParent to be set.
	/// </summary>
	public void Hide()
	{
		base.gameObject.SetActive(false);
        HideTarget();
		this.topParent.SetActive(false);
		this._mask.SetActive(false);
		this.target = null;
	}


	/// <summary>
	/// Does nothing until topParent is set; re-parents the view under the container, brings it to
	/// the top and announces the mask with a "show" event.
	/// </summary>
	public void Show()
	{
		if (this.topParent != null)
		{
			this.topParent.SetActive(true);
            base.gameObject.SetActive(true);
            base.gameObject.transform.parent = this._topCont.transform;
            this._mask.SetActive(true);
			this._topCont.SetActive(true);
            NguiUtil.BringToTop(this.topParent, base.gameObject);
			PlayerManager.Instance.StopTracking();
			ModuleManager.DispathcEvent(new ModuleEvent("show", ModuleEnum.UI_GUIDE_MASK));
		}
	}

	/// <summary>
	/// 还原目标对象
	/// </summary>
	private void HideTarget()
	{
        // When both flags were off, MoveTo hid the view before moving anything, so there is
        // nothing to restore.
        if (!isShowFuncArrow && !isShowTip) { return; }
		if (this._target != null)
		{
			GameObject targetGameObject = (GameObject)this._target;

			if (targetGameObject != null && this._targetParent != null)
			{
				targetGameObject.transform.parent = this._targetParent.transform;
				// A target whose widget had depth 0 keeps the depths it was given in the overlay.
				if (this._originalDepth != 0)
				{
					UIWidget targetWidget = targetGameObject.GetComponent<UIWidget>();
					if (targetWidget && this._originalList != null)
					{
						// Widgets are paired with _originalList by index; widgets beyond the saved
						// count keep their current depth.
						List<UIWidget> currentList = CommonUtil.GetComponentsInChildren<UIWidget>(targetGameObject.transform);
						this._originalDepth = 0;
						for (int i = 0; i < currentList.Count; ++i)
						{
							if (i < this._originalList.Count)
							{
								currentList[i].depth = this._originalList[i];
							}
						}
					}
				}
				targetGameObject.transform.localPosition = this._targetPos;
				// Toggling the object runs its OnDisable and OnEnable again after the parent
				// change, which is how NGUI widgets pick up the panel they now sit under.
				targetGameObject.SetActive(false);
                targetGameObject.SetActive(true);
			}
			//如果没有设置目标对象父对象保存就直接删除
			if (this._targetParent == null && base.gameObject != null && this.isReparent)
			{
				UnityEngine.Object.DestroyImmediate(targetGameObject);
			}
			// Sent whenever a target was held, even one that was destroyed rather than put back.
			ModuleManager.DispathcEvent(new ModuleEvent("hide", ModuleEnum.UI_GUIDE_MASK));
		}
	}

	/// <summary>
	/// A null target hides the view. A missing container returns quietly after the target is
	/// stored. Otherwise the target is lifted into the overlay and the view is shown and aligned.
	/// </summary>
	public void MoveTo(object target, String dir = GuideDirectionType.RIGHT, String label = "", bool isShowMask =false, float alpha = 1f,bool isFinalGuide = false, bool isShowEffect = true, string tipdir = GuideDirectionType.RIGHT, bool isShowTip = true, bool isShowFuncArrow = true)
	{
        // The previous target is restored before a target is taken, even when the same target is
        // passed again, so the saved state always comes from its real parent.
        if (target != null) {//排除为空判读
            HideTarget();
        }
		this._target = target;

        

        if (target == null)
		{
			this.Hide();
			return;
		}

		//容错：如果找不到对象，或者对象已经删除
		if (this._topCont == null)
		{
			// Reached when topParent was never set; the target stays stored but nothing is shown.
			return;
		}

        //如果没有设置箭头和提示，直接隐藏
        this.isShowTip = isShowTip;
        this.isShowFuncArrow = isShowFuncArrow;
        // The flags are stored before hiding, so the next HideTarget skips this target, which was
        // never moved.
        if (!isShowFuncArrow && !isShowTip) { Hide(); return; }

		GameObject targetGameObject = (GameObject)target;

		if (this.isReparent)
		{
			Vector3 pos = targetGameObject.transform.localPosition;
			this._targetPos = new Vector3
			{
				x = pos.x,
				y = pos.y,
				z = pos.z
			};
			// The target must have a parent; a root-level object makes .parent null and this line
			// throws.
			this._targetParent = targetGameObject.transform.parent.gameObject;

			if (targetGameObject.GetComponent<UIWidget>())
			{
				this._originalList = new List<int>();
				this._originalDepth = targetGameObject.GetComponent<UIWidget>().depth;
				foreach (UIWidget child in CommonUtil.GetComponentsInChildren<UIWidget>(targetGameObject.transform))
				{
					this._originalList.Add(child.depth);
				}
			}
			targetGameObject.transform.parent = this._topCont.transform;
			// The target is brought up first and the view after it, so the arrow draws above the
			// target.
			NguiUtil.BringToTop(this._topCont, targetGameObject);

			targetGameObject.SetActive(false);
			targetGameObject.SetActive(true);

			NguiUtil.BringToTop(this._topCont, base.gameObject);
		}

		// Show always activates the mask; CheckIsShowMask, which runs after it, turns the mask off
		// again unless isShowMask is set, and applies alpha.
		this.Show();
		this.CheckIsShowMask(isShowMask,alpha);
        this.CheckIsShowParticleEffect(isShowEffect);

        //set fileds
		this._direction = dir;
        this._tipdirection = tipdir;
        
		// The text must be set before aligning, because AlignViewByDirection sizes and places the
		// tip from _label.localSize.
		this._label.text = label;
		this.AlignViewByDirection();
        
        ShowTipLabel(label, isShowTip);
	}
    private void ShowTipLabel(String label = "", bool isShowTip = true)
    {
        // Clears and then resets the same text, and shows or hides the tip box.
        this._label.text = String.Empty;
        if(isShowTip)
        {
            this._arrowTip.gameObject.SetActive(true);
        }
        else{
            this._arrowTip.gameObject.SetActive(false);
        }
        this._label.text = label;
    }
    /// <summary>
    /// 背景遮罩显示效果(isShowMask:是否显示背景遮罩）
    /// </summary>
    private void CheckIsShowMask(bool isShowMask,float alpha = 1f)
    {
        if (isShowMask)
        {
            this._mask.SetActive(true);
            this._maskSp.alpha = alpha;
        }
        else
        {
            this._mask.SetActive(false);
        }
    }
    /// <summary>
    /// 特效粒子是否显示
    /// </summary>
    private void CheckIsShowParticleEffect(bool isShow)
    {
        if (this._guideParticle != null && this._guideParticle.gameObject != null)
        {
            this._guideParticle.gameObject.SetActive(isShow);
        }
    }
	/// <summary>
	/// Reused for each alignment: the particle's local offset from the anchor point, toward the
	/// side the arrow comes from.
	/// </summary>
	Vector3 _guideVec = new Vector3();
    /// <summary>
    /// 对准目标
    /// </summary>
	private void AlignViewByDirection()
	{
		GameObject targetGameObject = (GameObject)this._target;
		
		float halfWidth = 0f;
		float halfHeight = 0f;

		Vector3 scale = targetGameObject.transform.localPosition;
		Vector3[] rect = NguiUtil.GetWorldBound(targetGameObject, true);

		Vector3 point = rect[0]; 
		Vector3 size = rect[1];

		//计算目标半宽半高 , o=.=
		halfWidth = (size.x / 2f) + GAP_X;
		halfHeight = (size.y / 2f) + GAP_Y;

		_guideVec.x = _guideVec.y = _guideVec.z = 0;
		transform.position = point;

		float arrowTipBgOffset = 0.0f;//提示框x偏移位置
		float arrowTipTextOffy = -82.0f;//提示框文本y偏移
		float tipOffX = 100.0f;//提示框与y轴的偏移(箭头对y轴只偏移)
		float tipOffY = 100.0f;//提示框与x轴的偏移(箭头对x轴只偏移)
		int tipHight = 80;//提示框高度
        // An unlisted direction, such as BOTTOM_RIGHT, leaves the point unshifted and the arrow
        // rotation as it was.
        switch (this._direction)
        {
            //箭头从左往右发射
            case GuideDirectionType.RIGHT:
                point.x -= halfWidth;
                _guideVec.x += halfWidth;
                _arrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
                //计算箭头提示框偏移量
                Vector2 tipBtPosRight = this._label.localSize;//左移提示框的宽度的一半+一段预设距离
                arrowTipBgOffset = -(tipBtPosRight.x / 2f + tipOffX);
                break;
            //箭头从右往左发射
            case GuideDirectionType.LEFT:
                point.x += halfWidth;
                _guideVec.x -= halfWidth;
                _arrowTransform.localRotation = Quaternion.Euler(0, 0, 180);
                _tipBgTransform.localRotation = Quaternion.Euler(0, 180, 0);
                //计算箭头提示框偏移量
                Vector2 tipBtPosLeft = this._label.localSize;//左移提示框的宽度的一半+一段预设距离
                arrowTipBgOffset = tipBtPosLeft.x / 2f + (tipOffX);
                break;

            //箭头从上往下发射
            case GuideDirectionType.TOP:
                point.y -= halfHeight ;
                _guideVec.y += halfHeight;
                _arrowTransform.localRotation = Quaternion.Euler(0, 0, 90);
                Vector2 tipBtTopSize = this._label.localSize; //上移提示框的宽度的一半+一段预设距离,;
                arrowTipTextOffy = -(tipBtTopSize.y / 2f + tipOffY);
                break;

            //箭头从下往上发射
            case GuideDirectionType.BOTTOM:
                point.y += halfHeight;
                _guideVec.y -= halfHeight;
                _arrowTransform.localRotation = Quaternion.Euler(0, 0, -90);
                Vector2 tipBtBottomSize = this._label.localSize;//下移提示框的宽度的一半+一段预设距离;
                arrowTipTextOffy = tipBtBottomSize.y / 2f + (tipOffY);
                break;
        }

        //设置提示框方向显示（不设置时，和箭头的方向一致）
        _tipBgTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        //计算箭头提示框偏移量
        Vector2 tipbtSize = this._label.localSize;
        arrowTipBgOffset = -(tipbtSize.x / 2f + tipOffX);
        // Sets the view position again, now at the shifted point.
        transform.position = point;

        //计算左右推移幅度
        float leftFactor = 50;
        float upFactor = -100;
        switch (this._tipdirection)
        {
            //tip显示方向
            case GuideDirectionType.LEFT:
                leftFactor = -400;
                break;
            case GuideDirectionType.RIGHT:
                leftFactor = 400;
                break;
            case GuideDirectionType.TOP:
                upFactor = 150.0f;
                break;
            case GuideDirectionType.BOTTOM:
                upFactor = -400;
                break;
            case "center":
                leftFactor = 50;
                upFactor = -100;
                break;
            default:
                break;
        }
        Vector3 topParentPos = new Vector3(0, 0);
        // The tip's local position is the negated point plus Global.GUIRootOffset plus the push.
        // For example, a RIGHT tip gives delta.x = -point.x + offset.x + 400.
        Vector3 delta = topParentPos - point  + Global.GUIRootOffset;
        delta.x += leftFactor;
        delta.y += upFactor;
        _arrowTip.transform.localPosition = delta;
        // 80 padding above and below the label; a 40-high label gives a background height of 200.
        _arrowTipSp.height = (int)this._label.localSize.y + tipHight * 2;
        if (this._guideParticle != null && _guideParticle.transform != null)
        {
            _guideParticle.transform.localPosition = _guideVec;
        }

	}
    /// <summary>
    /// 关闭功能
    /// </summary>
    public void OnDestroy()
    {
        // Clears the flag that GuideUtils.UpdateGuideInfo checks before it marks clicks.
        GuideManager.Instance.isFuncGuideRuning = false;
    }
}
