/*
 * Holds static layout data for the recruit screens: a fixed table of ten item positions, a start
 * position, and shared avatar poses and transforms that other classes read and set.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecruitAsset
{
    public static List<Vector3> itemPostionList = new List<Vector3>()
    {
        new Vector3(-181f, 523f, 0f),
        new Vector3(-181f, 175f, 0f),
        new Vector3(-438f, 523f, 0f),
        new Vector3(-438f, 175f, 0f),
        new Vector3(85f, 523f, 0f),
        new Vector3(85f, 175f, 0f),
        new Vector3(-703f, 523f, 0f),
        new Vector3(-703f, 175f, 0f),
        new Vector3(354f, 523f, 0f),
        new Vector3(354f, 175f, 0f),
    };
    public static Vector3 initItemPostion = new Vector3(40f, -230f, 0f);

    /// <summary>
    /// Has no initializer, so it is null until assigned; RecruitHeroPanel indexes it by slot 0 to
    /// 3.
    /// </summary>
    public static List<Vector3> positionList;
    public static List<Quaternion> rotationList;

    public static Transform silverTf;
    public static Transform goldTf;
    public static Transform heroPreTf;
    public static Transform heroShowTf;
}
