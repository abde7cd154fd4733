// Stand-in for RCCCarControllerV2, the vehicle controller of the Realistic Car Controller package.
// It does no driving: it holds the state that the game's scripts set.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool engineRunning;
}
