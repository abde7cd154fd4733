/*
 * A MonoBehaviour with no methods, holding one static count and one static flag.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour {

    public static int count;
    public static bool changed;
}
