/// <summary>
/// Shows a text tooltip next to a selected object. OnShow reads an AlignData from data, puts its
/// Data string in desTxt, and places the panel 155 world units above the target. For right
/// alignment it shifts left by 30% of the bg width, for centre alignment it shifts right by 15%,
/// and for any other alignment it keeps the target's x.
/// </summary>
public class BuffTipPanel : AppModule {
    UILabel desTxt;

    protected override void OnAwake() {
        desTxt = transform.Find("desTxt").GetComponent<UILabel>();
        base.OnAwake();
    }

    protected override void OnShow() {
        AlignData alignData = data as AlignData;
        desTxt.text = (string)alignData.Data;
        float posY, posX, width;
        posY = alignData.SelectGo.transform.position.y + 155;
        posX = alignData.SelectGo.transform.position.x;
        width = transform.Find("bg").gameObject.GetComponent<UISprite>().width;
        if (alignData.AlignType == AlignTypeEnum.ALIGN_TO_RIGHT) {
            posX -= width * 0.3f;
        } else if (alignData.AlignType==AlignTypeEnum.ALIGN_TO_CENTER) {
            posX += width * 0.15f;
        }
        transform.position = new UnityEngine.Vector3(posX, posY, 0);
        base.OnShow();
    }
}
