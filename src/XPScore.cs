/*
 * Declares an empty MonoBehaviour component that holds no fields or methods.
 */
using UnityEngine;

public class XPScore : MonoBehaviour {
}
