/*
 * Plays an NGUI sprite animation from an atlas loaded out of Resources, either once or looping.
 * GetEffect builds a new object on the NGUI layer with a paused animation starting on the atlas's
 * first sprite. Play stores an optional callback and starts the animation. Update watches for the
 * last sprite, fires the callback, and destroys the object and its atlas copy when the animation
 * does not loop.
 */
using UnityEngine;
using System;

public class UIEffect : MonoBehaviour
{
    private UIAtlas atlas;
    private UISprite sprite;
    private UISpriteAnimation animation;
    private bool loop;
    private Action finish;
    private bool hasCallback;

    public static UIEffect GetEffect(string path,bool loop = false,int frameRate = 24)
    {
        GameObject effectGO = new GameObject();
        effectGO.layer = LayerMask.NameToLayer("NGUI");
        // Each effect makes its own atlas copy, which Update destroys along with the effect.
        UIAtlas at = Instantiate(Resources.Load(path, typeof(UIAtlas))) as UIAtlas;
      
        UISprite sprite = effectGO.AddComponent<UISprite>();
        sprite.atlas = at;       
        sprite.spriteName = at.spriteList[0].name;

        UISpriteAnimation animation = effectGO.AddComponent<UISpriteAnimation>();
        animation.loop = loop;
        animation.framesPerSecond = frameRate;
        animation.Pause();


        UIEffect effect = effectGO.AddComponent<UIEffect>();
        effect.Atlas = at;
        effect.Sprite = sprite;
        effect.Animation = animation;
        return effect;
    }

    public UIAtlas Atlas
    {
        set
        {
            atlas = value;
        }
        get
        {
            return atlas;
        }
    }

    public UISprite Sprite
    {
        set
        {
            sprite = value;
        }
        get
        {
            return sprite;
        }
    }

    public UISpriteAnimation Animation
    {
        set
        {
            animation = value;
        }
        get
        {
            return animation;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if (animation.isPlaying)
        {
          // The end is detected by matching the atlas's last list entry. hasCallback stays set
          // until the sprite leaves that frame, so the callback fires once per pass, including
          // each loop.
          if(sprite.spriteName == atlas.spriteList[atlas.spriteList.Count -  1].name)
            {
                if (!hasCallback && finish != null)
                {
                    finish();
                    hasCallback = true;
                }

                if (!animation.loop)
                {
                    DestroyImmediate(this.gameObject);
                    DestroyImmediate(atlas.gameObject);
                }
               
            }
            else
            {
                hasCallback = false;
            }
        }
    }

    public void Play(Action onFinish = null)
    {
        finish = onFinish;
        animation.Play();
    }
}
