/*
 * Holds the channel id as a static string that starts at "0".
 */
using UnityEngine;

public class AndroidChannel
{
    public static string id = "0";
}
