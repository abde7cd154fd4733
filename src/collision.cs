/*
 * A single static flag; setting aho counts as a harvest and adds a point to the score.
 */
using UnityEngine;

public class collision : MonoBehaviour {

    public static bool aho;
}
