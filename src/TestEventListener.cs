/*
 * Exposes one public OnClick delegate taking a GameObject; it stays null until assigned.
 */
using System;
using UnityEngine;

public class TestEventListener : MonoBehaviour
{
    public Action<GameObject> OnClick;
}
