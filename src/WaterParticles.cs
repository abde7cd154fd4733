/*
 * A MonoBehaviour whose only member is the static flag isOnLand.
 */
using UnityEngine;

public class WaterParticles : MonoBehaviour {

    public static bool isOnLand;
}
