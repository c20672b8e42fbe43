/*
 * Holds a single public busy flag for this object.
 */
using UnityEngine;

public class C_Girya : MonoBehaviour {

	public bool isBusy;
	
}
