/*
 * Shows a guide arrow with an optional tip label, placed from the GUI root offset.
 * GetGuideArrowView loads the prefab, adds this view and a UIPanel, and leaves it hidden. Awake
 * caches the child parts by path. MoveTo stores the target and direction, then calls
 * AlignViewByDirection to place the view and tip, and ShowTipLabel to show or hide the tip.
 */
using UnityEngine;

public class PaopaoArrowView : MonoBehaviour
{
    private GameObject _target;
    private UISprite _arrow;
    private string _direction;
    private Transform _arrowTransform;
    private UILabel _label;
    private GameObject _arrowTip;
    private UISprite _arrowTipSp;
    private Transform _tipBgTransform;
    
    public static PaopaoArrowView GetGuideArrowView()
    {
        GameObject gameObject = Main.Instance.StartLoadGrid("UI_GUIDE_NEW_ARROW");
        // The view is added before the object is deactivated, so its Awake can cache child
        // references if the loaded object is active.
        gameObject.AddComponent<PaopaoArrowView>();
        gameObject.gameObject.SetActive(false);
        gameObject.AddComponent<UIPanel>();

        return gameObject.GetComponent<PaopaoArrowView>();
    }
    
    public void Awake()
    {
        _arrow = CommonUtil.GetComponent<UISprite>(transform, "arrow");
        _arrowTransform = transform.Find("arrowCont");
        _label = CommonUtil.GetComponent<UILabel>(transform, "arrowTip/tipLabel");
        _arrowTipSp = CommonUtil.GetComponent<UISprite>(transform, "arrowTip/tipBg/arrowTipTxtBg");
        _arrowTip = transform.Find("arrowTip").gameObject;
        _tipBgTransform = transform.Find("arrowTip/tipBg");
    }
    
    public void Hide() {
        gameObject.SetActive(false);
    }
    
    public void Show() {
        gameObject.SetActive(true);
    }
       
    public void MoveTo(object target, string dir = "right", string label = "") {
        // The target must be a GameObject, or this cast throws.
        GameObject targetObj = (GameObject)target;
        this.transform.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;   
        this._target = targetObj;
        Vector3 targetPos = targetObj.transform.localPosition;
        
        Show ();
        _direction = dir;   
        _label.text = label;      
        
        AlignViewByDirection();
        
        // An empty label hides the whole tip. Any other label shows the tip with that text.
        ShowTipLabel(label);
    }
    
    private void ShowTipLabel(string label = "") {  
        _label.text = string.Empty;
        if (label != string.Empty) {
            _arrowTip.gameObject.SetActive(true);
            _label.text = label;
        } else {
            _arrowTip.gameObject.SetActive(false);
        }
    }
    
    private void AlignViewByDirection() {       
        GameObject target = _target;
        float offsetX = 0;
        float offsetY = 0;
        Vector3 targetPos = target.transform.localPosition;
        Vector3[] wbound = NguiUtil.GetWorldBound(target, true);

        Vector3 to = Global.GUIRootOffset;
        Vector2 screenSize = new Vector2(600f, 600f);
        
        // 更改箭头位置   
        offsetX = screenSize.x / 2f + 85f + 0f;
        // With the fixed 600 size, both offsets come to 300 + 85 = 385 units from the root offset.
        offsetY = screenSize.y / 2f + 85f + 0f;
                
        to = this.transform.position = to;

        float posX = 0;
        float posY = 0;
        float arrowX = 100;
        float arrowY = 100;
        int arrowYOffset = 80;

        // arrowX becomes -300. For "right" with a 200-wide label, posX = -(100 - 300) = 200. For
        // "left" it is 100 - 300 = -200.
        arrowX -= 400;
        switch(_direction)
        {
	        // The view moves 385 units against the named direction, and the arrow turns to match.
	        // Any other direction string leaves the position at the root offset with posX at 0.
	        case "right":
	            to.x -= offsetX;
	            _arrowTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
	            posX = -(_label.localSize.x / 2 + arrowX);
	            break;
	        case "left":
	            to.x += offsetX;
	            _arrowTransform.localRotation = Quaternion.Euler(0f, 0f, 180f);
	            posX = _label.localSize.x / 2 + arrowX;
	            break;
	        case "top":
	            to.y -= offsetY;
	            _arrowTransform.localRotation = Quaternion.Euler(0f, 0f, 90f);
	            posY = -(_label.localSize.y / 2 + arrowY);
	            break;
	        case "bottom":
	            to.y += offsetY;
	            _arrowTransform.localRotation = Quaternion.Euler(0f, 0f, -90f);
	            posY = _label.localSize.y / 2 + arrowY;
	            break;
        }
        
        // The rotation is reset first so a "top" or "bottom" call after a "left" one does not keep
        // the mirrored background.
        _tipBgTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        switch(_direction)
        {
        case "right":
            _tipBgTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            posX = -(_label.localSize.x / 2 + arrowX);
            break;
        case "left":
            // "left" mirrors the tip background around Y so it faces the other side.
            _tipBgTransform.localRotation = Quaternion.Euler(0f, 180, 0f);
            posX = _label.localSize.x / 2 + arrowX;
            break;
        }
        
        float tipPosY = -502;  
                
        _arrowTip.transform.localPosition = new Vector3(posX, tipPosY, 0);        
        // The background is the label height plus 80 padding above and below.
        _arrowTipSp.height = (int)_label.localSize.y + arrowYOffset * 2;
        
        _arrowTransform.gameObject.SetActive(false);
        
        // The computed position is applied only after the tip layout is set.
        this.transform.position = to;
    }
}
