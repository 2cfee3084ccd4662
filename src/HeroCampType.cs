/*
 * Holds the two camp codes: 1 for own side, 2 for enemy.
 */
using UnityEngine;

public class HeroCampType{

    public static int self = 1;

    public static int enemy = 2;
}
