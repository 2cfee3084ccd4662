/*
 * In each frame that A goes down, asks FCDArea to open with the RoomOnChoose command.
 */
using UnityEngine;

public class Test : MonoBehaviour
{


    void Start()
	{

	}

	void LateUpdate()
	{
        if (Input.GetKeyDown(KeyCode.A))
            SingletonInstance<FCDArea>.Instance.RequestOpen(FCDArea.CMD.RoomOnChoose);
	}
}
