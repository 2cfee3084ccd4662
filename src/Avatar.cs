/*
 * Renders a 3D model into a UI texture for NGUI screens. GetAvatar builds an off-screen camera on
 * the Avatar layer that draws into a RenderTexture. It also builds a UITexture with a collider,
 * sized to the rectangle between two marker transforms. Setup then loads the model asynchronously
 * and places it in front of that camera. Dragging the UI object rotates the model, and disabling
 * it destroys the UI object, camera, texture and model when isAutoDestroy is set.
 */
using System;
using UnityEngine;


public class Avatar : MonoBehaviour
{
    private const float modelDefaultHeight = 4;
    /// <summary>
    /// Count of avatars created so far. Each new camera node is placed index*50 units along x,
    /// which keeps the camera rigs apart.
    /// </summary>
    private static int index;
    private int heroID;
    private object data;
    private int resID;
    //camera
    private GameObject cam;
    //RenderTexture
    private RenderTexture texture;
    //模型
    private GameObject model;
    private bool canDrag;

    public object Data
    {
        get
        {
            return data;
        }

        set
        {
            data = value;
        }
    }

    public Transform rotationTransform;
    public float rotationSpeed = 1;
    public bool isAutoDestroy = true;

    public static GameObject GetAvatar(int resID, Transform topLeft, Transform bottomRight, Action<Avatar> function = null, 
        Transform parent = null, float rotation = 0, bool canDrag = true, bool isShowShadow = false,float distance = 0.0f,int heroId = 0,bool isSetShader = true)
	{
        isSetShader = true;
	    // Size comes from the marker positions. For example, topLeft at (-100, 150) and
	    // bottomRight at (100, -50) give width 200 and height 200, and the quad is centred at (0,
	    // 50). Fractions are dropped by the int cast.
	    int width = (int) (bottomRight.localPosition.x - topLeft.localPosition.x);
	    int height = (int) (topLeft.localPosition.y - bottomRight.localPosition.y);

	    GameObject node = new GameObject {name = "Avatar"};
        node.layer = LayerMask.NameToLayer("Avatar");
		node.transform.localPosition = new Vector3(index * 50, 10, 0);
	
	    Camera nodeCamera = node.AddComponent<Camera>();
		nodeCamera.aspect = (float)width / height;
		nodeCamera.clearFlags = CameraClearFlags.SolidColor;
		nodeCamera.backgroundColor = new Color(0, 0, 0, 0);
		// Only the Avatar layer bit is set, so this camera draws just the models that Setup moves
		// onto that layer, over a transparent background.
		nodeCamera.cullingMask = System.Convert.ToInt32(ByteUtil.SetBit(0, LayerMask.NameToLayer("Avatar"), true));
		RenderTexture texture = new RenderTexture(width, height, 24);
		texture.antiAliasing = 2;
		nodeCamera.targetTexture = texture;

		GameObject go = new GameObject();
        go.transform.parent = parent == null ? SceneManager.Instance.Scene.UILayer.transform : parent;
		go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(topLeft.localPosition.x + width / 2f, bottomRight.localPosition.y + height / 2f, 0);
        go.layer = LayerMask.NameToLayer("NGUI");
        go.name = "Avatar";
		// The collider lets NGUI send drag events to this object, and OnDrag turns them into
		// rotation.
		BoxCollider bc = go.AddComponent<BoxCollider>();
		bc.size = new Vector3(width, height, 0);

		UITexture texutreC = go.AddComponent<UITexture>();
		texutreC.width = width;
		texutreC.height = height;
		texutreC.mainTexture = texture;		
		texutreC.shader = Shader.Find("Unlit/Premultiplied Colored");

        Avatar avatar = go.AddComponent<Avatar>();
		avatar.Setup(resID, node,  texture, canDrag,distance, isShowShadow , rotation , function,isSetShader);
		avatar.heroID = heroId;

		index++;
		// Returns the camera node, not the UI object that carries the Avatar component.
		return node;
	}

