using UnityEngine;

public class  FubenPanelData {

    public FubenPanelOpenFlag flag;
    public int chapterID;
    /// <summary>
    /// Starts as FubenEnum.PU_TONG until a caller assigns another value.
    /// </summary>
    public FubenEnum type = FubenEnum.PU_TONG;
    public FubenPanelData() { }
}
