using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a list of animation effects on its GameObject, one after another, each until it says it
/// is finished; the list is played loopCount times, or over and over for 0, until Stop.
/// </summary>
public class IconAnimation : MonoBehaviour
{
    private List<IAnimationEffect> effects;
    private int index;
    private int loopsLeft;
    private bool playing;

    public void PlayList(List<IAnimationEffect> list, int loopCount)
    {
        Stop();
        if (list == null || list.Count == 0)
        {
            return;
        }
        effects = list;
        index = 0;
        loopsLeft = loopCount;
        playing = true;
        StartEffect();
    }

    public void Stop()
    {
        if (playing && effects != null && index < effects.Count)
        {
            effects[index].Stop();
        }
        playing = false;
    }

    private void StartEffect()
    {
        IAnimationEffect effect = effects[index];
        effect.gameObject = gameObject;
        effect.Init();
    }

    private void Update()
    {
        if (!playing)
        {
            return;
        }
        IAnimationEffect effect = effects[index];
        effect.Update();
        if (!effect.IsFinish)
        {
            return;
        }
        index++;
        if (index >= effects.Count)
        {
            index = 0;
            if (loopsLeft > 0 && --loopsLeft == 0)
            {
                playing = false;
                return;
            }
        }
        StartEffect();
    }
}
