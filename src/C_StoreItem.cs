using UnityEngine;

public class C_StoreItem : MonoBehaviour {

	public int mv_number_suit;
	public bool need;
	public bool isBusy;
	public C_Enums.typePos typePos;
	public C_Enums.typeItems body_part;

	// The hint: once the shop shows it, a needed item's shadow (child 0) lights up and plays.
	private void Update() {
		if (need && C_Scene3Controll.Instance.isPodskazka) {
			transform.GetChild(0).GetComponent<Animator>().enabled = true;
			transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.yellow;
		}
	}
}
