/*
 * Defines a single uint constant, SERVER_MAINTENANCE, whose value is 0.
 */
using UnityEngine;

public class TextNotifyType
{
    public const uint SERVER_MAINTENANCE = 0;
}
