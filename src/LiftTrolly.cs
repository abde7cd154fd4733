/*
 * Two static flags; once grillReady is set, the silo panel opens and the flag is cleared.
 */
using UnityEngine;

public class LiftTrolly : MonoBehaviour {

    public static bool wheat_sell;
    public static bool grillReady;
}
