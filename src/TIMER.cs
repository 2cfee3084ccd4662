/*
 * Pads a count to two digits for display, so 7 becomes 07 and 12 stays 12.
 */
using UnityEngine;

public class TIMER : SingletonInstance<TIMER>
{
    public string CheckFormat(int count)
    {
        string ReturnStr = count.ToString();
        if (count < 10)
        {
            ReturnStr = "0" + ReturnStr;
        }
        return ReturnStr;
    }	
}