    public int Depth
    {
        get //获取方法
        {
            UITexture texutreC = gameObject.GetComponent<UITexture>();
            return texutreC.depth;
        }
        set//设置方法
        {
            UITexture texutreC = gameObject.GetComponent<UITexture>();
            texutreC.depth = value;
        }
    }

    public int ResID
    {
        get
        {
            return resID;
        }
        set
        {
            resID = value;
        }
    }

    public GameObject Model
    {
        get
        {
            return model;
        }
    }

    public int HeroID
    {
        get
        {
            return heroID;
        }
        set
        {
            heroID = value;
        }
    }

	public void OnDrag(Vector2 delta) 
    {
        if (canDrag)
        {
            // Setting the touch's click notification to None keeps the drag from also counting as
            // a click on release.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
            UpdateAvatarRotaion(delta);
        }
    }

	public void UpdateAvatarRotaion(Vector2 delta)
	{
		if (rotationTransform)
		{
			// Rotates about Y by -0.5 degrees per pixel of horizontal drag, times rotationSpeed,
			// applied before the current rotation. For example, delta.x 20 with speed 1 turns the
			// model -10 degrees.
			rotationTransform.localRotation = Quaternion.Euler(0.0f, -0.5f*delta.x*rotationSpeed, 0.0f) * rotationTransform.localRotation;
		}
	}

    public void Setup(int resID, GameObject camera, RenderTexture texture, bool canDrag, float distance,
        bool isShowShadow, float rotation, Action<Avatar> readyCallBack, bool isSetShader)
    {
        this.resID = resID;
        cam = camera;
        this.texture = texture;
        this.canDrag = canDrag;
        Main.Instance.StartLoad(resID.ToString(), (go,name) =>
        {
            // If the load fails or the camera was destroyed while loading, the loaded object is
            // discarded and readyCallBack is never called.
            if (go == null || camera == null)
            {
                                        
				Destroy(go);
				return;
            }
            model = go;
			if(isSetShader) GeneralUtils.SetCommonShader(model);
            rotationTransform = model.transform;
            model.transform.parent = camera.transform;
            model.transform.localRotation = Quaternion.Euler(new Vector3(0, rotation, 0));
            model.AddComponent<AvatarEvent>();  
  
			// Model height is the capsule collider height, but at least 4. A collider of 6 gives
			// 6, a collider of 2 gives 4, and no collider gives 4.
			float height=modelDefaultHeight;
			if(go.transform.GetComponent<CapsuleCollider>()!=null)
			{
				float n = go.transform.GetComponent<CapsuleCollider>().height;
				height=(n>=modelDefaultHeight)?n:modelDefaultHeight;
			}

            // With a positive distance the model sits at that depth, lowered by half its scaled
            // height. Otherwise it sits at a depth equal to its height; for example, height 6
            // gives (0, -3, 6) in camera space.
            if ( distance>0 )
            {
				model.transform.localPosition = new Vector3(0, -height * model.transform.localScale.y / 2, distance);
            }
            else
            {
                model.transform.localPosition = new Vector3(0, -height / 2, height);
            }
			
            if (isShowShadow)
            {
                UnityEngine.Object playerShadow = Resources.Load("UI/PlayerShadow");
                GameObject shadow = Instantiate(playerShadow) as GameObject;
                shadow.transform.parent = model.transform;
                shadow.transform.localPosition = Vector3.zero;
                shadow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }                        
            // Moving the whole hierarchy onto the Avatar layer is what brings it inside the
            // camera's culling mask.
            CommonUtil.RecursiveAndSetLayer(model, "Avatar");
            if(readyCallBack != null)
            {
                readyCallBack(this);
            }
        });
    }

    public void OnDisable()
    {
        // The camera, texture and model live outside this object's hierarchy, so each one is
        // destroyed explicitly alongside it.
        if (isAutoDestroy)
        {
            Destroy(gameObject);
            Destroy(cam);
            Destroy(texture);
            Destroy(model);
        }
    }	
}
