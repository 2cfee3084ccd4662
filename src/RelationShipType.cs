/*
 * Integer codes for a role's relationship: none, friend or enemy.
 */
using UnityEngine;

public class RelationShipType
{
    public const int NONE = 0;
    public const int FRIEND = 1;
    public const int ENEMY = 2;
}
