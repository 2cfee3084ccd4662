/*
 * Reads one row of the attribute color table from a binary config stream. A row is an unsigned int
 * attribute id followed by nine fixed-width 16-byte UTF strings, one for each quality from 1 to 9.
 * For a non-zero id, each string is split on '|' into two integers and stored in
 * SecretBookAttriColor under its quality number. Rows with id 0 are still read, so the reader
 * moves past all their bytes, but they add nothing to the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecretBookColorConf
{

    public int attriID;
    public string quality1;
    public string quality2;
    public string quality3;
    public string quality4;
    public string quality5;
    public string quality6;
    public string quality7;
    public string quality8;
    public string quality9;

    /// <summary>
    /// The key is a quality from 1 to 9. The value holds the two integers from that quality's
    /// string, in their written order.
    /// </summary>
    public Dictionary<int, List<int>> SecretBookAttriColor = new Dictionary<int, List<int>>(); 
    /// <summary>
    /// The bytes parameter is not read; all input comes through binayUtil in field order. Read must
    /// run only once per instance, because a second call would Add key 1 again and throw.
    /// </summary>
    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out attriID);
        binayUtil.readUTFBytes(out quality1, 16);
        if (attriID != 0)
        {
            List<int> colorList = new List<int>();
            // A string such as "10|20" yields [10, 20]. Parts after the second are ignored. A
            // string without '|', or with non-numeric parts, throws.
            colorList.Add(int.Parse(quality1.Split(new char[]{'|'})[0]));
            colorList.Add(int.Parse(quality1.Split(new char[]{'|'})[1]));
            SecretBookAttriColor.Add(1, colorList);
        }
        binayUtil.readUTFBytes(out quality2, 16);
        if (attriID != 0)
        {
            List<int> colorList = new List<int>();
            colorList.Add(int.Parse(quality2.Split(new char[] { '|' })[0]));
            colorList.Add(int.Parse(quality2.Split(new char[] { '|' })[1]));
            SecretBookAttriColor.Add(2, colorList);
        }
        binayUtil.readUTFBytes(out quality3, 16);
        if (attriID != 0)
        {
            List<int> colorList = new List<int>();
            colorList.Add(int.Parse(quality3.Split(new char[] { '|' })[0]));
            colorList.Add(int.Parse(quality3.Split(new char[] { '|' })[1]));
            SecretBookAttriColor.Add(3, colorList);
        }
        binayUtil.readUTFBytes(out quality4, 16);
        if (attriID != 0)
        {
            List<int> colorList = new List<int>();
            colorList.Add(int.Parse(quality4.Split(new char[] { '|' })[0]));
            colorList.Add(int.Parse(quality4.Split(new char[] { '|' })[1]));
            SecretBookAttriColor.Add(4, colorList);
        }
        binayUtil.readUTFBytes(out quality5, 16);
        if (attriID != 0)
        {
            List<int> colorList = new List<int>();
            colorList.Add(int.Parse(quality5.Split(new char[] { '|' })[0]));
            colorList.Add(int.Parse(quality5.Split(new char[] { '|' })[1]));
            SecretBookAttriColor.Add(5, colorList);
        }
        binayUtil.readUTFBytes(out quality6, 16);
        if (attriID != 0)
        {
            List<int> colorList = new List<int>();
            colorList.Add(int.Parse(quality6.Split(new char[] { '|' })[0]));
            colorList.Add(int.Parse(quality6.Split(new char[] { '|' })[1]));
            SecretBookAttriColor.Add(6, colorList);
        }
        binayUtil.readUTFBytes(out quality7, 16);
        if (attriID != 0)
        {
            List<int> colorList = new List<int>();
            colorList.Add(int.Parse(quality7.Split(new char[] { '|' })[0]));
            colorList.Add(int.Parse(quality7.Split(new char[] { '|' })[1]));
            SecretBookAttriColor.Add(7, colorList);
        }
        binayUtil.readUTFBytes(out quality8, 16);
        if (attriID != 0)
        {
            List<int> colorList = new List<int>();
            colorList.Add(int.Parse(quality8.Split(new char[] { '|' })[0]));
            colorList.Add(int.Parse(quality8.Split(new char[] { '|' })[1]));
            SecretBookAttriColor.Add(8, colorList);
        }
        binayUtil.readUTFBytes(out quality9, 16);
        if (attriID != 0)
        {
            List<int> colorList = new List<int>();
            colorList.Add(int.Parse(quality9.Split(new char[] { '|' })[0]));
            colorList.Add(int.Parse(quality9.Split(new char[] { '|' })[1]));
            SecretBookAttriColor.Add(9, colorList);
        }
    }
}
