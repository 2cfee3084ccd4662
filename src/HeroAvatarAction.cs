/*
 * Drives a hero avatar's Animator through the action sequence from the hero's action-effect
 * config, returning to idle state 101 after each action. Setup must be called before Start, which
 * reads its flags to play one action or to start a 0.5-second repeating playback of the whole
 * list. Clicks on the avatar's own collider, unless NGUI takes them first, advance the sequence
 * and can open the preview panel. The click path, the timer and the asynchronous effect load all
 * share actionIndex, isLoadAction and actionEffect, and these gate one another so only one action
 * runs at a time.
 */
using UnityEngine;


public class HeroAvatarAction : MonoBehaviour
{
    /// <summary>
    /// Next position in actionIdList and effectIdList. It cycles back to 0 after the last entry.
    /// </summary>
    private int actionIndex;
    private UnityEngine.Animator animator;

    private HeroActionEffectConf haec;

    private GameObject actionEffect;

    private int actionId;

    private bool isCanChoice = false;
    private bool isPlayAction = false;
    private bool isShowPrewView = false;
    private bool isPlayAllAction = false;

    /// <summary>
    /// True while an effect prefab is loading. PlayNextAction and LastActionPlayEnd wait on it.
    /// </summary>
    private bool isLoadAction = false;

    /// <summary>
    /// Becomes true when the first action starts and is not reset anywhere in this class.
    /// </summary>
    private bool isSequenceStarted = false;

    public void Setup(int heroId ,bool isCanChoice = true ,bool isShowPrewView = true ,bool isPlayAction = false ,int actionId = 101,bool isPlayAllAction = false)
    {
        this.haec = SingletonInstance<ConfigManager>.Instance.GetHeroAcitonEffectConf(heroId);
        this.isCanChoice = isCanChoice;
        this.isShowPrewView = isShowPrewView;
        this.actionId = actionId;
        this.isPlayAction = isPlayAction;
        this.isPlayAllAction = isPlayAllAction;
    }

	void Start ()
	{
        this.actionIndex = 0;
        this.animator = this.transform.gameObject.GetComponent<UnityEngine.Animator>();

        // Starts in idle state 101, the only state from which PlayAction will advance.
        this.animator.SetInteger("actionType", 101);

        this.animator.gameObject.AddComponent<HeroAvatarActionEvent>();
        
        //播放动画
        if (this.isPlayAction)
        {
            // 101 is the default and means the next configured action. Any other id is set
            // directly, without touching the index or effects.
            if (this.actionId == 101) 
            {
                this.PlayAction();
            }
            else
            {
              this.PlayAction(this.actionId);
            }
        }

        // The timer keeps ticking while the animator is busy, because PlayAction returns early
        // outside idle. It ends only through PlayNextAction or OnDestroy.
        if (this.isPlayAllAction )
        {
            //播放录的动画
            SetInterval.Start(this.PlayNextAction, 0.5f, true);
        }

	}

	void Update ()
	{

        if (Input.GetButtonDown("Fire1"))
        {
            // 防止穿透
            Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition );
            // The UI camera ray is tested first, against the NGUI layer only, so a tap on a widget
            // never reaches the avatar.
            if (Physics.Raycast(ray, Mathf.Infinity, 1 << LayerMask.NameToLayer("NGUI")))
            {
                return ;
            }

            Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit ;

            if (Physics.Raycast(ray1, out hit))
            {
                GameObject gameObject = hit.collider.gameObject;
                
                // Only a hit on this avatar's own collider counts.
                if (hit.collider == this.gameObject.collider)
                {
                    if (this.isCanChoice )
                    {
                        this.PlayAction();
                    }
                    
                    if (this.isShowPrewView && this.haec != null)
                    {
                        
                        ModuleManager.Show(ModuleEnum.UI_HERO_PREVIEW_PANEL, this.haec.heroId, true, false, true);
                    }
                }
            }
        }

        if(animator != null && animator != false )
        {
            AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);

