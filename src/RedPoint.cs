/*
 * Puts a badge on its object inside a child effect holder: a red sprite dot, a yellow sprite dot
 * or a particle effect. Awake takes the badge type from the app's config when an AppInfo is
 * present and otherwise uses RED_POINT. It then places the holder and dispatches through the
 * switch to AddPoint or AddParticleEffect. A position set before Awake is stored and applied at
 * that point.
 */
using UnityEngine;

public class RedPoint : MonoBehaviour
{
    private Vector3 pos;
    private bool setPos = false;

    private GameObject effect;
    private UISprite pointSprite;

    public Vector3 LocalScale
    {
        set
        {
            // Unlike position, scale is not stored, so setting it before Awake has no effect.
            if (effect)
            {
                effect.transform.localScale = value;
            }
        }
    }

    public Vector3 LocalPosition
    {
        get
        {
            return effect.transform.localPosition;
        }
        set
        {
            pos = value;
            setPos = true;

            if (effect)
            {
                effect.transform.localPosition = pos;
            }
        }
    }

    public GameObject Effect
    {
        get { return effect; }
    }

    public void Awake()
    {
        int pointType = PointType.RED_POINT;

        AppInfo appInfo = gameObject.GetComponent<AppInfo>();
        if (appInfo != null)
        {
            pointType = SingletonInstance<ConfigManager>.Instance.appOpenConfMap[appInfo.id].pointType;
        }
        
        effect = new GameObject();
        effect.transform.parent = transform;

        if (setPos)
        {
            effect.transform.localPosition = pos;
            effect.transform.localScale = Vector3.one;

        }
        else
        {
            if (pointType > 1)
            {
                // Types other than the red dot start at the world origin unless a position was
                // set.
                effect.transform.position = Vector3.zero;
            }
            else
            {
                Vector3 temp = Vector3.zero;
                Vector3[] bounds = NguiUtil.GetWorldBound(gameObject);

                // Division binds before addition, so only the second bound is halved: x bounds of
                // 2 and 4 put the dot at x = 4.
                temp.x = bounds[0].x + bounds[1].x / 2;
                temp.y = bounds[0].y + bounds[1].y / 2;
                effect.transform.position = temp;
            }
        }

        // Any other pointType leaves the holder empty.
        switch (pointType)
        {
            case PointType.RED_POINT:
                AddPoint(1);
                break;
            case PointType.PARTICLE_EFFECT:
                AddParticleEffect();
                break;
            case PointType.RED_POINT_NUM:
                AddPoint(3);
                break;
        }
    }

    public void OnDestroy()
    {
        if (effect != null)
        {
            Destroy(effect);
        }
    }

    private void AddPoint(uint type)
    {
        string imgName = string.Empty;
        int width = 0;
        int height = 0;

        if (type == 1)
        {
            imgName = "red_point";
            width = 40;
            height = 41;
        }
        else if (type == 3)
        {
            imgName = "yellow_point";
            width = 55;
            height = 41;
        }

        pointSprite = NGUITools.AddSprite(effect, TextureLoader.CommonAtlasCache, imgName);
        // The top-right pivot puts the sprite's top-right corner at the holder position, and the
        // sizes are 40x41 for the red dot and 55x41 for the yellow one.
        pointSprite.pivot = UIWidget.Pivot.TopRight;
        pointSprite.width = width;
        pointSprite.height = height;

        pointSprite.transform.localPosition = Vector3.zero;

        NguiUtil.BringToTop(gameObject, pointSprite.gameObject);
    }


    private void AddParticleEffect()
    {
        NguiParticle particle = NguiParticle.GetParticle("10001193");

        particle.transform.parent = effect.transform; ;
        particle.transform.localPosition = Vector3.zero;
    }

}

/// <summary>
/// Badge kinds read from config: RedPoint's switch maps 1 and 3 to AddPoint with the same number
/// and 2 to a particle.
/// </summary>
class PointType
{
    public const int RED_POINT = 1;	 //红点
    public const int PARTICLE_EFFECT = 2; //粒子
    public const int RED_POINT_NUM = 3;  //红点数字（用于标明有多少个新东西）
}
