/*
 * An empty MonoBehaviour with no fields or messages.
 */
using UnityEngine;

public class ScreenShotCamera : MonoBehaviour {
}
