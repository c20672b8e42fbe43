/*
 * An empty MonoBehaviour, so attaching it adds no behaviour.
 */
using UnityEngine;

public class C_Fade : MonoBehaviour {

}
