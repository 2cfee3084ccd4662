/*
 * Draws a five-axis radar chart for a hero. Awake localizes the panel labels and records each axis
 * vertex's resting local position as its full-scale endpoint. Show moves each vertex along its
 * axis in proportion to a stat out of 10. It then rotates and stretches each vertex's child Line
 * sprite so it reaches the next vertex, closing the polygon from the last vertex back to the
 * first. Awake must run before Show, which reads the recorded endpoints by index 0 to 4.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroAbilityView : MonoBehaviour
{
    UILabel skillDesTxt;
    private HeroAbilityConf heroAbilityConf;

    List<Vector3> pointFlagList;
    List<GameObject> pointList;
    List<Vector3> newPointFlagList;
    void Awake()
    {
        skillDesTxt = transform.FindChild("skillDesTxt").GetComponent<UILabel>();

        //语言包
        transform.FindChild("heroAbilityTxt").GetComponent<UILabel>().text = LanguageXml.GetLanguage("英雄能力");
        transform.FindChild("rightSprite/UILabel_13").GetComponent<UILabel>().text = LanguageXml.GetLanguage("简介");
        transform.FindChild("rightSprite/5sitbg/attack").GetComponent<UILabel>().text = LanguageXml.GetLanguage("攻击");
        transform.FindChild("rightSprite/5sitbg/def").GetComponent<UILabel>().text = LanguageXml.GetLanguage("防御");
        transform.FindChild("rightSprite/5sitbg/health").GetComponent<UILabel>().text = LanguageXml.GetLanguage("生命");
        transform.FindChild("rightSprite/5sitbg/skill").GetComponent<UILabel>().text = LanguageXml.GetLanguage("技能");
        transform.FindChild("rightSprite/5sitbg/team").GetComponent<UILabel>().text = LanguageXml.GetLanguage("协作");

        newPointFlagList = new List<Vector3>();
        pointList = new List<GameObject>();
        pointFlagList = new List<Vector3>();
        // Order matters: indexes 0 to 4 are attack, defense, life, skill and team, and Show pairs
        // each index with the stat in that order and links each vertex to the next.
        pointList.Add(transform.FindChild("RadarGraphRoot/Bg/Attack").gameObject);
        pointList.Add(transform.FindChild("RadarGraphRoot/Bg/Defense").gameObject);
        pointList.Add(transform.FindChild("RadarGraphRoot/Bg/Life").gameObject);
        pointList.Add(transform.FindChild("RadarGraphRoot/Bg/Skill").gameObject);
        pointList.Add(transform.FindChild("RadarGraphRoot/Bg/Team").gameObject);


        // Rest positions are captured once, before Show moves the vertices, so every later Show
        // scales from full length rather than from the previous result.
        for (int i = 0; i < pointList.Count; i++)
        {
            pointFlagList.Add(pointList[i].transform.localPosition);
        }
    }

    public void Show(HeroAbilityConf conf)
    {
        this.heroAbilityConf = conf;
        skillDesTxt.text = conf.desc;
        newPointFlagList.Clear();

        Vector2 tempEnd = new Vector2();
        float tempLerp = 0f;
        Vector3 vectors = new Vector3();

        //attack
        tempEnd = pointFlagList[0];
        // Stat / 10 is the fraction of the way from the chart origin to the vertex, so attack 7
        // with endpoint (100, 50) gives (70, 35). Vector2.Lerp clamps t to 0..1, so stats above 10
        // stay at the endpoint and negative ones at the origin, and passing through Vector2 sets z
        // to 0.
        tempLerp = conf.attack / 10f;
        vectors = Vector2.Lerp(Vector2.zero, tempEnd, tempLerp);
        newPointFlagList.Add(vectors);
        //防御
        tempEnd = pointFlagList[1];
        tempLerp = conf.defense / 10f;
        vectors = Vector2.Lerp(Vector2.zero, tempEnd, tempLerp);
        newPointFlagList.Add(vectors);

        //生命
        tempEnd = pointFlagList[2];
        tempLerp = conf.life / 10f;
        vectors = Vector2.Lerp(Vector2.zero, tempEnd, tempLerp);
        newPointFlagList.Add(vectors);

        //技能
        tempEnd = pointFlagList[3];
        tempLerp = conf.skill / 10f;
        vectors = Vector2.Lerp(Vector2.zero, tempEnd, tempLerp);
        newPointFlagList.Add(vectors);

        //合作
        tempEnd = pointFlagList[4];
        tempLerp = conf.team / 10f;
        vectors = Vector2.Lerp(Vector2.zero, tempEnd, tempLerp);
        newPointFlagList.Add(vectors);

        for (int i = 0; i < pointList.Count; i++)
        {
            GameObject unitObj = pointList[i];
            Vector3 unitPoint = newPointFlagList[i];
            unitObj.transform.localPosition = unitPoint;
        }

        // Runs after the vertices are moved, so each line is measured between the new positions;
        // the last vertex wraps to the first.
        for (int i = 0; i < pointList.Count; i++)
        {
            GameObject startGo = pointList[i];
            GameObject endGo = (i < pointList.Count - 1) ? pointList[i + 1] : pointList[0];


            float dis = Vector3.Distance(endGo.transform.localPosition, startGo.transform.localPosition);
            GameObject lineGo = startGo.transform.Find("Line").gameObject;

            Vector3 from = endGo.transform.localPosition - startGo.transform.localPosition;

            Vector3 to = Vector3.right;
            from = from.normalized;
            // Vector3.Angle is unsigned (0 to 180), so the sign of the cross product's z picks the
            // direction: a target straight below gives 90 with z = -1, hence -90 degrees.
            // Mathf.Sign returns 1 for 0, so a target straight left gives 180.
            float angle = Vector3.Angle(to, from);
            Vector3 normal = Vector3.forward;
            float sign = Mathf.Sign(Vector3.Dot(normal, Vector3.Cross(to, from.normalized)));

            lineGo.transform.localRotation = Quaternion.Euler(0, 0, angle * sign);


            UISprite sprite = lineGo.GetComponent<UISprite>();
            // Width is the distance truncated to whole units, set after the rotation has turned
            // the sprite's local x axis toward the next vertex.
            sprite.width = (int)dis;

        }
    }
}
