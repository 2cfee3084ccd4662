/*
 * Turns a flag string, one digit per cell of a 16 by 16 grid, into either a texture or a set of
 * GangFlagGrid sprite cells. Through GetColorIndex, digit 0 means empty and digits 1 to 9 pick
 * colorList entries 0 to 8. Sprite cells are kept in the static gangFlagGridList, which
 * GangFlagPanel reads and paints. Only one sprite grid is tracked at a time, because each draw
 * clears the list and DestroyGangLogo empties it. Cells are built either all at once or one per
 * SetTimeout tick, with rowIndex and colIndex carrying progress between ticks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GangLogo
{
    /// <summary>
    /// 16 rows times 16 columns.
    /// </summary>
    public const int MAX_GRIDS = 256;
    const int ROW_COL = 16;
    /// <summary>
    /// Spacing in local units between neighbouring sprite cells.
    /// </summary>
    const int LOGO_WH = 32;

    /// <summary>
    /// Nine colours, addressed by digit minus one; digit 0 has no entry here.
    /// </summary>
    public static List<Color> colorList = new List<Color> {
                  new Color(255f / 255f, 253f / 255f, 77f / 255f),
                    new Color(157f / 255f, 22f / 255f, 0 /255f),
                    new Color(243f / 255f, 160f / 255f, 0 /255f),
                    new Color(248f / 255f, 197f / 255f, 131f / 255f),
                    new Color(133f/ 255f, 193f / 255f, 232f / 255f),
                    new Color(1f / 255f, 55f / 255f, 89f / 255f),
                    new Color(255f / 255f, 255f / 255f, 255f / 255f),
                    new Color(174f /255f, 236f / 255f, 46f / 255f),
                    new Color(0f / 255f, 0f / 255f, 0f / 255f)
                    };

    public static List<GangFlagGrid> gangFlagGridList;
    static Transform parentTf;
    /// <summary>
    /// Together with parentTf, these hold the delayed build's state between timer ticks.
    /// </summary>
    static char[] colorChars;
    static int rowIndex = 0;
    static int colIndex = 0;
    static public Texture2D DrawLogoWithTexture(UITexture uiTexture, string colors, float scale = 0.5f)
    {
        // A string of one character or none draws nothing and returns null.
        if (uiTexture == null || colors == null || colors.Length <= 1 || colors == string.Empty)
        {
            return null;
        }
        // Instantiate makes a copy, so pixels are written to the copy and the loaded asset is left
        // unchanged.
        Texture2D drawTexture = UnityEngine.Object.Instantiate(Resources.Load("FixedModule/Atlas/Menpai/flag")) as Texture2D;
        Color[] colorlist = new Color[MAX_GRIDS];
        char[] chars = colors.ToCharArray();
        // A string shorter than 256 leaves the remaining cells at the default Color, which is
        // transparent; a longer string is cut at 256.
        int count = Math.Min(chars.Length, MAX_GRIDS);
        for (int index = 0; index < count; index++)
        {
            int newValue = GetColorIndex(chars, index);
            if (newValue == 0)
            {
                // Digit 0 gives a transparent pixel block.
                colorlist[index] = new Color();
            }
            else
            {
                newValue = newValue - 1;
                colorlist[index] = colorList[newValue];
            }
        }

        Color[] colors4 = new Color[4];
        for (int row = 0; row < ROW_COL; row++)
        {
            for (int col = 0; col < ROW_COL; col++)
            {
                for (int i = 0; i < 4; i++)
                {
                    //logo规格为32*32 ，每颜色纹理规格为2*2，,共享256个纹理
                    colors4[i] = colorlist[row * ROW_COL + col];
                }
                // Rows are flipped because texture y grows upward. String index 17 is row 1,
                // column 1, and is painted at x 2, y (15-1)*2 = 28, covering pixels 2 to 3 by 28
                // to 29.
                drawTexture.SetPixels(col * 2, (ROW_COL - 1 - row) * 2, 2, 2, colors4);
            }
        }
        drawTexture.Apply();
        // Clamp keeps edge pixels from sampling the opposite border.
        drawTexture.wrapMode = TextureWrapMode.Clamp;
        uiTexture.mainTexture = drawTexture;
        uiTexture.transform.localScale = new Vector3(scale, scale, scale);

        return drawTexture;
    }

    static int GetColorIndex(char[] chars, int i)
    {
        // Indices past the end read as empty, so a short string pads with empty cells.
        if (chars == null || i < 0 || i >= chars.Length)
        {
            return 0;
        }
        // GetNumericValue gives -1 for a character with no numeric value; that, and any value
        // above the nine colours, becomes 0. So '7' gives 7 and 'a' gives 0.
        int value = (int)char.GetNumericValue(chars[i]);
        return (value < 0 || value > colorList.Count) ? 0 : value;
    }

    static public string GetRandLogo(string color = "")
    {
        // Picks from the logo list held by GangLogoXml; a pick equal to color is rejected, and
        // recursion draws again.
        int index = RandomUtil.Random(0, SingletonInstance<GangLogoXml>.Instance.Count);
        string retValue = SingletonInstance<GangLogoXml>.Instance.GangLogoList[index];
        if (retValue == color)
        {
            return GetRandLogo(color);
        }
        return retValue;
    }

    static public void DrawFlagWithSprite(UISprite parent, string colors, float parentScale = 1f, bool isDelay = false)
    {
        parentTf = parent.transform;
        // Stored because AddColGrid reads it later, on timer ticks.
        colorChars = colors.ToCharArray();
        if (gangFlagGridList == null)
        {
            gangFlagGridList = new List<GangFlagGrid>();
        }
        else
        {
            // Clear only drops the references; destroying earlier cells is left to
            // DestroyGangLogo.
            gangFlagGridList.Clear();
        }

        if (isDelay)
        {
            // Starts at -1 because AddRowGrid increments before testing, so the first row built is
            // 0.
            rowIndex = -1;
            AddRowGrid();
        }
        else
        {
            DrawFlagWithSprite();
        }
        parent.transform.localScale = new Vector3(parentScale, parentScale, parentScale);
    }

    static void AddRowGrid()
    {
        rowIndex++;
        if(rowIndex < ROW_COL)
        {
            // Starts at -1 for the same reason: AddColGrid increments before testing.
            colIndex = -1;
            AddColGrid();
        }
    }

    static void AddColGrid()
    {
        colIndex ++;
        if(colIndex < ROW_COL)
        {
            // If the parent has been destroyed, the chain stops instead of adding more cells.
            if(parentTf == null)
            {
                SetTimeout.Clear(AddColGrid);
                return;
            }
            GangFlagGrid sprite = GangFlagGrid.GetGangFlagGrid();
            sprite.SetColor(GetColorIndex(colorChars, rowIndex * ROW_COL + colIndex));
            sprite.transform.parent = parentTf;
            sprite.transform.localScale = Vector3.one;
            // Columns go right and rows go down, so the cell at row 2, column 5 sits at x 160, y
            // -64.
            sprite.transform.localPosition = new Vector3(colIndex * LOGO_WH, -rowIndex * LOGO_WH);
            NguiUtil.BringToTop(parentTf.gameObject, sprite.gameObject);
            gangFlagGridList.Add(sprite);
            // Builds one cell per tick. After column 15 the next call moves to the next row, and
            // after row 15 AddRowGrid stops the chain.
            SetTimeout.Start(AddColGrid, 0.00001f, true);
        }else
        {
            AddRowGrid();
        }
    }

    static void DrawFlagWithSprite()
    {
        for (int rowIndex = 0; rowIndex < ROW_COL; rowIndex++)
        {
            for (int colIndex = 0; colIndex < ROW_COL; colIndex++)
            {
                GangFlagGrid sprite = GangFlagGrid.GetGangFlagGrid();
                sprite.SetColor(GetColorIndex(colorChars, rowIndex * ROW_COL + colIndex));
                sprite.transform.parent = parentTf;
                sprite.transform.localScale = Vector3.one;
                sprite.transform.localPosition = new Vector3(colIndex * LOGO_WH, -rowIndex * LOGO_WH);
                NguiUtil.BringToTop(parentTf.gameObject, sprite.gameObject);
                gangFlagGridList.Add(sprite);
            }
        }
    }

    static public void UpdateGangLogo(string colors)
    {
        // Needs all 256 cells in the list; list position and string index match because both walk
        // rows, then columns.
        char[] chars = colors.ToCharArray();
        int index = 0;
        for (int rowIndex = 0; rowIndex < ROW_COL; rowIndex++)
        {
            for (int colIndex = 0; colIndex < ROW_COL; colIndex++)
            {
                gangFlagGridList[index].SetColor(GetColorIndex(chars, rowIndex * ROW_COL + colIndex));
                index++;
            }
        }
    }

    static public void DestroyGangLogo()
    {
        // Stops any delayed build still in progress before its cells are destroyed.
        SetTimeout.Clear(AddColGrid);
        foreach (GangFlagGrid grid in gangFlagGridList)
        {
            UnityEngine.Object.Destroy(grid.gameObject);
        }
        gangFlagGridList.Clear();
    }
}
