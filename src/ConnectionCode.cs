/*
 * Runs the game's HTTP calls to its server as Unity coroutines and publishes each call's outcome
 * through static fields that other scripts poll. Each connect coroutine sets connection_status to
 * CONNECTION_START and records its endpoint in connection_api. It then sends a WWW request, waits
 * through startWWWTimeout, parses the JSON reply with MiniJSON and copies the fields it needs into
 * the static data_ fields. It finishes by setting CONNECTION_SUCCESS or CONNECTION_ERROR and
 * disposing the request. The login and signup calls capture a cookie that every later call sends
 * back. retry re-issues whichever call connection_api names, rebuilding its arguments from
 * MainProcessCode state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class ConnectionCode:MonoBehaviour
{
	public GameObject prefabConnectionMarkBase;
	public GameObject prefabPopupConnectionErrorBase;
	[System.NonSerialized]
	public static GameObject objectConnectionMarkBase;
	[System.NonSerialized]
	public static GameObject objectPopupConnectionErrorBase;
	[System.NonSerialized]
	public const  bool ERROR_PASS = false;
	[System.NonSerialized]
	public static  string data_cookie = (string.Empty);
	[System.NonSerialized]
	public static  string data_result = (string.Empty);
	[System.NonSerialized]
	public static  string data_uuid = (string.Empty);
	[System.NonSerialized]
	public static  string data_gamer_number = (string.Empty);
	[System.NonSerialized]
	public static  string data_username = (string.Empty);
	[System.NonSerialized]
	public static  string data_name = (string.Empty);
	[System.NonSerialized]
	public static  string data_rank = (string.Empty);
	[System.NonSerialized]
	public static  string data_score = (string.Empty);
	[System.NonSerialized]
	public static  string data_date = (string.Empty);
	[System.NonSerialized]
	public static  string data_face = (string.Empty);
	[System.NonSerialized]
	public static  string[] data_list_name = (new string[11]);
	[System.NonSerialized]
	public static  string[] data_list_rank = (new string[11]);
	[System.NonSerialized]
	public static  string[] data_list_score = (new string[11]);
	[System.NonSerialized]
	public static  string[] data_list_date = (new string[11]);
	[System.NonSerialized]
	public static  string[] data_list_face = (new string[11]);
	[System.NonSerialized]
	public static  int data_list_next;
	[System.NonSerialized]
	public static  string data_timestamp = (string.Empty);
	[System.NonSerialized]
	public static  string data_transaction_key = (string.Empty);
	[System.NonSerialized]
	public static  string data_value = (string.Empty);
	[System.NonSerialized]
	public static  string data_add_message = (string.Empty);
	[System.NonSerialized]
	public static  string data_now_message = (string.Empty);
	[System.NonSerialized]
	public static  string cookie = (string.Empty);
	[System.NonSerialized]
	public static  int connection_status = CONNECTION_NULL;
	[System.NonSerialized]
	public static  string connection_api = (string.Empty);
	[System.NonSerialized]
	public static  string connection_api_sub = (string.Empty);
	[System.NonSerialized]
	public static  string connection_session_out_api = (string.Empty);
	[System.NonSerialized]
	public static int connection_error = 0;
	[System.NonSerialized]
	public static bool connection_out = false;
	[System.NonSerialized]
	public const string API_SIGNUP = "https://game-server.example/system/api/gamers/signup/";
	[System.NonSerialized]
	public const string API_LOGIN = "https://game-server.example/system/api/gamers/login/";
	[System.NonSerialized]
	public const string API_RANK_PUSH = "https://game-server.example/system/api/rankings/push/";
	[System.NonSerialized]
	public const string API_RANK_SELF = "https://game-server.example/system/api/rankings/selfrank/";
	[System.NonSerialized]
	public const string API_RANK_GET = "https://game-server.example/system/api/rankings/get/";
	[System.NonSerialized]
	public const string API_NOW_TIME = "https://game-server.example/system/api/utils/nowtime/";
	[System.NonSerialized]
	public const string API_PURCHASE_START = "https://game-server.example/system/api/purchases/transaction/";
	[System.NonSerialized]
	public const string API_PURCHASE_COMMIT = "https://game-server.example/system/api/purchases/commit/";
	[System.NonSerialized]
	public const string API_PURCHASE_CANCEL = "https://game-server.example/system/api/purchases/cancel/";
	[System.NonSerialized]
	public const string API_GET_ADD_MESSAGE = "https://game-server.example/system/api/gamers/getmessage/";
	[System.NonSerialized]
	public const string API_SET_ADD_MESSAGE = "https://game-server.example/system/api/gamers/setmessage/";
	[System.NonSerialized]
	public const string API_GET_NOW_MESSAGE = "https://game-server.example/system/api/gamers/getmessage/";
	[System.NonSerialized]
	public const string API_SET_NOW_MESSAGE = "https://game-server.example/system/api/gamers/setmessage/";
	[System.NonSerialized]
	public const string APP_ID = "YOUR_APP_ID";
	[System.NonSerialized]
	public const int CONNECTION_NULL = 0;
	[System.NonSerialized]
	public const int CONNECTION_START = 1000;
	[System.NonSerialized]
	public const int CONNECTION_SUCCESS = 2000;
	[System.NonSerialized]
	public const int CONNECTION_ERROR = 3000;
	[System.NonSerialized]
	public const int CONNECTION_RETRY = 4000;
	private MainProcessCode mainProcessCode;
	public virtual void  Start (){
		// Looks up the component by scene path at startup. retry needs it for checkNowFace, so
		// retry must not run before Start.
		this.mainProcessCode = (MainProcessCode)(GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode)));
		return;
	}
	/// <summary>
	/// Creates the mark from the prefab on first use, then shows it when flag is true and hides it
	/// otherwise. Because Unity treats destroyed objects as null, the mark is created again if the
	/// old instance was destroyed.
	/// </summary>
	public virtual void  setConnectionMark ( bool  flag  ){
		var  i = true;
		if (ConnectionCode.objectConnectionMarkBase == null) {
			ConnectionCode.objectConnectionMarkBase = ((GameObject)Instantiate(this.prefabConnectionMarkBase));
		}
		if (i == flag) {
			ConnectionCode.objectConnectionMarkBase.SetActive(true);
		}
		else {
			ConnectionCode.objectConnectionMarkBase.SetActive(false);
		}
		return;
	}
	/// <summary>
	/// Passing true sets the message text and opens the window. Passing false plays the close
	/// animation and leaves the text alone. type 0 shows a retry message followed by data_result as
	/// a code, type 1 shows the retry message alone, and type 2 shows a different message. Any
	/// other type sets the text to null.
	/// </summary>
	public virtual void  setPopupConnectionError ( bool  flag , int  type  ){
		var  z = true;
		string  i = null;
		if (ConnectionCode.objectPopupConnectionErrorBase == null) {
			ConnectionCode.objectPopupConnectionErrorBase = ((GameObject)Instantiate(this.prefabPopupConnectionErrorBase));
		}
		if (z == flag) {
			if (type == 0) {
				i = "通信に失敗しました。\n決定ボタンを押して\n再度通信をしてください。\n" + "コード:" + ConnectionCode.data_result;
			}
			else if (type == 1) {
				i = "通信に失敗しました。\n決定ボタンを押して\n再度通信をしてください。";
			}
			else if (type == 2) {
				i = "この名前は既に使われているか\n利用することができません。\n他の名前を入力してください。";
			}
			((TextMesh)(ConnectionCode.objectPopupConnectionErrorBase.transform.FindChild("anim/content/text").gameObject.GetComponent(typeof(TextMesh)))).text = i;
			Animation animation_x = (Animation)(ConnectionCode.objectPopupConnectionErrorBase.transform.FindChild("anim").gameObject.GetComponent(typeof(Animation)));
			// Resets the clip's speed and time to its start before playing, so a window that is
			// already open, or was stopped partway, plays the open animation again from its first
			// frame.
			animation_x["window_open0"].speed = 1;
			animation_x["window_open0"].time = 0;
			animation_x.Play("window_open0");
		}
		else {
			Animation animation_y = (Animation)(ConnectionCode.objectPopupConnectionErrorBase.transform.FindChild("anim").gameObject.GetComponent(typeof(Animation)));
			animation_y["window_close0"].speed = 1;
			animation_y["window_close0"].time = 0;
			animation_y.Play("window_close0");
		}
		return;
	}
	/// <summary>
	/// Returns a copy of basestr with every "/" replaced by "-" and every other character kept, so
	/// "ab/c+=" becomes "ab-c+=". Base64 output is placed into URL path segments and form fields,
	/// and an unreplaced "/" would split a segment in two. A null basestr throws on Length.
	/// </summary>
	public virtual string  changeBase64Str ( string  basestr  ){
		var  i = 0;
		var  result = string.Empty;
		i = 0;
		while (i < basestr.Length){
			if ((basestr.Substring(i, 1)) == "/") {
				result = result + "-";
			}
			else {
				result = result + basestr.Substring(i, 1);
			}
			i++;
		}
		Debug.Log(basestr);
		Debug.Log(result);
		return result;
	}
	/// <summary>
	/// Registers a new player. APP_ID and the name are each Base64-encoded, passed through
	/// changeBase64Str and appended to the URL as two path segments.
	/// </summary>
	public virtual IEnumerator  connectSignUp ( string  name  ){
		Debug.Log("### API_SIGNUP");
		var  i = 0;
		var  headers_tmp = string.Empty;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_SIGNUP;
		var  www = new WWW(ConnectionCode.connection_api + this.changeBase64Str(UseBase64.encode(ConnectionCode.APP_ID)) + "/" + this.changeBase64Str(UseBase64.encode(name)));
		// Yielding on the nested coroutine suspends this one until the request finishes or 30
		// seconds pass. Either way, the code below runs on whatever the request holds at that
		// point.
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		if (www.responseHeaders.Count > 0) {
			// Each header is joined as "value=name", and the join is kept whenever it contains the
			// case-sensitive text "SET-COOKIE". That whole joined string becomes the cookie sent
			// by later calls. When several headers match, the last one wins.
			foreach (var entry in www.responseHeaders) {
				headers_tmp = entry.Value + "=" + entry.Key;
				Debug.Log("&&&&&&&&&&headers is:" + entry.Key + "&&&&&&&&&&");
				i = headers_tmp.IndexOf("SET-COOKIE");
				if (i != -1) {
					ConnectionCode.cookie = headers_tmp;
				}
			}
		}
		try
		{
			Debug.Log("##########cookie set:" + (ConnectionCode.cookie != string.Empty) + "##########");
			Debug.Log("from url data:" + www.text);
			// If the reply is not a JSON object, the as cast gives null, and indexing it throws
			// into the catch below. Empty or timed-out replies end up as error code E208 through
			// this route.
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			// Result "0" stores the new player's uuid, gamer number and user name. Results "-100"
			// and "-102" set connection_error to 2, a different case from the generic error 0 set
			// for all other results.
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.data_uuid = string.Empty + dict["uuid"];
				ConnectionCode.data_gamer_number = string.Empty + dict["gamer_number"];
				ConnectionCode.data_username = string.Empty + dict["username"];
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-100" || ConnectionCode.data_result == "-102") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 2;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		// Every connect coroutine ends with this step. It disposes the request and forces a
		// garbage collection once the response has been copied into the static fields.
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Logs in an existing player by uuid, built into the URL the same way as signup. It captures
	/// the cookie the same way too, so a login replaces any cookie from an earlier call.
	/// </summary>
	public virtual IEnumerator  connectLogin ( string  uuid  ){
		Debug.Log("### API_LOGIN");
		var  i = 0;
		var  headers_tmp = string.Empty;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_LOGIN;
		var  www = new WWW(ConnectionCode.connection_api + this.changeBase64Str(UseBase64.encode(ConnectionCode.APP_ID)) + "/" + this.changeBase64Str(UseBase64.encode(uuid)));
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		if (www.responseHeaders.Count > 0) {
			foreach (var entry in www.responseHeaders) {
				headers_tmp = entry.Value + "=" + entry.Key;
				Debug.Log("&&&&&&&&&&headers is:" + entry.Key + "&&&&&&&&&&");
				i = headers_tmp.IndexOf("SET-COOKIE");
				if (i != -1) {
					Debug.Log("##########default header:" + entry.Key + "##########");
					ConnectionCode.cookie = headers_tmp;
				}
			}
		}
		try
		{
			Debug.Log("##########cookie set:" + (ConnectionCode.cookie != string.Empty) + "##########");
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			// Unlike the session-bound calls that follow, login has no "-1" branch. Every non-zero
			// result is the generic error 0, and connection_out is left as it was.
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Sends four integer scores as URL path segments, for example 1200, 3, 0, 0 becomes
	/// ".../1200/3/0/0". retry fills score1 with checkNowFace and the last two with 0.
	/// </summary>
	public virtual IEnumerator  connectRankPush ( int  score0 , int  score1 , int  score2 , int  score3  ){
		Debug.Log("### API_RANK_PUSH");
		var  headers_tmp = string.Empty;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_RANK_PUSH;
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  www = new WWW(ConnectionCode.connection_api + (string.Empty + score0) + "/" + (string.Empty + score1) + "/" + (string.Empty + score2) + "/" + (string.Empty + score3), null, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Fetches the player's own ranking entry for rank_type. The display fields are cleared first,
	/// and data_face is set to "-1", so a success with no "ranking" object leaves that marker in
	/// place.
	/// </summary>
	public virtual IEnumerator  connectRankSelf ( int  rank_type  ){
		Debug.Log("### API_RANK_SELF");
		var  headers_tmp = string.Empty;
		ConnectionCode.data_name = string.Empty;
		ConnectionCode.data_rank = string.Empty;
		ConnectionCode.data_score = string.Empty;
		ConnectionCode.data_date = string.Empty;
		ConnectionCode.data_face = "-1";
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_RANK_SELF;
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  www = new WWW(ConnectionCode.connection_api + string.Empty + rank_type, null, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				var  dict_ranking = dict["ranking"] as Dictionary<string, object>;
				if (dict_ranking != null) {
					ConnectionCode.data_name = string.Empty + dict_ranking["name"];
					// The rank number has a fixed suffix appended for display.
					ConnectionCode.data_rank = string.Empty + dict_ranking["rank"] + "位";
					ConnectionCode.data_score = string.Empty + dict_ranking["score1"];
					// Reformats the raw score with the N0 pattern, which adds the current
					// culture's group separators and no decimals, so "1234567" becomes "1,234,567"
					// in an English culture.
					ConnectionCode.data_score = UnityScript.Lang.UnityBuiltins.parseInt(ConnectionCode.data_score).ToString("N0");
					ConnectionCode.data_date = string.Empty + dict_ranking["modified"];
					// Keeps only the first ten characters of the "modified" value. A value shorter
					// than ten characters throws, and the call ends in the catch as E208.
					ConnectionCode.data_date = ConnectionCode.data_date.Substring(0, 10);
					// The "score2" value is stored as the face value, matching the second score
					// that connectRankPush sends.
					ConnectionCode.data_face = string.Empty + dict_ranking["score2"];
				}
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Fetches one page of rankings starting at offset, with up to limit rows. Rows go into the
	/// data_list arrays in reply order.
	/// </summary>
	public virtual IEnumerator  connectRankGet ( int  rank_type , int  offset , int  limit  ){
		Debug.Log("### API_RANK_GET");
		var  i = 0;
		var  headers_tmp = string.Empty;
		i = 0;
		// Clears all 11 slots before the request is sent, so a failed or short reply never leaves
		// rows from an earlier page on screen.
		while (i < ConnectionCode.data_list_rank.Length){
			ConnectionCode.data_list_name[i] = string.Empty;
			ConnectionCode.data_list_rank[i] = string.Empty;
			ConnectionCode.data_list_score[i] = string.Empty;
			ConnectionCode.data_list_date[i] = string.Empty;
			ConnectionCode.data_list_face[i] = string.Empty;
			i++;
		}
		ConnectionCode.data_list_next = 0;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_RANK_GET;
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  www = new WWW(ConnectionCode.connection_api + string.Empty + rank_type + "/" + string.Empty + offset + "/" + string.Empty + limit, null, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				var  list_ranking = dict["ranking"] as List<object>;
				if (list_ranking != null) {
					// Each row fills slot i of the parallel arrays. A list element that is not an
					// object gives a null dict_ranking, which throws into the catch.
					for(i = 0; i < list_ranking.Count; i++) {
						var  dict_ranking = list_ranking[i] as Dictionary<string, object>;
						ConnectionCode.data_list_name[i] = string.Empty + dict_ranking["name"];
						// The rank comes from the row's position, not from the server: with offset
						// 20, row i = 0 displays as rank 21.
						ConnectionCode.data_list_rank[i] = string.Empty + (offset + i + 1) + "位";
						ConnectionCode.data_list_score[i] = string.Empty + dict_ranking["score1"];
						ConnectionCode.data_list_score[i] = UnityScript.Lang.UnityBuiltins.parseInt(ConnectionCode.data_list_score[i]).ToString("N0");
						ConnectionCode.data_list_date[i] = string.Empty + dict_ranking["modified"];
						ConnectionCode.data_list_date[i] = ConnectionCode.data_list_date[i].Substring(0, 10);
						ConnectionCode.data_list_face[i] = string.Empty + dict_ranking["score2"];
					}
					// A full page of 11 rows fills index 10. That sets data_list_next and tells
					// callers that another page may exist.
					if (ConnectionCode.data_list_name[10] != string.Empty) {
						ConnectionCode.data_list_next = 1;
					}
				}
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Asks the server for its current time and stores the raw "timestamp" value as text. The
	/// request is a GET carrying only the cookie.
	/// </summary>
	public virtual IEnumerator  connectNowTime (){
		Debug.Log("### API_NOW_TIME");
		var  headers_tmp = string.Empty;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_NOW_TIME;
		var  headers = new Dictionary<string, string>();
		Debug.Log("##########cookie set:" + (ConnectionCode.cookie != string.Empty) + "##########");
		headers.Add("Cookie", ConnectionCode.cookie);
		var  www = new WWW(ConnectionCode.connection_api, null, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.data_timestamp = string.Empty + dict["timestamp"];
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Opens a purchase transaction. type 0 to 4 picks one of five product ids. Any other type
	/// leaves str empty, so an encoded empty id is posted.
	/// </summary>
	public virtual IEnumerator  connectPurchaseStart ( int  type  ){
		Debug.Log("### API_PURCHASE_START");
		var  str = string.Empty;
		var  headers_tmp = string.Empty;
		// Cleared up front, so after a failed start data_transaction_key stays empty. retry passes
		// this same field to the commit and cancel calls.
		ConnectionCode.data_transaction_key = string.Empty;
		if (type == 0) {
			str = "consumable0";
		}
		else if (type == 1) {
			str = "consumable1";
		}
		else if (type == 2) {
			str = "consumable2";
		}
		else if (type == 3) {
			str = "consumable3";
		}
		else if (type == 4) {
			str = "consumable4";
		}
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_PURCHASE_START;
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  form = new WWWForm();
		form.AddField("param0", this.changeBase64Str(UseBase64.encode(str)));
		// Passing form data makes WWW send a POST, with the encoded product id in field param0.
		var  www = new WWW(ConnectionCode.connection_api, form.data, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.data_transaction_key = string.Empty + dict["transaction_key"];
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Commits the transaction whose key is given, posting it Base64-encoded in param0. retry
	/// passes data_transaction_key, so a commit relies on a prior successful connectPurchaseStart.
	/// </summary>
	public virtual IEnumerator  connectPurchaseCommit ( string  transaction_key  ){
		Debug.Log("### API_PURCHASE_COMMIT");
		var  headers_tmp = string.Empty;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_PURCHASE_COMMIT;
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  form = new WWWForm();
		form.AddField("param0", this.changeBase64Str(UseBase64.encode(transaction_key)));
		var  www = new WWW(ConnectionCode.connection_api, form.data, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Cancels the transaction whose key is given. It is built exactly like connectPurchaseCommit
	/// and differs only in the endpoint.
	/// </summary>
	public virtual IEnumerator  connectPurchaseCancel ( string  transaction_key  ){
		Debug.Log("### API_PURCHASE_CANCEL");
		var  headers_tmp = string.Empty;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_PURCHASE_CANCEL;
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  form = new WWWForm();
		form.AddField("param0", this.changeBase64Str(UseBase64.encode(transaction_key)));
		var  www = new WWW(ConnectionCode.connection_api, form.data, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Reads the message stored in slot "2", the slot number appended to the shared get-message
	/// URL. The connection_api_sub tag set below lets retry tell this call apart from
	/// connectGetNowMessage.
	/// </summary>
	public virtual IEnumerator  connectGetAddMessage (){
		Debug.Log("### API_GET_ADD_MESSAGE");
		var  headers_tmp = string.Empty;
		ConnectionCode.data_add_message = string.Empty;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_GET_ADD_MESSAGE;
		ConnectionCode.connection_api_sub = "GET_ADD";
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  www = new WWW(ConnectionCode.connection_api + "2", null, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				// The as cast stores null when "value" is present but not a string, and
				// data_add_message then holds null instead of the empty string set above.
				ConnectionCode.data_add_message = dict["value"] as string;
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Posts slot "2" in param0 and, in param1, the encoded form of an empty string. str is never
	/// given any other value, so every call writes an empty message.
	/// </summary>
	public virtual IEnumerator  connectSetAddMessage (){
		Debug.Log("### API_SET_ADD_MESSAGE");
		var  str = string.Empty;
		var  headers_tmp = string.Empty;
		str = string.Empty;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_SET_ADD_MESSAGE;
		ConnectionCode.connection_api_sub = "SET_ADD";
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  form = new WWWForm();
		form.AddField("param0", "2");
		form.AddField("param1", this.changeBase64Str(UseBase64.encode(str)));
		var  www = new WWW(ConnectionCode.connection_api, form.data, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Reads slot "1" through the same URL that connectGetAddMessage uses. The two calls differ
	/// only in the appended slot number and the GET_NOW tag.
	/// </summary>
	public virtual IEnumerator  connectGetNowMessage (){
		Debug.Log("### API_GET_NOW_MESSAGE");
		var  headers_tmp = string.Empty;
		ConnectionCode.data_now_message = string.Empty;
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_GET_NOW_MESSAGE;
		ConnectionCode.connection_api_sub = "GET_NOW";
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  www = new WWW(ConnectionCode.connection_api + "1", null, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.data_now_message = dict["value"] as string;
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Builds a tagged text from the two counts, for example coin 5 and gold 3 gives
	/// "&lt;coin&gt;5&lt;/coin&gt;&lt;gold&gt;3&lt;/gold&gt;". It then posts that text encoded in
	/// param1, with slot "1" in param0.
	/// </summary>
	public virtual IEnumerator  connectSetNowMessage ( int  coin , int  gold  ){
		Debug.Log("### API_SET_NOW_MESSAGE");
		var  str = string.Empty;
		var  headers_tmp = string.Empty;
		str = "<coin>" + coin + "</coin>" + "<gold>" + gold + "</gold>";
		ConnectionCode.connection_status = ConnectionCode.CONNECTION_START;
		ConnectionCode.connection_api = API_SET_NOW_MESSAGE;
		ConnectionCode.connection_api_sub = "SET_NOW";
		var  headers = new Dictionary<string, string>();
		headers.Add("Cookie", ConnectionCode.cookie);
		var  form = new WWWForm();
		form.AddField("param0", "1");
		form.AddField("param1", this.changeBase64Str(UseBase64.encode(str)));
		var  www = new WWW(ConnectionCode.connection_api, form.data, headers);
		yield return StartCoroutine(this.startWWWTimeout(www, 30f));
		try
		{
			Debug.Log("from url data:" + www.text);
			var  dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			ConnectionCode.data_result = string.Empty + dict["result"];
			if (ConnectionCode.data_result == "0") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_SUCCESS;
			}
			else if (ConnectionCode.data_result == "-1") {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 1;
				ConnectionCode.connection_out = true;
				ConnectionCode.connection_session_out_api = ConnectionCode.connection_api;
			}
			else {
				ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
				ConnectionCode.connection_error = 0;
			}
		}
		catch (System.Exception)
		{//Error
			ConnectionCode.data_result = "E208";
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_ERROR;
			ConnectionCode.connection_error = 0;
		}
		if (www != null) {
			www.Dispose();
			www = null;
			System.GC.Collect();
		}
	}
	/// <summary>
	/// Polls the request once per frame until it is done or timeout seconds of game time have
	/// passed. On timeout it only stops waiting and does not abort the request. The final yield
	/// adds one more frame before the caller resumes.
	/// </summary>
	public virtual IEnumerator  startWWWTimeout ( WWW  www , float  timeout  ){
		// Time.time is scaled game time, so a lower timeScale stretches the real wait, and a
		// timeScale of 0 stops the clock so the timeout never triggers.
		var  requestTime = Time.time;
		while (!www.isDone
		){if (www.isDone) {
				Debug.Log("www isDone");
				break;
			}
			else if (Time.time - requestTime >= timeout) {
				Debug.Log("www Timeout");
				break;
			}
			else {
				yield return null;
			}
		}
		yield return null;
	}
	/// <summary>
	/// Matches api against the endpoint constants in order and restarts the matching coroutine with
	/// the loading mark shown. An api that matches none of them does nothing. Each branch rebuilds
	/// its arguments from current MainProcessCode or ConnectionCode state, not from the values of
	/// the failed call.
	/// </summary>
	public virtual void  retry ( string  api  ){
		var  i = api;
		if (ConnectionCode.API_SIGNUP == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectSignUp(MainProcessCode.input_name));
		}
		else if (ConnectionCode.API_LOGIN == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectLogin(MainProcessCode.data_player_uuid));
		}
		else if (ConnectionCode.API_RANK_PUSH == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectRankPush(MainProcessCode.game_score, this.mainProcessCode.checkNowFace(), 0, 0));
		}
		else if (ConnectionCode.API_RANK_SELF == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectRankSelf(1));
		}
		else if (ConnectionCode.API_RANK_GET == i) {
			this.setConnectionMark(true);
			// Repeats the ranking page request with rank type 1, MainProcessCode.ranking_point as
			// the offset, and 11 rows, which fills the 11-slot arrays exactly.
			StartCoroutine(this.connectRankGet(1, MainProcessCode.ranking_point, 11));
		}
		else if (ConnectionCode.API_NOW_TIME == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectNowTime());
		}
		else if (ConnectionCode.API_PURCHASE_START == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectPurchaseStart(MainProcessCode.buy_gold_selected));
		}
		else if (ConnectionCode.API_PURCHASE_COMMIT == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectPurchaseCommit(ConnectionCode.data_transaction_key));
		}
		else if (ConnectionCode.API_PURCHASE_CANCEL == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectPurchaseCancel(ConnectionCode.data_transaction_key));
		}
		else if (ConnectionCode.API_GET_ADD_MESSAGE == i && ConnectionCode.connection_api_sub == "GET_ADD") {
			this.setConnectionMark(true);
			StartCoroutine(this.connectGetAddMessage());
		}
		else if (ConnectionCode.API_SET_ADD_MESSAGE == i && ConnectionCode.connection_api_sub == "SET_ADD") {
			this.setConnectionMark(true);
			StartCoroutine(this.connectSetAddMessage());
		}
		else if (ConnectionCode.API_GET_NOW_MESSAGE == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectGetNowMessage());
		}
		else if (ConnectionCode.API_SET_NOW_MESSAGE == i) {
			this.setConnectionMark(true);
			StartCoroutine(this.connectSetNowMessage(MainProcessCode.data_player_coin, MainProcessCode.data_player_gold));
		}
		return;
	}
	public virtual void  Main (){
		return;
	}
}
