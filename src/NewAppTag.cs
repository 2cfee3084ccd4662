/*
 * Attaches a particle badge to its object under a child effect holder and hides or shows it as
 * modules open and close. Awake subscribes to the module manager's show and hide events, builds
 * the holder and attaches the particle. Position and scale set before Awake are kept in pos and
 * scale and applied at that point. Update pushes renderQ into the particle once IsInActivePanel
 * has been assigned.
 */
using UnityEngine;

public class NewAppTag : MonoBehaviour
{

    private Vector3 pos;
    private Vector3 scale;

    private int renderQ = 3500;		//默认值

    private bool setPos = false;
    private bool setScale = false;
    private bool setRanderQ = false;

    private GameObject effect;
    private UISprite pointSprite;

    private bool isInActivePanel;

    private NguiParticle particle;

    private bool loadComplete = false;	//预防渲染顺序出错

    public int RanderQ
    {
        get { return renderQ; }
        set
        {
            renderQ = value;
        }
    }

    public bool IsInActivePanel
    {
        get { return isInActivePanel; }
        // Only this setter raises setRanderQ, so RanderQ must be set first for its value to reach
        // the particle.
        set { isInActivePanel = value; setRanderQ = true; }
    }

    public Vector3 LocalScale
    {
        set
        {
            scale = value;
            setScale = true;
            if (effect) { effect.transform.localScale = scale; }
        }
    }

    public Vector3 LocalPosition
    {
        // Reads effect, so this is valid only after Awake.
        get
        {
            return effect.transform.localPosition;
        }
        set
        {
            pos = value;
            setPos = true;

            if (effect) { effect.transform.localPosition = pos; }
        }
    }

    public GameObject Effect
    {
        get { return effect; }
    }

    public void Awake()
    {
        ModuleManager.AddEventListener("show", hideObject);
        ModuleManager.AddEventListener("hide", showObject);

        AppInfo appInfo = gameObject.GetComponent<AppInfo>();

        effect = new GameObject();
        effect.transform.parent = transform;
        // The default offset is (-20, 30, 0) from the owner, replaced below if a position was set
        // earlier.
        effect.transform.localPosition = Vector3.zero + new Vector3(-20, 30, 0);
        effect.transform.localScale = Vector3.one;

        if (setPos)
        {
            effect.transform.localPosition = pos;
        }

        if (setScale)
        {
            effect.transform.localScale = scale;
        }

        AddParticleEffect();
    }

    private void hideObject(BaseEvent e)
    {
        // When a module is shown the badge is hidden, unless it sits in the active panel.
        if (effect != null && !isInActivePanel)
        {
            effect.SetActive(false);
        }
    }

    private void showObject(BaseEvent e)
    {
        if (effect != null)
        {
            // After a module hides, the badge comes back only if no module remains open.
            effect.SetActive(!ModuleManager.AnyModuleOpen);
        }
    }


    public void OnDestroy()
    {
        ModuleManager.RemoveEventListener("show", hideObject);
        ModuleManager.RemoveEventListener("hide", showObject);

        if (effect != null)
        {
            Destroy(effect);
        }
    }
    

    private void AddParticleEffect()
    {
        particle = NguiParticle.GetParticle("10001249");
        loadComplete = true;
   
        particle.transform.parent = effect.transform;
        particle.transform.localPosition = Vector3.zero;
        if (setPos)
        {
            effect.transform.localPosition = pos;
        }
        if (setScale)
        {
            effect.transform.localScale = scale;
        }
        effect.SetActive(!ModuleManager.AnyModuleOpen);

    }

    private void Update()
    {
        if (setRanderQ)
        {
            setRanderQ = false;
            // loadComplete is set during Awake, so a later request is applied on the next frame.
            if (loadComplete)
            {
                setRanderQ = false;
                particle.RenderQueue = this.renderQ;
            }
        }
    }
}
