using UnityEngine;
using System;
/// <summary>
/// 选中头像的特效相框的控制类
/// </summary>
class HeadIcon : MonoBehaviour
{

    /// <summary>
    /// 头像选择框
    /// </summary>
    UISprite selector;
    /// <summary>
    /// 头像
    /// </summary>
    UITexture roleHead;
    /// <summary>
    /// 选中头像的回调
    /// </summary>
    Action<HeadIcon> selectorAction;
    /// <summary>
    /// 角色id
    /// </summary>
    public uint id;

    /// <summary>
    /// Holds the loading effect shown while the portrait texture loads; it is destroyed when the
    /// texture arrives or when this icon is destroyed.
    /// </summary>
    private NguiParticle connectParticle = null;

    private void Awake()
    {
        selector = transform.FindChild("Sprite").GetComponent<UISprite>();
        roleHead = transform.FindChild("Texture").GetComponent<UITexture>();
    }

    /// <summary>
    /// 显示头像
    /// </summary>
    /// <param name="id">角色id</param>
    /// <param name="selectorAction">选中回调</param>
    public void Show(uint id, Action<HeadIcon> selectorAction)
    {
        this.selectorAction = selectorAction;
        gameObject.SetActive(true);
        // Reloading happens only when the id changes, so showing the same id again keeps the
        // current texture and spawns no new effect.
        if (this.id != id)
        {
            this.id = id;
            if (connectParticle != null)
            {
                GameObject.Destroy(connectParticle.gameObject);
            }
            connectParticle = NguiParticle.GetParticle(10001220);
            connectParticle.RenderQueue = 6000;
            connectParticle.SortingOrder = 2;
            connectParticle.transform.parent = transform;
            connectParticle.transform.localPosition = Vector3.zero;
            // The effect is parented under this icon first so that BringToTop can reorder it
            // relative to the portrait.
            NguiUtil.BringToTop(gameObject, connectParticle.gameObject);

            // The callback may run after Show is called again with another id; the texture it
            // brings in is applied only if its id is still current.
            TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl((int)id), (texture) =>
            {
                if (this.id != id)
                {
                    return;
                }
                roleHead.mainTexture = texture;
                if (connectParticle != null)
                {
                    GameObject.Destroy(connectParticle.gameObject);
                }
            });
        }
        // The click handler is reattached on every Show because Hide clears it.
        UIEventListener.Get(gameObject).onClick = onSelector;
        // Every Show starts unselected; the selector frame appears only through Select or a click.
        Unselect();
    }
    /// <summary>
    /// 选中当前头像
    /// </summary>
    /// <param name="go"></param>
    void onSelector(GameObject go)
    {
        Select();
        if (selectorAction != null)
        {
            selectorAction(this);
        }

    }


    /// <summary>
    /// 选中当前头像
    /// </summary>
    public void Select()
    {
        selector.gameObject.SetActive(true);
    }

    /// <summary>
    /// 不选中当前头像
    /// </summary>
    public void Unselect()
    {
        selector.gameObject.SetActive(false);
    }


    /// <summary>
    ///  隐藏当前头像
    /// </summary>
	public void Hide()
    {
        UIEventListener.Get(gameObject).onClick = null;
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (connectParticle != null)
        {
            GameObject.Destroy(connectParticle.gameObject);
        }
    }
}
