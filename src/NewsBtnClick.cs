/*
 * On click, parses this object's name as an integer into index.
 */
using UnityEngine;

public class NewsBtnClick : MonoBehaviour {

    // 消息响应序号
    int index;

    void OnClick()
    {
        index = int.Parse(this.transform.gameObject.name);

    }
}
