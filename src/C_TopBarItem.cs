/*
 * Marks a top shelf prefab with the top list it displays.
 */
using UnityEngine;

public class C_TopBarItem : MonoBehaviour {

	public C_Enums.topItems bar;
}
