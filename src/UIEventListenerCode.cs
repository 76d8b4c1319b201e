/*
 * Forwards UI button clicks to the scene's MainProcessCode, picking the handler from the name of
 * this object's parent window.
 */
using UnityEngine;

[System.Serializable]
public class UIEventListenerCode : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so clicks before Start runs have no target.
	/// </summary>
	private MainProcessCode mainProcessCode;

	// Use this for initialization
	public virtual void Start ()
	{
		//外部コードの紐づけ
		mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
	}

	/// <summary>
	/// UIボタンイベント
	/// </summary>
	/// <param name="code">Code.</param>
	public virtual void uiButtonListener(int code)
	{
		//現在アクティブなUIウィンドウのコードに移譲する
		if (transform.parent.gameObject.name == "windowMemberList" + "(Clone)") mainProcessCode.UIMemberList(code);
		// The "(Clone)" suffix matches windows created by instantiating a prefab.
		if (transform.parent.gameObject.name == "windowMemberSelect" + "(Clone)") mainProcessCode.UIMemberSelect(code);
		// The weapon list handler takes no code, so the button's value is dropped.
		if (transform.parent.gameObject.name == "windowWeaponList" + "(Clone)") mainProcessCode.UIWeaponList();
	}

	public virtual void Main(){}
}
