/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class HpFlyTarget : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
