/*
 * Declares a component with an empty body, so attaching it adds no behaviour.
 */
using UnityEngine;
public class LockRotation : MonoBehaviour {
}
