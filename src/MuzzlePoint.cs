/*
 * Unity component that only stores two strings, actionId and index.
 */
using UnityEngine;

public class MuzzlePoint : MonoBehaviour
{
	public string actionId;
	public string index;
}
