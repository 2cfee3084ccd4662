/*
 * Component that stores a hero id and an action id on its object.
 */
using UnityEngine;

public class HetiMuzzle : MonoBehaviour
{
    public int heroId;
    public int actionId;
}
