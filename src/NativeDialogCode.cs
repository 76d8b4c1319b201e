using UnityEngine;

[System.Serializable]
public class NativeDialogCode : MonoBehaviour
{
	/// <summary>
	/// Asks through the device's two-button dialog whether to review the game. The answer comes back
	/// later to onDialogResult, sent to this object by name.
	/// </summary>
	public virtual void showDialog()
	{
		NativeDialog.show("レビュー", "このゲームをレビューしますか？", "はい", "いいえ", gameObject.name, "onDialogResult");
	}

	/// <summary>
	/// Device callback: "YES" pays the review reward and opens the store page; "NO" does nothing, so
	/// the caller asks again after five more returns to the main menu.
	/// </summary>
	public virtual void onDialogResult(string answer)
	{
		if (answer == "YES") {
			MainProcessCode mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
			mainProcessCode.reviewCall();
		}
	}
}
