/*
 * Empty panel that only passes show and hide on to the base module.
 */
using UnityEngine;

public class HonorPanel : AppModule
{
    public void OnUpdate()
    {
    }

    protected override void OnAwake()
    {
       
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
}
