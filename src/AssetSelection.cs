/*
 * Holds one shared static array of nine ints, all starting at zero.
 */
using UnityEngine;

public class AssetSelection
{
    public static int[] selection_ = new int[9];

}
