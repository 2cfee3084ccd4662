/*
 * Places a hero model directly in the 3D scene with a shadow. The constructor resolves the
 * resource id and loads the model asynchronously. On arrival the model is positioned, given a
 * gravity-free Rigidbody and a trigger collider, driven by HeroAvatarAction and given a child
 * shadow. The flags isPlay and isDestroy record PlayAction or Dispose calls made before loading
 * finishes, and the load callback applies them.
 */
using UnityEngine;

public class AvatarActionIn3D {
	
	string heroResId;
	GameObject avatar;
    GameObject shadow;
	HeroAvatarAction haa;
	bool isDestroy=false;
    bool isPlay = false;
	
    public AvatarActionIn3D(int heroId, Vector3 positon, Quaternion rotation, bool isCanChoice = true, bool isShowPrewView = true , bool isShowAvatar = true , bool isPlayAction=false,int actionId = 101 , bool isPlayAllAction = false)
    {
	// Heroes found in heroConfMap load their actionResId. Any other id is used directly as the
	// resource name.
	if(SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(heroId))
		heroResId = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroId].actionResId.ToString();
	else
		heroResId = heroId.ToString();

        Main.Instance.StartLoad(heroResId, (go, name) =>
        {
		GeneralUtils.SetCommonShader(go);//顶点变色修改shader   
           avatar = go;
           avatar.name = heroId.ToString();
	       avatar.transform.position = positon;
           avatar.transform.rotation = rotation;
	
	       avatar.AddComponent<Rigidbody>();
	       avatar.GetComponent<Rigidbody>().useGravity = false;
           // The model must carry a CapsuleCollider, which is turned into a trigger.
           avatar.GetComponent<CapsuleCollider>().isTrigger = true;
           CommonUtil.RecursiveAndSetLayer(avatar, "Avatar");
		
		// A PlayAction call made before loading finished is honoured here by forcing isPlayAction
		// on.
		if(isPlay)
		{
			isPlayAction=true;
		}
		
	       //英雄动作表现类

		haa = avatar.AddComponent<HeroAvatarAction>();
           haa.Setup( heroId,isCanChoice , isShowPrewView , isPlayAction,actionId,isPlayAllAction);
		

		   shadow = Object.Instantiate(Resources.Load("UI/PlayerShadow", typeof(GameObject))) as GameObject;//阴影

		   shadow.transform.rotation = avatar.transform.rotation;
		
		   shadow.transform.position = avatar.transform.position;
		
		   shadow.transform.parent = avatar.transform;

           SetAvatarActive(isShowAvatar);

		   Animator animator = avatar.GetComponent<Animator>();

		   // Dispose was called during loading, so the freshly loaded model and shadow are
		   // destroyed at once.
		   if(isDestroy)
			{
				DestroyChildren();
			}
        });
    }
	public GameObject GetAvatar()
	{
		return avatar;
	}
	
	public HeroAvatarAction HeroAvatarAction
	{
		get
		{
			return haa;
		}
	}

	public void PlayAction()
	{
		// Before the model has loaded, the request is stored in isPlay for the load callback.
		if(haa == null)
		{
            isPlay = true;
			return;
		}
        isPlay = false;
		haa.PlayAction();
	}
	
	public void SetAvatarActive(bool value)
	{
		if(avatar!=null)
		{
			avatar.SetActive(value);
		}
		if(shadow != null)
		{
			shadow.SetActive(value);
		}
	}

    //释放
    public void Dispose()
    {
		isDestroy=true;
        if (haa!=null)
        {
            haa.DestroyEffect();
        }
        DestroyChildren();
        avatar = null;
        shadow = null;
    }
	private void DestroyChildren()
	{
        Object.Destroy(avatar);
        Object.Destroy(shadow);
	}
}
