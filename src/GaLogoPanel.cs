/*
 * Hides the logo panel automatically 1.6 seconds after it is shown. The collider is disabled and
 * the panel centred on awake, and the Texture child's mainTexture is cleared on hide.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GaLogoPanel : AppModule {
    protected override void OnAwake() {
        gameObject.GetComponent<BoxCollider>().enabled = false;
        ResizeUtil.AlignToCenter(gameObject);
    }

    protected override void OnShow() {
        SetTimeout.Start(Hide, 1.6f, true);
        base.OnShow();
    }

    protected override void OnHide() {
        var texture = transform.Find("Texture").GetComponent<UITexture>();
        texture.mainTexture = null;
        base.OnHide();
    }
}