            // A normalizedTime above 1 means a non-idle state has finished at least one pass. The
            // effect is then removed and the animator is sent back to idle.
            if( !aniStateInfo.IsName("Base Layer." + 101) && aniStateInfo.normalizedTime > 1.0f)
            {
                this.DestroyEffect();
               this.animator.SetInteger("actionType", 101);
            }
        }
    
	}
    
    void OnDestroy()
    {
        this.actionIndex = 0;
        this.animator = null;
        this.haec = null;
        // Stops the repeating timer so it no longer calls into this destroyed component.
        SetInterval.Clear(this.PlayNextAction);
        this.DestroyEffect();
    }

    private void PlayNextAction()
    {
        // Waits while an effect is loading or still alive. The effect is destroyed when its action
        // ends, so a later tick proceeds.
        if (this.isLoadAction || this.actionEffect != null) 
        {
            return ;
        }

        // An index of 0 after an action has started means the sequence has wrapped, and the
        // repeating playback ends here.
        if (this.actionIndex == 0 && this.isSequenceStarted)
        {
            SetInterval.Clear(this.PlayNextAction);
        }
        else 
        {
            this.PlayAction();
        }
    }

    public void DestroyEffect()
    {
        if (this.actionEffect)
        {
            UnityEngine.GameObject.Destroy(this.actionEffect);
            this.actionEffect = null;
        }
    }

    public void PlayAction()
    {
        // Requires Start to have cached the animator and Setup to have found a config.
        if (this.animator == null || haec == null ) 
        {
            return;
        }

        // Ignores requests until the current action has returned to idle.
        if (!this.animator.GetCurrentAnimatorStateInfo(0).IsName(
            "Base Layer." + 101))
        {
            return;
        }

        this.DestroyEffect();

        // Guards an index already at the end of the list. ResetActionIndex normally wraps it
        // earlier.
        if (this.actionIndex == this.haec.actionIdList.Count)
        {
            this.actionIndex = 0;
        }
        else 
        {
            
            this.isSequenceStarted = true;
            // actionIdList and effectIdList are read in parallel at the same index. An effect id
            // of 0 means the action has no effect prefab.
            int actionId = this.haec.actionIdList[this.actionIndex];
            int effectIdForAtion = this.haec.effectIdList[this.actionIndex];
            
            if (effectIdForAtion == 0)
            {
                this.animator.SetInteger("actionType", actionId);
                this.actionIndex++;
                this.ResetActionIndex();
            }
            else
            {
                isLoadAction = true;
                // The index advances only inside the callback, and isLoadAction blocks the timer
                // meanwhile. Example with three actions: indexes 0, 1 and 2 play in turn, then the
                // third bumps the index to 3, which ResetActionIndex turns back to 0.
                Main.Instance.StartLoad(effectIdForAtion, (GameObject go, string s) =>
                    {
                        isLoadAction = false;

                        this.actionEffect = go;
                        // OnDestroy nulls the animator, so an effect that finishes loading after
                        // destruction is discarded.
                        if (this.animator == null)
                        {
                            DestroyEffect();
                        }
                        else
                        {
                            this.animator.SetInteger("actionType", actionId);
                            // The effect is placed at the avatar's position and rotation once and
                            // is not parented, so it does not follow later movement.
                            this.actionEffect.transform.position = this.animator.transform.position;
                            this.actionEffect.transform.rotation = this.animator.transform.rotation;
                        }
                        
                        this.actionIndex++;
                        this.ResetActionIndex();
                    });
            }
        }

    }

    private void ResetActionIndex()
    {
        if (haec != null && this.actionIndex == this.haec.actionIdList.Count)
        {
            //播放到最后一个值归
            this.actionIndex = 0;
        }
     
    }

    /// <summary>
    /// Sets an arbitrary state id, bypassing the index, the idle check and effects.
    /// </summary>
    private void PlayAction(int id)
    {
        this.animator.SetInteger("actionType", id);
    }

    public bool LastActionPlayEnd
    {
        get
        {
            // Returns false while anything is pending: no animator, a load in flight or a live
            // effect.
            if (this.animator == null || isLoadAction || this.actionEffect != null)
            {
                return false;
            }

            // True once the sequence has wrapped back to 0 and the animator is idle. It is also
            // true before any action has played.
            return this.actionIndex == 0 && this.animator.GetCurrentAnimatorStateInfo(0).IsName(
            "Base Layer." + 101);
        }
    }

}
