/*
 * Lays out tabs for sideways scrolling: the first tab sits at defaultPos and the rest wait at the
 * right cursor. Movement jumps the constant transform to either cursor.
 */
using UnityEngine;

public class InfiniteScroll : MonoBehaviour {

	public Transform leftCursor;
	public Transform rightCursor;
	public RectTransform[] tabs;
	public int CurretnTab;
	public Transform constant;
	public Vector3 defaultPos = new Vector3(0f,-60f,0f);
	void Start () {
		tabs [0].localPosition = defaultPos;
		for (int i = 1; i < tabs.Length; i++) {
			tabs [i].position = rightCursor.position;
		}
	}
	//	Movement
	public void Movement(bool left){
		if (left) {
			constant.position = leftCursor.position;
		} else {
			constant.position = rightCursor.position;
		}
	}
	public void cancel(){

		// Cancels every LeanTween tween in the scene, not only this object's.
		LeanTween.cancelAll ();
	}
}
