/*
 * Supplies per-quality colours from fixed RGB tables, both as colour-tag strings of the form
 * [rrggbb]text[-] and as UnityEngine Color values, plus tip sprite names. The tables have seven
 * rows, white through red, but the methods index them differently: the string overload of
 * GetColorText and GetSSRTip use the quality number directly as the row, while the Color overload
 * of GetColorText and GetOutlineColor subtract one first. Out-of-range input never throws; it is
 * clamped or falls back to white, black or the first tip.
 */
using UnityEngine;

public class QualityColor {

    /// <summary>
    ///     品质颜色表
    /// </summary>
    static int[,] textColorList = {     
                                      { 255, 255, 255 },//白
                                      { 80, 239, 47 },      //绿 
                                      { 29, 167, 246 },     //蓝
                                      { 219, 0, 218},       //紫
                                      { 255, 248, 70 },     //黄
                                      { 248, 111, 0 },      //橙
                                      { 255, 25, 0 }        //红
                                  };

    /// <summary>
    ///     高品质提示列表 
    /// </summary>
    static string[] ssrTipsList = { 
                                      "tips_c",             //白
                                      "tips_c",             //白
                                      "tips_b",             //绿 
                                      "tips_a",             //蓝
                                      "tips_s",             //紫
                                      "tips_ss",            //黄
                                      "tips_ss"             //橙
                                  };

    /// <summary>
    ///     品质描边颜色表 
    /// </summary>
    static int[,] textOutlineColorList =  { 
                                              { 0, 0, 0 },           //白
                                              { 0, 51, 102 },         //绿 
                                              { 51, 0, 102 },         //蓝
                                              { 102, 102, 0 },       //紫
                                              { 102, 51, 0 },         //黄
                                              { 102, 0, 0 },          //橙
                                              { 102, 0, 0 }          //红
                                           };

    /// <summary>
    ///   高亮品质字符串带颜色
    /// </summary>
    public static string GetColorText(string str, int quality)
    {
        // Row equals quality here, so 0 is white and 6 is red.
        int index = quality;
        string text_color = string.Empty;
        if (index >= 0 && index < textColorList.GetLength(0))
        {
            for (int i = 0; i < 3; i++)
            {
                // Each channel becomes lowercase hex and the padding keeps two digits, so green
                // {80, 239, 47} yields 50, ef and 2f and the tag [50ef2f].
                string data = System.Convert.ToString(textColorList[index, i], 16);
                while (data.Length < 2)
                {
                    data = "0" + data;
                }
                text_color += data;
            }
            return "[" + text_color + "]" + str + "[-]";
        }
        else if (index >= textColorList.GetLength(0) )
        {
            // Qualities past the last row are clamped to the red row.
            for (int i = 0; i < 3; i++)
            {
                string data = System.Convert.ToString(textColorList[textColorList.GetLength(0) - 1, i], 16);
                while (data.Length < 2)
                {
                    data = "0" + data;
                }
                text_color += data;
            }
            return "[" + text_color + "]" + str + "[-]";
        }
        // Negative qualities get plain white.
        return "[ffffff]" + str + "[-]";
    }

    /// <summary>
    ///     获得高品质提示
    /// </summary>
    /// <param name="quality"> 0白以下 1 </param>
    public static string GetSSRTip(int quality) 
    {
        // Indexes 0 and 1 both give tips_c; 7 or more gives the last entry, tips_ss, and negatives
        // give tips_c.
        int index = quality;
        if (index >= 0 && index < ssrTipsList.GetLength(0)) 
        {
            return ssrTipsList[index];
        } 
        else if (index >= textColorList.GetLength(0)) 
        {
            return ssrTipsList[ssrTipsList.GetLength(0) - 1];
        }
        return ssrTipsList[0];
    }	
    

    /// <summary>
    ///     获得该品质的颜色的RGB
    /// </summary>
    public static Color GetColorText(int quality) 
    {
        // Shifted by one, so quality 1 is white and 7 is red; 0, negatives and 8 or more return
        // Color.white.
        int index = quality - 1;
        if ( index >=  0 && index < textColorList.GetLength(0) ) 
        {
            // Channels are scaled from the 0-255 table range into Unity's 0-1 range.
            return new Color(textColorList[index, 0] / 255f, textColorList[index, 1] / 255f, textColorList[index, 2] / 255f);
        }
        return Color.white;
    }

    /// <summary>
    ///     获取轮廓的颜色
    /// </summary>
    public static Color GetOutlineColor(int quality) 
    {
        // Same one-based row as the Color overload of GetColorText; anything out of range gets
        // black.
        int index = quality - 1;
        if (index >= 0 && index < textOutlineColorList.GetLength(0)) 
        {
            return new Color(textOutlineColorList[index, 0] / 255f, textOutlineColorList[index, 1] / 255f, textOutlineColorList[index, 2] / 255f);
        }
        return new Color(0f, 0f, 0f);
    }
}
