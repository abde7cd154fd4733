/*
 * An empty MonoBehaviour, so GamePlay can find the object that carries it by type.
 */
using UnityEngine;

public class Pillow : MonoBehaviour {

}
