/*
 * Clickable toggle with a text label: bg_1 is shown while unselected and bg_2 while selected, and
 * a click flips Selected. Start sizes the BoxCollider to the label width plus 60 units.
 */
using UnityEngine;

public class ChatCheckBox : MonoBehaviour
{
	GameObject bg1;
	GameObject bg2;
	UILabel _label;
	bool _Selected;
	private string _text = string.Empty;
	private GuideInfo guideInfo;

	public string Text
	{
		get {
			return _text;
		}
		set {
			_text = value;
			// Text and Selected can be set before Start has found the child objects; the values
			// are stored and Start applies them.
			if(_label) 
			{
				_label.text = value;
			}
		}
	}

	public int width
	{
		get {
			if(_label) 
			{
				return 60+_label.width;
			}
			else
			{
				return 60;
			}
		}
	}

	public bool Selected
	{
		get {
			return _Selected;
		}
		set {
			_Selected = value;
			if(bg1)
			{
				bg1.SetActive(!_Selected);
			}
			if(bg2)
			{
				bg2.SetActive(_Selected);
			}
		}
	}

    void Start()
    {
        bg1 = transform.Find("bg_1").gameObject;
        bg2 = transform.Find("bg_2").gameObject;
        _label = CommonUtil.GetComponent<UILabel>(transform,"label");
        _label.text = _text;
        BoxCollider collider = transform.GetComponent<BoxCollider>();
        collider.size = new Vector3(60+_label.width, collider.size.y,0);
        // The centre sits at half the width and minus half the height, so the box extends right
        // and down from the origin. A 100-wide label gives size 160 and centre x 80.
        collider.center = new Vector3((60+_label.width)/2,-collider.size.y/2,0);
        UIEventListener.Get(transform.gameObject).onClick = OnClickBox;
        bg1.SetActive(!_Selected);
        bg2.SetActive(_Selected);
        AddGuideInfo();
    }

    private void AddGuideInfo()
    {
        // Adds the guide marker at most once, and only for the label with this localized text
        // under a parent named VoiceGrid.
        if (Text == LanguageXml.GetLanguage("门派频道") && transform.parent.name  == "VoiceGrid"  && guideInfo == null )
        {
            guideInfo = transform.gameObject.AddComponent<GuideInfo>();
            guideInfo.id = 51102;
            guideInfo.transform = transform;
            guideInfo.isClick = _Selected;
        }
    }

	void OnClickBox(GameObject obj)
	{
		Selected = !Selected;
        if (guideInfo != null)
        {
            guideInfo.isClick = Selected;
        }
	}
}
