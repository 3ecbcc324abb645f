/*
 * Static debug flags, each true by default, readable by any script without an instance or scene
 * object.
 */
using UnityEngine;

public class Switches : MonoBehaviour
{
    public static bool debugMode = true;
    public static bool debugInfiniteHP = true;
    public static bool debugTurboSpeed = true;
    public static bool debugNoHookClimb = true;
    public static bool debugSuperJump = true;
}
