/*
 * Drives every frame of the game from Unity's LateUpdate. It forces a garbage collection every 30
 * seconds, regenerates life once per second, handles replies from server requests and store
 * purchases, and then runs a screen state machine keyed on main_state. The frame ends early while
 * updateChangeState reports a screen change in progress, while a server request is running, or
 * while a store purchase is pending, so menus and play stand still behind those. Server replies
 * arrive through static fields on ConnectionCode and are dispatched by API name; several handlers
 * start a follow-up request, so sign-up or login, the server clock fetch and the choice of start
 * screen run as one chain. Inside each screen, sub_state and WindowCode.window_state decide which
 * buttons are read, while wait_timer and checkWaitTimer pace the timed steps. Coin and gold
 * changes set data_sync to 1 and are saved, and the bare main menu later reconciles them with the
 * server.
 */
using UnityEngine;
using UnityScript.Lang;


public partial class MainProcessCode : MonoBehaviour {
	/// <summary>
	/// Unity calls this after all Update calls each frame. Each return below ends the whole frame's
	/// work, so code placed after a return point runs only when every earlier stage is idle.
	/// </summary>
	public virtual void LateUpdate() {
		
		// Scratch locals shared by all branches. y is reused as a flag or counter, item as a ball
		// index or a purchased product row, and the float buffers as positions or random rolls, so
		// each use sets them before reading them.
		int i = 0;
		
		int item = 0;
		int coin_num = 0;
		int item_num = 0;
		int x = 0;
		int y = 0;
		int z = 0;
		
		float float_buffer_0 = 0;
		
		int int_buffer_0 = 0;
		float float_buffer_1 = 0;
		float float_buffer_2 = 0;
		
		float float_buffer_3 = 0;
		float float_buffer_4 = 0;
		float float_buffer_5 = 0;
		float float_buffer_6 = 0;
		
		string string_buffer_0 = string.Empty;
		int int_buffer_1 = 0;
		int int_buffer_2 = 0;
		Animation animation_buffer_0 = null;
		SpriteRenderer spriterenderer_buffer_0 = null;
		Vector3 position_buffer_0 = Vector3.zero;
		float[] float_buffer_0_array = null;
		// Per-ball 0/1 mask used during the tutorials: an entry of 1 dims that ball to half grey
		// and an entry of 0 keeps it at full colour. It needs at least BALL_MAX entries because
		// the loops index it up to BALL_MAX - 1.
		int[] booBuffer0 = null;
		
		
		
		// update_count sums scaled frame time, so it stops growing while the time scale is 0. Once
		// it reaches 30 seconds it is reset and a full collection is forced, which allows at most
		// one forced collection per 30 seconds of game time.
		update_count += Time.deltaTime * 1f;
		if(!(update_count < 30f)) {
			update_count = 0;
			
			System.GC.Collect();
		}
		
		
		
		// Runs once per second of game time. It adds one second's worth of life, plus any gap
		// banked while suspended or offline, at 1 / REPAIR_SPEED life per second. Life is then
		// capped at 5. The local server-time count moves on by the suspended time as well, so the
		// next login does not count that time again.
		if(checkOneSec()) {
			// Marks the real time of the latest tick. suspend_time and sleep_time are banked gaps
			// in seconds; each is spent once and then zeroed so the same gap cannot be added
			// twice.
			suspend_start_time = Time.realtimeSinceStartup;
			if(suspend_time != 0) {
				// Suspended seconds count toward regeneration and also move the local server clock
				// on. The cast to int drops the fraction: 12.8 s suspended adds 12 to
				// data_player_timestamp but the full 12.8 / REPAIR_SPEED to life.
				data_player_life += suspend_time / REPAIR_SPEED;
				data_player_timestamp += (int)suspend_time;
				suspend_time = 0;
			}
			
			if(sleep_time != 0) {
				// sleep_time is set by the server time reply further down, which has already moved
				// data_player_timestamp to the server value, so only life is topped up here and
				// the timestamp is left alone.
				data_player_life += sleep_time / REPAIR_SPEED;
				sleep_time = 0;
			}
			
			data_player_timestamp++;
			data_player_life += 1f / REPAIR_SPEED;
			
			if(!(data_player_life < 5f)) {
				data_player_life = 5f;
			}
			
			// The life display is refreshed only when no game start is pending; life itself keeps
			// regenerating either way.
			if(wait_to_game != 1) {
				setLife();
			}
		}
		
		// A screen change in progress takes the rest of the frame: no server replies, purchases or
		// input are handled until updateChangeState returns false. Life regeneration above still
		// runs.
		if(updateChangeState()) {
			return;
		}
		
		
		
		// While a request is in flight the rest of the frame is skipped, so no menu, gameplay or
		// purchase step can start a second request on top of it.
		if(ConnectionCode.connection_status == ConnectionCode.CONNECTION_START) {
			return;
		}
		
		
		
		// サービス接続成功 ==============================================================================
		if(ConnectionCode.connection_status == ConnectionCode.CONNECTION_SUCCESS) {
			// The status is reset to CONNECTION_NULL before dispatch, so a handler that starts a
			// new request can move it on to CONNECTION_START without this reset overwriting it.
			connectionCode.setConnectionMark(false);
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_NULL;
			
			// connection_api names the request that just finished. Each branch below handles one
			// reply, and several of them start the next request in a chain.
			string_buffer_0 = ConnectionCode.connection_api;
			
			if(string_buffer_0 == ConnectionCode.API_SIGNUP) {
				// Sign-up returns the name and uuid the server issued. They are saved before the
				// clock request, so a later Play press can log in with data_player_uuid even if
				// the app quits now.
				data_player_name = ConnectionCode.data_username;
				data_player_uuid = ConnectionCode.data_uuid;
				saveData();
				
				connectionCode.setConnectionMark(true);
				// Sign-up and login both end with the server clock fetch, whose reply
				// (API_NOW_TIME) chooses the first screen.
				StartCoroutine(connectionCode.connectNowTime());
			}
			else if(string_buffer_0 == ConnectionCode.API_LOGIN) {
				// With connection_out set, the login is followed by a retry of
				// connection_session_out_api instead of the clock fetch. The flag is cleared
				// first, so it applies to one login only.
				if(ConnectionCode.connection_out) {
					ConnectionCode.connection_out = false;
					
					connectionCode.retry(ConnectionCode.connection_session_out_api);
				}
				else {
					connectionCode.setConnectionMark(true);
					StartCoroutine(connectionCode.connectNowTime());
				}
			}
			else if(string_buffer_0 == ConnectionCode.API_RANK_PUSH) {
				// 2 is the finished value of result_rank_push, which unlocks the result screen
				// buttons. The score joins the local list only after the server has accepted it.
				result_rank_push = 2;
				
				addLocalScore(game_score);
				saveData();
			}
			else if(string_buffer_0 == ConnectionCode.API_RANK_SELF) {
				connectionCode.setConnectionMark(true);
				// The self-rank reply is followed at once by a ranking list request from
				// ranking_point. That reply (API_RANK_GET) opens the global ranking window, so the
				// global view always takes two requests.
				StartCoroutine(connectionCode.connectRankGet(1, ranking_point, 11));
			}
			else if(string_buffer_0 == ConnectionCode.API_RANK_GET) {
				// The global ranking window is closed and reopened after every list reply, so each
				// page change shows the newly received entries.
				windowCode.closeWindow();
				windowCode.setWindow(WindowCode.WINDOW_RANK_GLOBAL, 2, false);
			}
			else if(string_buffer_0 == ConnectionCode.API_NOW_TIME) {
				// Seconds spent away are the server timestamp minus the stored one. Example:
				// server 10600 and stored 10000 give sleep_time 600, which the next one-second
				// tick turns into 600 / REPAIR_SPEED life, still capped at 5. A server time behind
				// the stored one counts as 0 rather than taking life away.
				sleep_time = UnityBuiltins.parseFloat(UnityBuiltins.parseInt(ConnectionCode.data_timestamp) - data_player_timestamp);
				
				if(!(sleep_time >= 0)) {
					sleep_time = 0;
				}
				
				// The stored clock is moved to the server value and saved, so the same gap is not
				// counted again at the next login.
				data_player_timestamp = UnityBuiltins.parseInt(ConnectionCode.data_timestamp);
				saveData();
				
				
				// data_tuto_state picks the first screen: 0 starts the game tutorial, 2 opens the
				// main menu with the preparation window already up, and every other value opens
				// the plain main menu. Any open window is closed first, and tuto_step restarts at
				// 0 for states 0 to 5.
				if(data_tuto_state == 0) {
					tuto_step = 0;
					
					if(WindowCode.window_state != WindowCode.WINDOW_NULL) {
						windowCode.closeWindow();
					}
					
					setChangeState(STATE_TUTO_START);
				}
				else if(data_tuto_state == 1) {
					tuto_step = 0;
					
					if(WindowCode.window_state != WindowCode.WINDOW_NULL) {
						windowCode.closeWindow();
					}
					
					setChangeState(STATE_MAIN);
				}
				else if(data_tuto_state == 2) {
					tuto_step = 0;
					
					if(WindowCode.window_state != WindowCode.WINDOW_NULL) {
						windowCode.closeWindow();
					}
					
					setChangeState(STATE_MAIN);
					
					// initItemUse runs before the preparation window opens, as it does at every
					// place in this method that opens that window.
					initItemUse();
					windowCode.setWindow(WindowCode.WINDOW_PREPARATION, 0, false);
				}
				else if(data_tuto_state == 3) {
					tuto_step = 0;
					
					if(WindowCode.window_state != WindowCode.WINDOW_NULL) {
						windowCode.closeWindow();
					}
					
					setChangeState(STATE_MAIN);
				}
				else if(data_tuto_state == 4) {
					tuto_step = 0;
					
					if(WindowCode.window_state != WindowCode.WINDOW_NULL) {
						windowCode.closeWindow();
					}
					
					setChangeState(STATE_MAIN);
				}
				else if(data_tuto_state == 5) {
					tuto_step = 0;
					
					if(WindowCode.window_state != WindowCode.WINDOW_NULL) {
						windowCode.closeWindow();
					}
					
					setChangeState(STATE_MAIN);
				}
				else {
					if(WindowCode.window_state != WindowCode.WINDOW_NULL) {
						windowCode.closeWindow();
					}
					
					setChangeState(STATE_MAIN);
				}
			}
			else if(string_buffer_0 == ConnectionCode.API_PURCHASE_START) {
				// The server has registered the purchase, so the store purchase for the same
				// product row (buy_gold_selected) starts now. Its outcome is read from
				// PurchaseManager further down in later frames.
				PurchaseManager.startPurchaseRequest(buy_gold_selected);
			}
			else if(string_buffer_0 == ConnectionCode.API_GET_ADD_MESSAGE) {
				// The add-message flow reconciles balances with the server. An empty message means
				// nothing is pending, so the local coin and gold are sent up (SET_NOW); otherwise
				// the message carries amounts to apply here.
				if(ConnectionCode.connection_api_sub == "GET_ADD") {
					if(ConnectionCode.data_add_message == string.Empty) {
						connectionCode.setConnectionMark(true);
						StartCoroutine(connectionCode.connectSetNowMessage(data_player_coin, data_player_gold));
					}
					else {
						int_buffer_1 = 0;
						int_buffer_2 = 0;
						int coin_value_buffer = 0;
						int gold_value_buffer = 0;
						
						// Values sit between tags. Example: "<coin>300</coin><gold>-5</gold>"
						// gives a coin start of 6 and end of 9, so Substring(6, 3) is "300", and
						// gold parses to -5. Both tag pairs must be present for the index
						// arithmetic to work.
						int_buffer_1 = ConnectionCode.data_add_message.IndexOf("<coin>") + "<coin>".Length;
						int_buffer_2 = ConnectionCode.data_add_message.IndexOf("</coin>");
						coin_value_buffer = UnityBuiltins.parseInt(ConnectionCode.data_add_message.Substring(int_buffer_1, int_buffer_2 - int_buffer_1));
						
						int_buffer_1 = ConnectionCode.data_add_message.IndexOf("<gold>") + "<gold>".Length;
						int_buffer_2 = ConnectionCode.data_add_message.IndexOf("</gold>");
						gold_value_buffer = UnityBuiltins.parseInt(ConnectionCode.data_add_message.Substring(int_buffer_1, int_buffer_2 - int_buffer_1));
						
						// Amounts may be negative, so each balance is clamped to 0..max after
						// adding, while the history totals take the raw amount.
						data_player_coin += coin_value_buffer;
						data_history_get_coin += coin_value_buffer;
					
						if(data_player_coin > PLAYER_COIN_MAX) {
							data_player_coin = PLAYER_COIN_MAX;
						}
						
						if(data_player_coin < 0) {
							data_player_coin = 0;
						}
						
						
						data_player_gold += gold_value_buffer;
						data_history_get_gold += gold_value_buffer;
						
						if(data_player_gold > PLAYER_GOLD_MAX) {
							data_player_gold = PLAYER_GOLD_MAX;
						}
						
						if(data_player_gold < 0) {
							data_player_gold = 0;
						}
						
						
						// data_sync stays 1 after a grant is applied, so the next pass of the bare
						// main menu asks for messages again; grants are drained until an empty
						// message leads to SET_NOW.
						data_sync = 1;
						
						saveData();
						
						setActiveMain(true);
						
						connectionCode.setConnectionMark(true);
						StartCoroutine(connectionCode.connectSetAddMessage());
					}
				}
			}
			else if(string_buffer_0 == ConnectionCode.API_SET_NOW_MESSAGE) {
				if(ConnectionCode.connection_api_sub == "SET_NOW") {
					// Only the SET_NOW reply clears data_sync, and only after the server has
					// received the current balances.
					data_sync = 0;
					saveData();
				}
			}
			
			// If a handler has already started a follow-up request, the frame ends here, so the
			// error and menu code below cannot act while that request runs.
			if(ConnectionCode.connection_status == ConnectionCode.CONNECTION_START) {
				return;
			}
		}
		
		
		
		
		// サービス接続エラー ==============================================================================
		if(ConnectionCode.connection_status == ConnectionCode.CONNECTION_ERROR) {
			// A failure shows a popup chosen by connection_error (0, 1 or 2) and moves to
			// CONNECTION_RETRY, where the frame waits for the retry button. Other error codes show
			// no popup but still enter the retry wait.
			connectionCode.setConnectionMark(false);
			
			if(ConnectionCode.connection_error == 0) {
				connectionCode.setPopupConnectionError(true, 0);
			}
			else if(ConnectionCode.connection_error == 1) {
				connectionCode.setPopupConnectionError(true, 1);
			}
			else if(ConnectionCode.connection_error == 2) {
				connectionCode.setPopupConnectionError(true, 2);
			}
			
			
			ConnectionCode.connection_status = ConnectionCode.CONNECTION_RETRY;
		}
		
		// While waiting to retry, only the retry button is read; purchases and every screen's
		// input sit in the else branch and are skipped.
		if(ConnectionCode.connection_status == ConnectionCode.CONNECTION_RETRY) {
			if(checkInput(InputCode.INPUT_BUTTON_RETRY)) {
				connectionCode.setPopupConnectionError(false, -1);
				
				soundCode.playSE(6, false);
				
				// Error 0 replays the request that failed, 1 logs in again with the stored uuid,
				// and 2 drops the request, sets the status to NULL and returns to name entry.
				if(ConnectionCode.connection_error == 0) {
					connectionCode.retry(ConnectionCode.connection_api);
				}
				else if(ConnectionCode.connection_error == 1) {
					connectionCode.setConnectionMark(true);
					StartCoroutine(connectionCode.connectLogin(data_player_uuid));
				}
				else if(ConnectionCode.connection_error == 2) {
					ConnectionCode.connection_status = ConnectionCode.CONNECTION_NULL;
					
					windowCode.closeWindow();
					windowCode.setWindow(WindowCode.WINDOW_INPUT_NAME, 0, false);
				}
			}
		}
		else {
			// A pending store purchase blocks the rest of the frame, so no screen input can act
			// until the store reports success or error.
			if(PurchaseManager.checkPurchaseStatus() == PurchaseManager.PURCHASE_STATUS_START) {
				return;
			}
			
			
			if(PurchaseManager.checkPurchaseStatus() == PurchaseManager.PURCHASE_STATUS_SUCCESS) {
				Debug.Log("purchase success!");
				
				// loadData runs before the credit, so the gold is added to whatever it has just
				// loaded.
				loadData();
				
				item = PurchaseManager.checkPurchaseItem();
				// TABLE_SHOP_GOLDS has four entries per product, and column 0 is the gold granted;
				// product 2, for example, reads index 8. The balance is capped at PLAYER_GOLD_MAX,
				// but the history records the full amount.
				data_player_gold += DataCode.TABLE_SHOP_GOLDS[item * 4 + 0];
				data_history_buy_gold += DataCode.TABLE_SHOP_GOLDS[item * 4 + 0];
				
				if(data_player_gold > PLAYER_GOLD_MAX) {
					data_player_gold = PLAYER_GOLD_MAX;
				}
				
				data_sync = 1;
				
				saveData();
				
				setActiveMain(true);
				setActiveMain(false);
				
				windowCode.closeWindow();
				windowCode.setWindow(WindowCode.WINDOW_SHOP_GOLDS_BUY_SUCCESS, 0, false);
				
				PurchaseManager.finishPurchase();
				
				clearInput();
				
				connectionCode.setConnectionMark(true);
				// The commit uses data_transaction_key from the purchase start reply. The gold is
				// already credited locally and data_sync is 1, so the new balance is sent up on
				// the next sync pass of the main menu.
				StartCoroutine(connectionCode.connectPurchaseCommit(ConnectionCode.data_transaction_key));
			}
			
			
			// On a failed purchase nothing is credited; the server is asked to cancel the
			// transaction under the same key.
			if(PurchaseManager.checkPurchaseStatus() == PurchaseManager.PURCHASE_STATUS_ERROR) {
				Debug.Log("purchase error!");
				
				PurchaseManager.finishPurchase();
				
				clearInput();
				
				connectionCode.setConnectionMark(true);
				StartCoroutine(connectionCode.connectPurchaseCancel(ConnectionCode.data_transaction_key));
			}
			
			
			
			// ==================================================================
			switch(main_state) { // ======================================
				// STATE_NULL does no screen work for the frame.
				case STATE_NULL :
					return;
				
				
				case STATE_INTRO : // ====================================================================
					// updateWindow runs first in each screen so that window animations advance
					// even when no button is read. While window_close is set, no window button is
					// handled.
					windowCode.updateWindow();
					
					if(!WindowCode.window_close) {
						// Intro flow for a new player: agreement, then name entry, then name
						// confirmation, then sign-up. Cancelling the confirmation returns to name
						// entry.
						if(WindowCode.window_state == WindowCode.WINDOW_AGREEMENT && checkInput(InputCode.INPUT_BUTTON_OK)) {
							soundCode.playSE(5, false);
							
							windowCode.closeWindow();
							windowCode.setWindow(WindowCode.WINDOW_INPUT_NAME, 0, false);
						}
						
						
						if(WindowCode.window_state == WindowCode.WINDOW_INPUT_NAME) {
							input_name = WindowCode.getInputName();
							
							// OK on name entry does nothing while the name field is empty.
							if(input_name != string.Empty && checkInput(InputCode.INPUT_BUTTON_OK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_CHECK_NAME, 0, false);
							}
						}
						
						
						if(WindowCode.window_state == WindowCode.WINDOW_CHECK_NAME) {
							if(checkInput(InputCode.INPUT_BUTTON_OK)) {
								soundCode.playSE(5, false);
								
								connectionCode.setConnectionMark(true);
								// The sign-up reply (API_SIGNUP) stores the new identity and
								// continues with the server clock fetch.
								StartCoroutine(connectionCode.connectSignUp(input_name));
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CANCEL)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_INPUT_NAME, 0, false);
							}
						}
					}
					
					
					// With no window open, Play either starts the new-player flow when no uuid is
					// stored or logs in with the stored uuid. The login reply then fetches the
					// clock, which picks the screen.
					if(WindowCode.window_state == WindowCode.WINDOW_NULL) {
						switch(sub_state) {
							case 0 :
								if(checkInput(InputCode.INPUT_BUTTON_PLAY)) {
									soundCode.playSE(5, false);
									
									if(data_player_uuid == string.Empty) {
										soundCode.playSE(5, false);
										
										windowCode.setWindow(WindowCode.WINDOW_AGREEMENT, 0, false);
									}
									else {
										connectionCode.setConnectionMark(true);
										StartCoroutine(connectionCode.connectLogin(data_player_uuid));
									}
								}
							break;
						}
					}
					break;
				
				
				
				
				case STATE_MAIN : // ========================================================================
					windowCode.updateWindow();
					// updateWaitToGame advances a pending game start; while wait_to_game is 1, no
					// main-menu input is handled at all.
					updateWaitToGame();
					
					if(wait_to_game == 1) {
						return;
					}
					
					if(!WindowCode.window_close) {
						// In the settings window the on buttons write 0 and the off buttons write
						// 1 into data_setting_bgm and data_setting_se. setAllVolume applies both
						// values before the window icons are updated.
						if(WindowCode.window_state == WindowCode.WINDOW_SETTING) {
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_BGM_ON)) {
								soundCode.playSE(5, false);
								
								data_setting_bgm = 0;
								setAllVolume();
								
								windowCode.setBGMInSetting(data_setting_bgm);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_BGM_OFF)) {
								soundCode.playSE(5, false);
								
								data_setting_bgm = 1;
								setAllVolume();
								
								windowCode.setBGMInSetting(data_setting_bgm);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SE_ON)) {
								soundCode.playSE(5, false);
								
								data_setting_se = 0;
								setAllVolume();
								
								windowCode.setSEInSetting(data_setting_se);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SE_OFF)) {
								soundCode.playSE(5, false);
								
								data_setting_se = 1;
								setAllVolume();
								
								windowCode.setSEInSetting(data_setting_se);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_HELP)) {
								Application.OpenURL(SITE_URL_HELP);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_POPULAR)) {
								soundCode.playSE(5, false);
								
								// The button named POPULAR shows an ad at IMOBILE_SPOT_ID_1.
								IMobileSdkAdsUnityPlugin.show(IMOBILE_SPOT_ID_1);
							}
							
							
							if(checkInput(InputCode.INPUT_BUTTON_AGREEMENT)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_AGREEMENT2, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_LAW)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_LAW, 0, false);
								
								// transaction_window_law records where the law window was opened
								// from: 0 from settings here, 1 from the gold shop.
								// useTransactionWindowLaw reads it when the window closes.
								transaction_window_law = 0;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_BUY_HISTORY)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_BUY_HISTORY, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_DEVELOPER_APP)) {
								soundCode.playSE(5, false);
								
								Application.OpenURL(SITE_URL_STRAWBERRY_ANDROID_APPS);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SHARE)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_SHARE2, 0, false);
							}
						}
						
						// Sub-windows opened from settings, the gold shop or the member list
						// return to the window they came from when closed.
						if(WindowCode.window_state == WindowCode.WINDOW_AGREEMENT2 && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							windowCode.setWindow(WindowCode.WINDOW_SETTING, 0, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_LAW && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							useTransactionWindowLaw();
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_MONEY_LAW && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							windowCode.setWindow(WindowCode.WINDOW_SHOP_GOLDS, 0, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_BUY_HISTORY && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							windowCode.setWindow(WindowCode.WINDOW_SETTING, 0, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_MEMBER_LIST) {
							// In tutorial state 4 the tutorial button closes the member list. In
							// state 100 a tap on a member (checkUIMemberList not -1) opens the
							// member window.
							if(data_tuto_state == 4 && checkInput(InputCode.INPUT_BUTTON_TUTO)) {
								soundCode.playSE(6, false);
								
								setActiveMain(true);
								windowCode.closeWindow();
							}
							
							if(data_tuto_state == 100 && -1 != checkUIMemberList()) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_MEMBER, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_GACHA)) {
								soundCode.playSE(5, false);
								windowCode.closeWindow();
								
								// In tutorial state 3 the gacha button skips the confirmation
								// window and goes straight to the gacha screen, where that draw is
								// free. Otherwise gacha_type 0 (coins) is shown for confirmation,
								// and GACHA2 below shows type 1 (gold).
								if(data_tuto_state == 3) {
									setChangeState(STATE_GACHA);
									transaction_state_main = 1;
								}
								else {
									gacha_type = 0;
									windowCode.setWindow(WindowCode.WINDOW_GACHA, 1, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_GACHA2)) {
								soundCode.playSE(5, false);
								windowCode.closeWindow();
								
								gacha_type = 1;
								windowCode.setWindow(WindowCode.WINDOW_GACHA, 1, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CHARA0)) {
								soundCode.playSE(5, false);
								
								member_slot_selected = 0;
								
								// Each leader slot button stores its slot in member_slot_selected.
								// An unlocked slot opens member selection; a locked one opens the
								// gold offer to unlock it.
								if(data_leader_unlock[0] == 1) {
									windowCode.closeWindow();
									windowCode.setWindow(WindowCode.WINDOW_MEMBER_SELECT, 0, false);
								}
								else {
									windowCode.closeWindow();
									windowCode.setWindow(WindowCode.WINDOW_SLOT_OPEN, 0, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CHARA1)) {
								soundCode.playSE(5, false);
								
								member_slot_selected = 1;
								
								if(data_leader_unlock[1] == 1) {
									windowCode.closeWindow();
									windowCode.setWindow(WindowCode.WINDOW_MEMBER_SELECT, 0, false);
								}
								else {
									windowCode.closeWindow();
									windowCode.setWindow(WindowCode.WINDOW_SLOT_OPEN, 0, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CHARA2)) {
								soundCode.playSE(5, false);
								
								member_slot_selected = 2;
								
								if(data_leader_unlock[2] == 1) {
									windowCode.closeWindow();
									windowCode.setWindow(WindowCode.WINDOW_MEMBER_SELECT, 0, false);
								}
								else {
									windowCode.closeWindow();
									windowCode.setWindow(WindowCode.WINDOW_SLOT_OPEN, 0, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								setActiveMain(true);
								
								windowCode.closeWindow();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_MEMBER && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							windowCode.closeWindow();
							windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_MEMBER_SELECT) {
							if(checkInput(InputCode.INPUT_BUTTON_OK)) {
								y = 0;
								
								for(i = 0; i < 3; i++) {
									// A member may fill only one slot: y becomes 1 if the chosen
									// member already sits in another slot. Empty slots (-1) never
									// clash, and choosing -1 empties the selected slot.
									if(member_slot_selected != i && data_leader_chara[i] != -1 && WindowCode.member_select_array[ui_member_select_input] == data_leader_chara[i]) {
										y = 1;
									}
								}
								
								
								if(y == 0) {
									soundCode.playSE(5, false);
									
									if(WindowCode.member_select_array[ui_member_select_input] != -1) {
										// Assigning a member to a slot also marks that slot
										// unlocked.
										data_leader_unlock[member_slot_selected] = 1;
										data_leader_chara[member_slot_selected] = WindowCode.member_select_array[ui_member_select_input];
									}
									else {
										data_leader_unlock[member_slot_selected] = 1;
										data_leader_chara[member_slot_selected] = -1;
									}
									
									
									saveData();
									
									setActiveMain(true);
									
									windowCode.closeWindow();
									windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
								}
								else {
									soundCode.playSE(5, false);
									
									windowCode.closeWindow();
									// A clash opens the NG window, whose close returns to member
									// selection.
									windowCode.setWindow(WindowCode.WINDOW_MEMBER_SELECT_NG, 1, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_MEMBER_SELECT_NG && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							windowCode.setWindow(WindowCode.WINDOW_MEMBER_SELECT, 0, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_PREPARATION) {
							// The header coin count moves 25 per frame from item_draw_coin toward
							// item_use_coin, animating the cost of the chosen items. Example:
							// drawn 1000 with a target of 950 takes two frames, 975 then 950.
							if(item_use_coin > item_draw_coin) {
								item_draw_coin += 25;
								
								((TextMesh)objectMainHeaderBase.transform.FindChild("anim/topHeader/coin").GetComponent(typeof(TextMesh))).text = string.Empty + item_draw_coin;
							}
							else if(item_use_coin < item_draw_coin) {
								item_draw_coin -= 25;
								
								((TextMesh)objectMainHeaderBase.transform.FindChild("anim/topHeader/coin").GetComponent(typeof(TextMesh))).text = string.Empty + item_draw_coin;
							}
							
							
							if(checkInput(InputCode.INPUT_BUTTON_PLUS_LIFE)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_SHOP_LIFES, 0, false);
								
								// The life shop records its caller in
								// transaction_window_shop_life, and its close handlers hand
								// control to useTransactionWindowShopLife. transaction_shop 2
								// marks the life flows as the source for the other shops.
								transaction_shop = 2;
								transaction_window_shop_life = 1;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_MEMBER)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_HELP)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_HELP0, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_POWER_UP)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_WEAPON_LIST, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_GAME_PLAY)) {
								// A game needs at least 1 life. Starting spends one life and
								// commits the item cost: coins drop to item_use_coin, the balance
								// left after the chosen items.
								if(!(data_player_life < 1f)) {
									soundCode.playSE(15, false);
									
									// The all-items choice turns on every single item flag for
									// this game.
									if(item_all) {
										item_score = true;
										item_exp = true;
										item_time = true;
										item_color = true;
									}
									
									data_player_life--;
									
									// Example: 1200 coins with item_use_coin 900 gives item_num
									// 300, leaving 900 coins and recording 300 through
									// historyMinusCoin.
									item_num = data_player_coin - item_use_coin;
									data_player_coin -= item_num;
									historyMinusCoin(item_num);
									data_sync = 1;
									
									saveData();
									
									setActiveMain(true);
									setActiveMain(false);
									
									// setWaitToGame starts the delayed game start that
									// updateWaitToGame advances each frame.
									setWaitToGame();
									windowCode.setLifeToOffInPreparationAndResult(data_player_life);
								}
								else {
									soundCode.playSE(5, false);
									
									windowCode.closeWindow();
									windowCode.setWindow(WindowCode.WINDOW_SHOP_LIFES, 0, false);
									
									transaction_shop = 2;
									transaction_window_shop_life = 1;
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SET_SCORE)) {
								soundCode.playSE(6, false);
								// Each item button passes one true flag to setItemUse, in the
								// order score, exp, time, color, all.
								setItemUse(true, false, false, false, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SET_EXP)) {
								soundCode.playSE(6, false);
								setItemUse(false, true, false, false, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SET_TIME)) {
								soundCode.playSE(6, false);
								setItemUse(false, false, true, false, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SET_COLOR)) {
								soundCode.playSE(6, false);
								setItemUse(false, false, false, true, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SET_ALL)) {
								soundCode.playSE(6, false);
								setItemUse(false, false, false, false, true);
							}
							
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								setActiveMain(true);
								windowCode.closeWindow();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_QUESTION && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							
							initItemUse();
							windowCode.setWindow(WindowCode.WINDOW_PREPARATION, 0, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHOP_LIFES) {
							// In the life shop the GACHA2 button is the buy button. Full life (5)
							// refuses the sale; otherwise TABLE_SHOP_LIFES[0] gold refills life to
							// 5 whatever it was, and too little gold opens the no-gold window.
							if(checkInput(InputCode.INPUT_BUTTON_GACHA2)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								
								if(!(data_player_life < 5f)) {
									windowCode.setWindow(WindowCode.WINDOW_SHOP_LIFES_LOT_OF_FULL, 0, false);
								}
								else if(data_player_gold >= DataCode.TABLE_SHOP_LIFES[0]) {
									item_num = DataCode.TABLE_SHOP_LIFES[0];
									data_player_gold -= item_num;
									historyMinusGold(item_num);
									
									data_player_life = 5f;
									data_sync = 1;
									
									saveData();
									
									setActiveMain(true);
									setActiveMain(false);
									
									
									windowCode.setWindow(WindowCode.WINDOW_SHOP_LIFES_BUY_SUCCESS, 0, false);
								}
								else {
									windowCode.setWindow(WindowCode.WINDOW_SHOP_NO_GOLDS, 0, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								
								initItemUse();
								useTransactionWindowShopLife();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHOP_LIFES_BUY_SUCCESS) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								useTransactionWindowShopLife();
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								useTransactionWindowShopLife();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHOP_LIFES_LOT_OF_FULL && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							useTransactionWindowShopLife();
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_WEAPON_LIST) {
							// checkUIWeaponList reports a tap on the weapon list, after which the
							// check window offers the next level.
							if(checkUIWeaponList()) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_WEAPON_CHECK, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								
								initItemUse();
								windowCode.setWindow(WindowCode.WINDOW_PREPARATION, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_WEAPON_CHECK) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								
								// TABLE_WEAPON_PARAMS has four entries per weapon level, and
								// column 2 is the price. The next level is data_player_weapon + 1,
								// so at level 0 the price is read from index 6. Buying needs at
								// least that many coins.
								if(DataCode.TABLE_WEAPON_PARAMS[(data_player_weapon + 1) * 4 + 2] <= data_player_coin) {
									item_num = DataCode.TABLE_WEAPON_PARAMS[(data_player_weapon + 1) * 4 + 2];
									data_player_coin -= item_num;
									historyMinusCoin(item_num);
									data_sync = 1;
									
									data_player_weapon += 1;
									
									
									// The first upgrade in tutorial state 1 moves the tutorial to
									// state 2, and the success window then opens help 0 instead of
									// preparation.
									if(data_tuto_state == 1) {
										data_tuto_state = 2;
										tuto_step = 0;
									}
									
									
									saveData();
									
									setActiveMain(true);
									setActiveMain(false);
									
									windowCode.setWindow(WindowCode.WINDOW_WEAPON_SUCCESS, 0, false);
								}
								else {
									windowCode.setWindow(WindowCode.WINDOW_WEAPON_NO_COINS, 0, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_WEAPON_LIST, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_WEAPON_SUCCESS) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								
								if(data_tuto_state == 2) {
									windowCode.setWindow(WindowCode.WINDOW_HELP0, 0, false);
								}
								else {
									initItemUse();
									windowCode.setWindow(WindowCode.WINDOW_PREPARATION, 0, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								
								if(data_tuto_state == 2) {
									windowCode.setWindow(WindowCode.WINDOW_HELP0, 0, false);
								}
								else {
									initItemUse();
									windowCode.setWindow(WindowCode.WINDOW_PREPARATION, 0, false);
								}
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_HELP0 && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							
							initItemUse();
							windowCode.setWindow(WindowCode.WINDOW_PREPARATION, 0, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_HELP3 && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							
							// Closing help 3 ends the tutorial: state 100 marks it finished and
							// 500 coins are granted, capped at PLAYER_COIN_MAX.
							data_tuto_state = 100;
							
							data_player_coin += 500;
							data_history_get_coin += 500;
							
							if(data_player_coin > PLAYER_COIN_MAX) {
								data_player_coin = PLAYER_COIN_MAX;
							}
							
							data_sync = 1;
							
							saveData();
							
							setActiveMain(true);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_WEAPON_NO_COINS) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_SHOP_COINS, 0, false);
								
								// transaction_shop records who opened a shop, for
								// useTransactionShop when it closes: 0 from the weapon no-coins
								// window, 1 from the gacha or slot no-currency windows, 2 from the
								// life flows and 3 from the header plus buttons.
								transaction_shop = 0;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_WEAPON_LIST, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_GACHA) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								
								
								// gacha_type 0 costs TABLE_TRY_GACHA_COIN coins and type 1 costs
								// TABLE_TRY_GACHA_GOLD gold. The balance is only checked here; the
								// charge is made in the gacha screen's first step.
								if(gacha_type == 0) {
									if(DataCode.TABLE_TRY_GACHA_COIN <= data_player_coin) {
										setChangeState(STATE_GACHA);
										transaction_state_main = 1;
									}
									else {
										windowCode.setWindow(WindowCode.WINDOW_GACHA_NO_COINS, 1, false);
									}
								}
								
								
								if(gacha_type == 1) {
									if(DataCode.TABLE_TRY_GACHA_GOLD <= data_player_gold) {
										setChangeState(STATE_GACHA);
										transaction_state_main = 1;
									}
									else {
										windowCode.setWindow(WindowCode.WINDOW_GACHA_NO_GOLDS, 1, false);
									}
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SPECIAL_INFO)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_GACHA_SPECIAL_INFO, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_MEMBER_IN_SPECIAL)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_GACHA_MEMBER_IN_SPECIAL, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_GACHA_SPECIAL_INFO && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							windowCode.setWindow(WindowCode.WINDOW_GACHA, 1, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_GACHA_MEMBER_IN_SPECIAL && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							windowCode.setWindow(WindowCode.WINDOW_GACHA, 1, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_GACHA_NO_COINS) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_SHOP_COINS, 0, false);
								
								// A short balance opens the matching shop, with transaction_shop 1
								// marking the gacha as its caller.
								transaction_shop = 1;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_GACHA_NO_GOLDS) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_SHOP_GOLDS, 0, false);
								
								transaction_shop = 1;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_RANK_SELF) {
							if(checkInput(InputCode.INPUT_BUTTON_RANK_GLOBAL)) {
								soundCode.playSE(5, false);
								
								windowCode.setType(2);
								
								connectionCode.setConnectionMark(true);
								// The global ranking needs the self rank first; that reply chains
								// into the list request, and the list reply opens the global
								// window.
								StartCoroutine(connectionCode.connectRankSelf(1));
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								setActiveMain(true);
								windowCode.setType(0);
								
								windowCode.closeWindow();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_RANK_GLOBAL) {
							if(checkInput(InputCode.INPUT_BUTTON_RANK_SELF)) {
								soundCode.playSE(5, false);
								
								windowCode.setType(2);
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_RANK_SELF, 2, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SHARE)) {
								soundCode.playSE(5, false);
								
								windowCode.setType(0);
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_SHARE, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_PAGE_FORWARD)) {
								// Paging moves ranking_point by 10. Forward moves only when
								// data_list_next is 1 and stops at 90; back stops at 0. The list
								// is requested again even when the point did not move.
								if(ConnectionCode.data_list_next == 1) {
									ranking_point += 10;
									
									if(ranking_point >= 90) {
										ranking_point = 90;
									}
								}
								
								connectionCode.setConnectionMark(true);
								StartCoroutine(connectionCode.connectRankGet(1, ranking_point, 11));
								
								// Every fifth page change, counted across both directions, shows
								// an ad and restarts the count.
								ad_push_rank_page_change_count++;
								if(ad_push_rank_page_change_count >= 5) {
									ad_push_rank_page_change_count = 0;
									IMobileSdkAdsUnityPlugin.show(IMOBILE_SPOT_ID_2);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_PAGE_BACK)) {
								ranking_point -= 10;
								
								if(ranking_point < 0) {
									ranking_point = 0;
								}
								
								connectionCode.setConnectionMark(true);
								StartCoroutine(connectionCode.connectRankGet(1, ranking_point, 11));
								
								ad_push_rank_page_change_count++;
								if(ad_push_rank_page_change_count >= 5) {
									ad_push_rank_page_change_count = 0;
									IMobileSdkAdsUnityPlugin.show(IMOBILE_SPOT_ID_2);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								setActiveMain(true);
								windowCode.setType(0);
								
								windowCode.closeWindow();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHARE) {
							// twitter_count is held at 0 while the share windows are open, so
							// sharing from them never triggers the coin reward used by the best
							// score and new kill windows.
							twitter_count = 0;
							
							if(checkInput(InputCode.INPUT_BUTTON_TWITTER)) {
								soundCode.playSE(5, false);
								
								snsLinkTwitter(0, ConnectionCode.data_rank);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_FACEBOOK)) {
								soundCode.playSE(5, false);
								
								snsLinkFacebook(0, ConnectionCode.data_rank);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_RANK_GLOBAL, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHARE2) {
							twitter_count = 0;
							
							if(checkInput(InputCode.INPUT_BUTTON_TWITTER)) {
								soundCode.playSE(5, false);
								
								snsLinkTwitter(3, string.Empty);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_FACEBOOK)) {
								soundCode.playSE(5, false);
								
								snsLinkFacebook(3, string.Empty);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_SETTING, 0, false);
							}
						}
						
						
						if(WindowCode.window_state == WindowCode.WINDOW_SLOT_OPEN) {
							if(checkInput(InputCode.INPUT_BUTTON_OK)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								
								
								// Unlocking a slot costs TABLE_SLOT_OPEN_GOLD. The slot is only
								// marked unlocked here; a member is picked later in the selection
								// window.
								if(DataCode.TABLE_SLOT_OPEN_GOLD <= data_player_gold) {
									data_leader_unlock[member_slot_selected] = 1;
									item_num = DataCode.TABLE_SLOT_OPEN_GOLD;
									data_player_gold -= item_num;
									historyMinusGold(item_num);
									data_sync = 1;
									
									saveData();
									
									setActiveMain(true);
									setActiveMain(false);
									
									windowCode.setWindow(WindowCode.WINDOW_SLOT_OPEN_SUCCESS, 0, false);
								}
								else {
									windowCode.setWindow(WindowCode.WINDOW_SLOT_OPEN_NO_GOLDS, 0, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SLOT_OPEN_SUCCESS && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SLOT_OPEN_NO_GOLDS) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_SHOP_GOLDS, 0, false);
								
								transaction_shop = 1;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHOP_COINS) {
							// buy_coin_selected is reset every frame and set by the button pressed
							// this frame; if several are pressed together the last check wins.
							// GACHA2 and SET_ALL serve as products 0 and 1.
							buy_coin_selected = -1;
							
							if(checkInput(InputCode.INPUT_BUTTON_GACHA2)) {
								buy_coin_selected = 0;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SET_ALL)) {
								buy_coin_selected = 1;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_BUY2)) {
								buy_coin_selected = 2;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_BUY3)) {
								buy_coin_selected = 3;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_BUY4)) {
								buy_coin_selected = 4;
							}
							
							
							if(buy_coin_selected != -1) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								
								
								// TABLE_SHOP_COINS has four entries per product: column 2 is the
								// gold price and column 0 the coins given. Product 1 reads its
								// price from index 6 and its coins from index 4. Coins are capped
								// at PLAYER_COIN_MAX after the gold is taken.
								if(data_player_gold >= DataCode.TABLE_SHOP_COINS[buy_coin_selected * 4 + 2]) {
									item_num = DataCode.TABLE_SHOP_COINS[buy_coin_selected * 4 + 2];
									data_player_gold -= item_num;
									historyMinusGold(item_num);
									data_player_coin += DataCode.TABLE_SHOP_COINS[buy_coin_selected * 4 + 0];
									data_history_buy_coin += DataCode.TABLE_SHOP_COINS[buy_coin_selected * 4 + 0];
									
									if(data_player_coin > PLAYER_COIN_MAX) {
										data_player_coin = PLAYER_COIN_MAX;
									}
									
									data_sync = 1;
									
									saveData();
									
									setActiveMain(true);
									setActiveMain(false);
									
									windowCode.setWindow(WindowCode.WINDOW_SHOP_COINS_BUY_SUCCESS, 0, false);
								}
								else {
									windowCode.setWindow(WindowCode.WINDOW_SHOP_NO_GOLDS, 0, false);
								}
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								useTransactionShop();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHOP_COINS_BUY_SUCCESS) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								useTransactionShop();
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								useTransactionShop();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHOP_NO_GOLDS) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_SHOP_GOLDS, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								useTransactionShop();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHOP_GOLDS) {
							// Gold is bought in three steps. The purchase start request here is
							// followed by its reply, which starts the store purchase; the store
							// status handled near the top of the frame then credits the gold and
							// commits.
							buy_gold_selected = -1;
							
							if(checkInput(InputCode.INPUT_BUTTON_GACHA2)) {
								buy_gold_selected = 0;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_SET_ALL)) {
								buy_gold_selected = 1;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_BUY2)) {
								buy_gold_selected = 2;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_BUY3)) {
								buy_gold_selected = 3;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_BUY4)) {
								buy_gold_selected = 4;
							}
							
							if(buy_gold_selected != -1) {
								soundCode.playSE(5, false);
								
								connectionCode.setConnectionMark(true);
								StartCoroutine(connectionCode.connectPurchaseStart(buy_gold_selected));
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_LAW)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_LAW, 0, false);
								
								transaction_window_law = 1;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_MONEY_LAW)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_MONEY_LAW, 0, false);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								useTransactionShop();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_SHOP_GOLDS_BUY_SUCCESS) {
							if(checkInput(InputCode.INPUT_BUTTON_CHECK)) {
								soundCode.playSE(5, false);
								
								windowCode.closeWindow();
								useTransactionShop();
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								windowCode.closeWindow();
								useTransactionShop();
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_BEST_SCORE) {
							if(checkInput(InputCode.INPUT_BUTTON_SHARE)) {
								soundCode.playSE(5, false);
								
								// Sharing the best score pays TABLE_TWEET_COIN once per opening:
								// twitter_count is 1 when this window opens and is zeroed after
								// any share.
								snsLinkTwitter(1, string.Empty + data_player_best_score);
								
								if(twitter_count == 1) {
									data_player_coin += DataCode.TABLE_TWEET_COIN;
									data_history_get_coin += DataCode.TABLE_TWEET_COIN;
									
									if(data_player_coin > PLAYER_COIN_MAX) {
										data_player_coin = PLAYER_COIN_MAX;
									}
									
									data_sync = 1;
									
									saveData();
								}
								
								twitter_count = 0;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playSE(6, false);
								
								initItemUse();
								setResult();
								
								windowCode.closeWindow();
								windowCode.setWindow(WindowCode.WINDOW_RESULT, 0, false);
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_NEW_KILL) {
							if(checkInput(InputCode.INPUT_BUTTON_SHARE)) {
								soundCode.playSE(5, false);
								
								// The enemy name index comes from TABLE_ENEMY_PARAMS, which has
								// eight entries per enemy with the name index in column 4, read
								// for enemy number old_enemy_dead.
								snsLinkTwitter(2, DataCode.TABLE_ENEMY_NAMES[DataCode.TABLE_ENEMY_PARAMS[old_enemy_dead * 8 + 4]]);
								
								if(twitter_count == 1) {
									data_player_coin += DataCode.TABLE_TWEET_COIN;
									data_history_get_coin += DataCode.TABLE_TWEET_COIN;
									
									if(data_player_coin > PLAYER_COIN_MAX) {
										data_player_coin = PLAYER_COIN_MAX;
									}
									
									data_sync = 1;
									
									saveData();
								}
								
								twitter_count = 0;
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								// old_enemy_dead trails data_player_enemy_dead. Each close pays
								// TABLE_KILL_GOLD, advances it by one and reopens this window, so
								// every newly counted kill gets its own window. Once they are
								// equal, a new best score opens its window; otherwise the result
								// opens.
								if(data_player_enemy_dead > old_enemy_dead) {
									windowCode.closeWindow();
									
									data_player_gold += DataCode.TABLE_KILL_GOLD;
									data_history_get_gold += DataCode.TABLE_KILL_GOLD;
									
									if(data_player_gold > PLAYER_GOLD_MAX) {
										data_player_gold = PLAYER_GOLD_MAX;
									}
									
									data_sync = 1;
									
									saveData();
									
									result_draw_header_old = true;
									setActiveMain(true);
									setActiveMain(false);
									
									old_enemy_dead++;
									
									soundCode.playSE(14, true);
									
									windowCode.setNewKillIndex(old_enemy_dead);
									
									twitter_count = 1;
									windowCode.setWindow(WindowCode.WINDOW_NEW_KILL, 0, false);
								}
								else {
									windowCode.closeWindow();
									
									// A best score is stored only when it beats
									// data_player_best_score, and the best score window follows
									// before the result.
									if(game_score > data_player_best_score) {
										result_draw_header_old = true;
										setActiveMain(true);
										setActiveMain(false);
										
										data_player_best_score = game_score;
										saveData();
										
										soundCode.playSE(14, true);
										
										twitter_count = 1;
										windowCode.setWindow(WindowCode.WINDOW_BEST_SCORE, 0, false);
									}
									else {
										soundCode.playSE(14, true);
										
										initItemUse();
										setResult();
										
										windowCode.setWindow(WindowCode.WINDOW_RESULT, 0, false);
									}
								}
							}
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_RESULT) {
							// The enemy list in the result is not updated while the level-up popup
							// (result_popup 1) is shown.
							if(result_popup != 1) {
								windowCode.updateEnemyListInResult();
							}
							
							// updateResult returns true once the result can take input. The popup
							// has two pages: page 0 moves on to page 1 unless result_level_coin is
							// 0, and closing the last page pays result_level_coin and
							// result_level_gold.
							if(updateResult()) {
								if(result_popup == 1) {
									if(checkInput(InputCode.INPUT_BUTTON_POPUP_CLOSE)) {
										y = 0;
										
										if(result_popup_page == 0 && result_level_coin == 0) {
											y = 1;
										}
										
										if(result_popup_page == 1) {
											y = 1;
										}
										
										if(y == 0) {
											result_popup_page = 1;
											windowCode.ocPopupChangePageInResult();
										}
										
										if(y == 1) {
											soundCode.playSE(6, false);
											
											data_player_coin += result_level_coin;
											data_history_get_coin += result_level_coin;
											
											if(data_player_coin > PLAYER_COIN_MAX) {
												data_player_coin = PLAYER_COIN_MAX;
											}
											
											data_player_gold += result_level_gold;
											data_history_get_gold += result_level_gold;
											
											if(data_player_gold > PLAYER_GOLD_MAX) {
												data_player_gold = PLAYER_GOLD_MAX;
											}
											
											data_sync = 1;
											
											// A level gained in this result (data_player_level
											// above result_level) refills life to 5.
											if(data_player_level > result_level) {
												data_player_life = 5f;
											}
											
											saveData();
											
											setActiveMain(true);
											setActiveMain(false);
											
											windowCode.ocPopupInResult(false, -1, -1, -1, -1);
											// result_popup 2 marks the rewards as paid, so the
											// popup branch never runs again for this result.
											result_popup = 2;
										}
									}
								}
								else {
									// The score is handled once per result: result_rank_push goes
									// from 0 to 1 here. Only a positive score above
									// data_player_local_score[0] goes to the server, and the
									// RANK_PUSH reply sets 2; other scores are stored locally at
									// once and set 2 directly. The buttons below are read only at
									// 2.
									if(result_rank_push == 0) {
										result_rank_push = 1;
										
										if(game_score > 0) {
											if(game_score > data_player_local_score[0]) {
												connectionCode.setConnectionMark(true);
												StartCoroutine(connectionCode.connectRankPush(game_score, checkNowFace(), 0, 0));
											}
											else {
												addLocalScore(game_score);
												saveData();
												
												result_rank_push = 2;
											}
										}
										else {
											result_rank_push = 2;
										}
									}
									
									if(result_rank_push == 2) {
										if(checkInput(InputCode.INPUT_BUTTON_TUTO)) {
											soundCode.playSE(6, false);
											
											windowCode.closeWindow();
											setActiveMain(true);
										}
										
										if(checkInput(InputCode.INPUT_BUTTON_POPULAR)) {
											soundCode.playSE(5, false);
											
											Application.OpenURL(SITE_URL_STRAWBERRY_ANDROID_APPS);
										}
										
										if(checkInput(InputCode.INPUT_BUTTON_PLUS_LIFE)) {
											soundCode.playSE(5, false);
											
											windowCode.closeWindow();
											windowCode.setWindow(WindowCode.WINDOW_SHOP_LIFES, 0, false);
											
											transaction_shop = 2;
											transaction_window_shop_life = 2;
										}
										
										// A replay from the result spends a life and commits
										// item_use_coin in the same way as the preparation window.
										if(checkInput(InputCode.INPUT_BUTTON_GAME_PLAY)) {
											if(!(data_player_life < 1f)) {
												data_player_life--;
												
												item_num = data_player_coin - item_use_coin;
												data_player_coin -= item_num;
												historyMinusCoin(item_num);
												data_sync = 1;
												
												saveData();
												
												setActiveMain(true);
												setActiveMain(false);
												
												setWaitToGame();
												windowCode.setLifeToOffInPreparationAndResult(data_player_life);
											}
											else {
												soundCode.playSE(5, false);
												
												windowCode.closeWindow();
												windowCode.setWindow(WindowCode.WINDOW_SHOP_LIFES, 0, false);
												
												transaction_shop = 2;
												transaction_window_shop_life = 1;
											}
										}
										
										if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
											soundCode.playSE(6, false);
											
											windowCode.closeWindow();
											setActiveMain(true);
										}
									}
								}
							}
						}
					}
					
					
					// y blocks the header shop buttons while a best score window, a new kill
					// window, or a result whose rank push has not finished is showing.
					y = 0;
					
					if(WindowCode.window_state == WindowCode.WINDOW_BEST_SCORE) {
						y = 1;
					}
					
					if(WindowCode.window_state == WindowCode.WINDOW_NEW_KILL) {
						y = 1;
					}
					
					if(WindowCode.window_state == WindowCode.WINDOW_RESULT && result_rank_push != 2) {
						y = 1;
					}
					
					if(y == 0) {
						if(checkInput(InputCode.INPUT_BUTTON_PLUS_COIN)) {
							soundCode.playSE(5, false);
							
							if(WindowCode.window_state != WindowCode.WINDOW_NULL) {
								windowCode.closeWindow();
							}
							
							windowCode.setWindow(WindowCode.WINDOW_SHOP_COINS, 0, false);
							
							// transaction_shop 3 marks the header plus buttons as the caller.
							transaction_shop = 3;
						}
						
						if(checkInput(InputCode.INPUT_BUTTON_PLUS_GOLD)) {
							soundCode.playSE(5, false);
							
							if(WindowCode.window_state != WindowCode.WINDOW_NULL) {
								windowCode.closeWindow();
							}
							
							windowCode.setWindow(WindowCode.WINDOW_SHOP_GOLDS, 0, false);
							
							transaction_shop = 3;
						}
					}
					
					
					if(WindowCode.window_state == WindowCode.WINDOW_NULL) {
						// in_main counts returns to the bare main menu. in_main_check is set while
						// no window is open and cleared when one opens, so each return counts
						// once. From 5 returns on, with data_review 0 and the tutorial finished
						// (state 100), the native dialog is shown and the count restarts.
						if(!in_main_check) {
							in_main_check = true;
							in_main++;
							if(in_main >= 5) {
								if(data_review == 0) {
                                    if (data_tuto_state == 100) {
                                        in_main = 0;
                                        // GameObject.Find returns null when no active object has
                                        // that name, so the scene must hold an active
                                        // NativeDialogCode object with a showDialog receiver.
                                        GameObject.Find("NativeDialogCode").SendMessage("showDialog");
                                    }
								}
							}
						}
						
						switch(sub_state) {
							case 0 :
								// Unsynced balances (data_sync 1) start the add-message request
								// from the bare main menu. The connection check near the top holds
								// the frame until the reply, so only one such request runs at a
								// time.
								if(data_sync == 1) {
									connectionCode.setConnectionMark(true);
									StartCoroutine(connectionCode.connectGetAddMessage());
								}
								
								
								// Tutorial state 5 on the main menu: the first tap changes the
								// button text, and the second opens help 3, whose close finishes
								// the tutorial.
								if(data_tuto_state == 5 && checkInput(InputCode.INPUT_BUTTON_TUTO)) {
									soundCode.playSE(6, false);
									
									if(tuto_step == 0) {
										tuto_step = 1;
										
										((TextMesh)objectMainBase.transform.FindChild("anim/tuto_state5/BUTTON_TUTO/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[13];
									}
									else if(tuto_step == 1) {
										windowCode.setWindow(WindowCode.WINDOW_HELP3, 0, false);
									}
								}
								
								if(checkInput(InputCode.INPUT_BUTTON_PLAY)) {
									soundCode.playSE(5, false);
									
									initItemUse();
									windowCode.setWindow(WindowCode.WINDOW_PREPARATION, 0, false);
								}
								
								if(checkInput(InputCode.INPUT_BUTTON_SETTING)) {
									soundCode.playSE(5, false);
									
									windowCode.setWindow(WindowCode.WINDOW_SETTING, 0, false);
									
									ad_push_setting_count++;
									if(ad_push_setting_count >= 5) {
										ad_push_setting_count = 0;
										IMobileSdkAdsUnityPlugin.show(IMOBILE_SPOT_ID_2);
									}
								}
								
								if(checkInput(InputCode.INPUT_BUTTON_RANK)) {
									windowCode.ranksDefault();
									// Opening the rankings resets paging to the first page.
									ranking_point = 0;
									
									soundCode.playSE(5, false);
									
									windowCode.setWindow(WindowCode.WINDOW_RANK_SELF, 0, false);
								}
								
								if(checkInput(InputCode.INPUT_BUTTON_MEMBER)) {
									soundCode.playSE(5, false);
									
									windowCode.setWindow(WindowCode.WINDOW_MEMBER_LIST, 0, false);
								}
								
								if(checkInput(InputCode.INPUT_BUTTON_PLUS_LIFE)) {
									soundCode.playSE(5, false);
									
									windowCode.setWindow(WindowCode.WINDOW_SHOP_LIFES, 0, false);
									
									transaction_shop = 2;
									transaction_window_shop_life = 0;
								}
								
								if(checkInput(InputCode.INPUT_BUTTON_NAME_ON)) {
									soundCode.playSE(5, false);
									
									// NAME_ON clears draw_name and NAME_OFF sets it, each followed
									// by setActiveMain(true).
									draw_name = false;
									
									setActiveMain(true);
								}
								
								if(checkInput(InputCode.INPUT_BUTTON_NAME_OFF)) {
									soundCode.playSE(5, false);
									
									draw_name = true;
									
									setActiveMain(true);
								}
								break;
						}
					}
					else {
						// Any open window re-arms in_main_check, so the next return to the bare
						// menu is counted.
						in_main_check = false;
					}
					break;
				
				
				
				case STATE_GAME : // ========================================================================
					windowCode.updateWindow();
					
					if(!WindowCode.window_close) {
						if(WindowCode.window_state == WindowCode.WINDOW_PAUSE) {
							// From pause, MAIN leaves for the main menu without passing through
							// sub_state 5, so no level bonus or exp is worked out. CLOSE resumes
							// the game music.
							if(checkInput(InputCode.INPUT_BUTTON_MAIN)) {
								windowCode.closeWindow();
								
								setChangeState(STATE_MAIN);
							}
							
							if(checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
								soundCode.playBGM(2, true);
								
								windowCode.closeWindow();
							}
						}
						
						
						// Help 1 is shown before play in tutorial state 2. Closing it plays the
						// start animation and enters sub_state 3, just as the normal start does.
						if(WindowCode.window_state == WindowCode.WINDOW_HELP1 && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							windowCode.closeWindow();
							
							soundCode.stopBGM();
							soundCode.playSE(16, false);
							
							objectGameBase.transform.FindChild("anim/anim2").gameObject.SetActive(true);
							
							animation_buffer_0 = (Animation)objectGameBase.transform.FindChild("anim/anim2").GetComponent(typeof(Animation));
							
							animation_buffer_0["start"].speed = 1f;
							animation_buffer_0["start"].time = 0;
							animation_buffer_0.Play("start");
							
							sub_state = 3;
							wait_timer = 1.5f;
						}
					}
					
					
					
					if(WindowCode.window_state == WindowCode.WINDOW_NULL) {
						// Game sub_states: 0 waits, 1 drops balls in and spawns the first enemy, 2
						// picks a tutorial or normal start, 256 opens the tutorial text, 3 waits
						// for the start animation, 4 is play, and 5 scores the finished game.
						switch(sub_state) {
							case 0 :
								if(checkWaitTimer()) {
									sub_state = 1;
									wait_timer = 1.5f;
								}
								break;
							
							case 1 :
								// At first balls fall at normal speed. Once
								// game_ball_down_slow_timer runs out, game_ball_down_slow falls by
								// 7.5 per second to a floor of 0.1 and becomes the drop speed.
								game_ball_down_slow_timer -= Time.deltaTime * 1f;
								
								if(!(game_ball_down_slow_timer >= 0)) {
									game_ball_down_slow -= Time.deltaTime * 7.5f;
									
									
									if(!(game_ball_down_slow >= 0.1f)) {
										game_ball_down_slow = 0.1f;
									}
									
									// Frame time above 0.02 s counts as 0.02, so one long frame
									// cannot move balls far. Example: game_ball_down_slow 0.5
									// gives 0.008 per frame at 0.016 s, and 0.01 at 0.05 s.
									if(!(Time.deltaTime <= 0.02f)) {
										game_ball_down_speed = game_ball_down_slow * 0.02f * 1f;
									}
									else {
										game_ball_down_speed = game_ball_down_slow * Time.deltaTime * 1f;
									}
								}
								else {
									// Before the slow phase, a long frame uses a fixed 0.2 instead
									// of BALL_DOWN_SPEED times the frame time.
									if(!(Time.deltaTime <= 0.02f)) {
										game_ball_down_speed = 0.2f;
									}
									else {
										game_ball_down_speed = BALL_DOWN_SPEED * Time.deltaTime * 1f;
									}
								}
								
								
								addBall();
								
								if(checkWaitTimer()) {
									// When the fill time ends, the first enemy appears, and the
									// start choice follows 0.5 s later.
									setNewEnemy(0);
									
									
									sub_state = 2;
									wait_timer = 0.5f;
								}
								break;
							
							case 2 :
								if(checkWaitTimer()) {
									y = 0;
									
									// A tutorial start happens in states 0 and 4 only while
									// tuto_step is 0. When tutorial play ends, tuto_step is 100
									// and sub_state 2 runs again, this time taking the normal
									// start.
									if(data_tuto_state == 0 || data_tuto_state == 4) {
										if(tuto_step == 0) {
											y = 1;
										}
									}
									
									if(y == 1) {
										// Tutorial 0 dims all balls and plays a start animation
										// first, reaching the tutorial text in sub_state 256;
										// tutorial 4 opens its text window at once and goes
										// straight to play.
										if(data_tuto_state == 0) {
											for(i = 0; i < BALL_MAX; i++) {
												((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(0.5f, 0.5f, 0.5f, 1f);
											}
											
											
											soundCode.stopBGM();
											soundCode.playSE(16, false);
											
											objectGameBase.transform.FindChild("anim/anim7").gameObject.SetActive(true);
											
											animation_buffer_0 = (Animation)objectGameBase.transform.FindChild("anim/anim7").GetComponent(typeof(Animation));
											
											animation_buffer_0["start_tuto"].speed = 1f;
											animation_buffer_0["start_tuto"].time = 0;
											animation_buffer_0.Play("start_tuto");
											
											sub_state = 256;
											wait_timer = 1.5f;
										}
										
										if(data_tuto_state == 4) {
											((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[10];
											setTutoWindowCollider(0);
											
											sub_state = 4;
											
											// The tutorial window is placed at y -3.35 before its
											// slide-in animation plays.
											float_buffer_0 = -3.35f;
											
											position_buffer_0 = objectTutoGameBase.transform.position;
											
											position_buffer_0.y = float_buffer_0;
											
											objectTutoGameBase.transform.position = position_buffer_0;
											
											animation_buffer_0 = (Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation));
											
											animation_buffer_0["tuto_in"].speed = 1f;
											animation_buffer_0["tuto_in"].time = 0;
											animation_buffer_0.Play("tuto_in");
											
											soundCode.playBGM(2, true);
										}
									}
									else {
										// Tutorial state 2 shows help 1 first; its close starts
										// the game.
										if(data_tuto_state == 2) {
											windowCode.setWindow(WindowCode.WINDOW_HELP1, 0, false);
										}
										else {
											soundCode.stopBGM();
											soundCode.playSE(16, false);
											
											objectGameBase.transform.FindChild("anim/anim2").gameObject.SetActive(true);
											
											animation_buffer_0 = (Animation)objectGameBase.transform.FindChild("anim/anim2").GetComponent(typeof(Animation));
											
											animation_buffer_0["start"].speed = 1f;
											animation_buffer_0["start"].time = 0;
											animation_buffer_0.Play("start");
											
											sub_state = 3;
											wait_timer = 1.5f;
										}
									}
								}
								break;
							
							case 256 :
								if(checkWaitTimer()) {
									((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[0];
									setTutoWindowCollider(0);
									
									sub_state = 4;
									
									float_buffer_0 = -3.35f;
									
									position_buffer_0 = objectTutoGameBase.transform.position;
									
									position_buffer_0.y = float_buffer_0;
									
									objectTutoGameBase.transform.position = position_buffer_0;
									
									animation_buffer_0 = (Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation));
									
									animation_buffer_0["tuto_in"].speed = 1f;
									animation_buffer_0["tuto_in"].time = 0;
									animation_buffer_0.Play("tuto_in");
									
									soundCode.playBGM(2, true);
								}
								break;
							
							case 3 :
								if(checkWaitTimer()) {
									soundCode.playBGM(2, true);
									// BallCode.limit is turned on when play begins.
									BallCode.limit = true;
									
									objectGameBase.transform.FindChild("anim/anim2").gameObject.SetActive(false);
									
									
									sub_state = 4;
								}
								break;
							
							case 4 :
								// チュートリアル関係処理
								if(data_tuto_state == 0) {
									// Tutorial 0: these steps advance on the tutorial button.
									// Steps 2 and 3 advance when a chain of exactly 3 and then
									// exactly 7 is released, step 4 when a type 5 ball is tapped,
									// and step 8 when reset is pressed. Each step sets its text
									// from TABLE_DATA_TUTO.
									if(tuto_step == 0 || tuto_step == 1 || tuto_step == 5 || tuto_step == 6 || tuto_step == 7 || tuto_step == 9 || tuto_step == 10) {
										if(checkInput(InputCode.INPUT_BUTTON_TUTO)) {
											soundCode.playSE(5, false);
											
											tuto_step++;
											
											if(tuto_step == 1) {
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[1];
												setTutoWindowCollider(0);
											}
											
											// Step 2 moves the pointer to x 0, plays its hint, and
											// lights only the balls whose mask entry is 0.
											if(tuto_step == 2) {
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[2];
												setTutoWindowCollider(1);
												
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.x = 0f;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
												
												animation_buffer_0 = (Animation)objectTutoFingerBase.transform.FindChild("anim").GetComponent(typeof(Animation));
												
												animation_buffer_0["tuto_finter_move0"].speed = 1f;
												animation_buffer_0["tuto_finter_move0"].time = 0;
												animation_buffer_0.Play("tuto_finter_move0");
												
												
												booBuffer0 = new int[BALL_MAX];
												
												booBuffer0 = new int[] {
													1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1
												};
												
												for(i = 0; i < BALL_MAX; i++) {
													if(booBuffer0[i] == 1) {
														
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(0.5f, 0.5f, 0.5f, 1f);
													}
													else {
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
													}
												}
											}
											
											if(tuto_step == 6) {
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[6];
												setTutoWindowCollider(0);
											}
											
											// Step 7 triggers an enemy attack to show it.
											if(tuto_step == 7) {
												setEnemyAttack();
												
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[7];
												setTutoWindowCollider(0);
											}
											
											// Step 8 is the one tutorial step where reset and
											// pause are enabled (see the y check below), and
											// pressing reset moves on to step 9.
											if(tuto_step == 8) {
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[8];
												setTutoWindowCollider(1);
												
												
												animation_buffer_0 = (Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation));
												
												animation_buffer_0["tuto_up"].speed = 1f;
												animation_buffer_0["tuto_up"].time = 0;
												animation_buffer_0.Play("tuto_up");
												
												
												float_buffer_0 = -1.5f;
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.x = float_buffer_0;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
												
												
												float_buffer_0 = -4.15f;
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.y = float_buffer_0;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
												
												
												float_buffer_0 = 135f;
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.z = float_buffer_0;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
											}
											
											if(tuto_step == 10) {
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[14];
												setTutoWindowCollider(0);
											}
											
											// Step 11 grants 200 in-game coins, slides the window
											// out and sets tuto_step to 100, then returns to
											// sub_state 2 so the game restarts with the normal
											// start animation.
											if(tuto_step == 11) {
												game_coin += 200;
												setGameCoin(game_coin);
												
												setTutoWindowCollider(1);
												
												
												animation_buffer_0 = (Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation));
												
												animation_buffer_0["tuto_out"].speed = 1f;
												animation_buffer_0["tuto_out"].time = 0;
												animation_buffer_0.Play("tuto_out");
												
												
												tuto_step = 100;
												
												sub_state = 2;
												wait_timer = 0.5f;
											}
										}
									}
								}
								
								
								if(data_tuto_state == 4) {
									// Tutorial 4: steps 0 and 1 advance on the button, steps 2, 3
									// and 4 need released chains of exactly 3, 3 and 4 balls, and
									// step 5 ends on the button once busyo_ball_on is 0.
									if(tuto_step == 0 || tuto_step == 1) {
										if(checkInput(InputCode.INPUT_BUTTON_TUTO)) {
											soundCode.playSE(5, false);
											
											tuto_step++;
											
											if(tuto_step == 1) {
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[11];
												setTutoWindowCollider(0);
											}
											
											if(tuto_step == 2) {
												setTutoWindowCollider(1);
												
												((Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation)))["tuto_out"].speed = 1f;
												((Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation)))["tuto_out"].time = 0;
												((Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation))).Play("tuto_out");
												
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.x = 0f;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
												
												
												((Animation)objectTutoFingerBase.transform.FindChild("anim").GetComponent(typeof(Animation)))["tuto_finter_move2"].speed = 1f;
												((Animation)objectTutoFingerBase.transform.FindChild("anim").GetComponent(typeof(Animation)))["tuto_finter_move2"].time = 0;
												((Animation)objectTutoFingerBase.transform.FindChild("anim").GetComponent(typeof(Animation))).Play("tuto_finter_move2");
												
												
												booBuffer0 = new int[BALL_MAX];
												
												booBuffer0 = new int[] {
													1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1
												};
												
												// Same mask loop as in tutorial 0; ball 23 is then
												// lit on top of the mask.
												for(i = 0; i < BALL_MAX; i++) {
													if(booBuffer0[i] == 1) {
														
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(0.5f, 0.5f, 0.5f, 1f);
													}
													else {
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
													}
												}
												
												((SpriteRenderer)objectBallBase[23].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
											}
										}
									}
									else if(tuto_step == 5) {
										if(busyo_ball_on == 0 && checkInput(InputCode.INPUT_BUTTON_TUTO)) {
											soundCode.playSE(5, false);
											
											setTutoWindowCollider(1);
											
											((Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation)))["tuto_out"].speed = 1f;
											((Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation)))["tuto_out"].time = 0;
											((Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation))).Play("tuto_out");
											
											// Leaving tutorial 4 play sets tuto_step to 100 and
											// goes back through sub_state 2 to the normal start.
											tuto_step = 100;
											
											sub_state = 2;
											wait_timer = 0.5f;
										}
									}
								}
								
								
								//==============================================================================================
								if(change_back_timer != 0) {
									change_back_timer -= (Time.deltaTime * 1f);
									
									if(!(change_back_timer >= 0)) {
										change_back_timer = 0;
										changeGameBack(change_back_count);
									}
								}
								
								
								//==============================================================================================
								// ゲーム残り時間減少処理
								if(!game_time_up) {
									float_buffer_0 = updateGameTimer();
									
									// game_ten_count flags the last ten whole seconds so that each
									// fires once. For each i from 9 to 0 whose threshold i + 1 has
									// been reached, the flag is set; the last five (i 4 to 0) show
									// the countdown, and i 4 also starts the looping warning
									// sound. Example: 4.7 s left reaches the thresholds 5 through
									// 10.
									for(i = 9; i > -1; i--) {
										if(!(float_buffer_0 > UnityBuiltins.parseFloat(i + 1))) {
											if(game_ten_count[i] == 0) {
												game_ten_count[i] = 1;
												
												if(i <= 4 && i >= 0) {
													setCountDown(i);
												}
												
												if(i == 4) {
													soundCode.playSE(12, true);
												}
											}
										}
									}
									
									
									// Time up is detected when updateGameTimer returns exactly 0.
									// It clears the chain being drawn, ends any fever and its
									// effects, removes coin marks, shows the end label and waits 3
									// s.
									if(float_buffer_0 == 0) {
										game_time_up = true;
										wait_timer = 3f;
										
										for(i = 0; i < BALL_MAX; i++) {
											grab_ball_array[i] = 0;
										}
										
										grab_ball_count = 0;
										
										
										if(game_fever == 1) {
											game_fever = 0;
											game_fever_first = 0;
											
											((Animation)objectGameBase.transform.FindChild("anim/anim1").GetComponent(typeof(Animation))).Stop();
											((SpriteRenderer)objectGameBase.transform.FindChild("anim/anim1/new_back").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
											
											((Animation)objectGameBase.transform.FindChild("anim/anim6").GetComponent(typeof(Animation))).Stop();
											objectGameBase.transform.FindChild("anim/anim6/fever_mark").gameObject.SetActive(false);
											
											((ParticleSystem)objectEffectRainBase.transform.FindChild("rain0").GetComponent(typeof(ParticleSystem))).Stop();
											((ParticleSystem)objectEffectRainBase.transform.FindChild("rain1").GetComponent(typeof(ParticleSystem))).Stop();
											((ParticleSystem)objectEffectRainBase.transform.FindChild("rain2").GetComponent(typeof(ParticleSystem))).Stop();
											((ParticleSystem)objectEffectRainBase.transform.FindChild("effectFrame0").GetComponent(typeof(ParticleSystem))).Stop();
											((ParticleSystem)objectEffectRainBase.transform.FindChild("effectFrame1").GetComponent(typeof(ParticleSystem))).Stop();
										}
										
										removeCoinMark();
										resetFeverBalls();
										
										objectGameBase.transform.FindChild("anim/anim4").gameObject.SetActive(true);
										
										animation_buffer_0 = (Animation)objectGameBase.transform.FindChild("anim/anim4").GetComponent(typeof(Animation));
										
										animation_buffer_0["end_label_in"].speed = 1f;
										animation_buffer_0["end_label_in"].time = 0;
										animation_buffer_0.Play("end_label_in");
										
										
										soundCode.stopBGM();
										soundCode.playSE(13, true);
									}
								}
								
								
								
								// After time up, if a bomb ball is left (checkIndexBombInBalls not
								// -1) or busyo_ball_off_on is set, the bonus label plays and bombs
								// go off one by one; otherwise the game goes straight to scoring
								// in sub_state 5.
								if(game_time_up && !game_bonus && checkWaitTimer()) {
									y = checkIndexBombInBalls();
									if(y == -1 && busyo_ball_off_on == 0) {
										sub_state = 5;
										wait_timer = 0;
									}
									else {
										game_bonus = true;
										wait_timer = 3f;
										
										((Animation)objectGameBase.transform.FindChild("anim/anim4").GetComponent(typeof(Animation)))["bonus_label_in_out"].speed = 1f;
										((Animation)objectGameBase.transform.FindChild("anim/anim4").GetComponent(typeof(Animation)))["bonus_label_in_out"].time = 0;
										((Animation)objectGameBase.transform.FindChild("anim/anim4").GetComponent(typeof(Animation))).Play("bonus_label_in_out");
									}
								}
								
								
								// Each bonus round stores a bomb index in game_bomb_index, which
								// the input code below treats as a tap. After 1.5 s game_bomb is
								// cleared with wait_timer 0, so the next frame looks for another
								// bomb; the loop ends when none are left.
								if(game_bonus && !game_bomb && checkWaitTimer()) {
									y = checkIndexBombInBalls();
									if(y == -1 && busyo_ball_off_on == 0) {
										sub_state = 5;
										wait_timer = 1.5f;
									}
									else
									{
										game_bomb = true;
										game_bomb_index = y;
										
										wait_timer = 1.5f;
									}
								}
								
								if(game_bomb && checkWaitTimer()) {
									game_bomb = false;
									
									wait_timer = 0;
								}
								
								
								
								// Board, enemy and effect updates run every frame of play,
								// including the bonus phase; only the enemy attack stops once time
								// is up.
								updateBallStatus();
							
								updateLine();
								
								updateJoint();
								
								updateCoin();
								
								updateFly();
							
								updateDelete();
								
								updateCombo();
								
								updateFever();
								
								updateEnemy();
								
								updateDamageNum();
								
								if(!game_time_up) {
									updateEnemyAttack();
								}
								
								updateEnemyAttackBeam();
								
								updateBusyoBall();
								
								// stopper is cleared every frame here. Pausing sets it again
								// below, and because this sub_state code does not run while the
								// pause window is open, it stays set until play resumes.
								BallCode.stopper = false;
								
								
								if(!(Time.deltaTime <= 0.02f)) {
									game_ball_down_speed = 0.2f;
								}
								else {
									game_ball_down_speed = BALL_DOWN_SPEED * Time.deltaTime * 1f;
								}
								
								
								addBall();
								
								
								// Balls keep moving, so the chain is cut at the first pair of
								// neighbours that no longer touch. Example: in a chain a, b, c, d
								// where b and c have drifted apart, the count becomes 2; later
								// entries stay in the array but are ignored.
								if(grab_ball_count >= 2) {
									for(i = 0; i < grab_ball_count - 1; i++) {
										float_buffer_3 = objectBallBase[grab_ball_array[i]].transform.position.x;
										float_buffer_4 = objectBallBase[grab_ball_array[i]].transform.position.y;
										
										float_buffer_5 = objectBallBase[grab_ball_array[i + 1]].transform.position.x;
										float_buffer_6 = objectBallBase[grab_ball_array[i + 1]].transform.position.y;
										
										if(!hitCheck(float_buffer_3, float_buffer_4, BALL_HIT_DISTANCE, float_buffer_5, float_buffer_6, BALL_HIT_DISTANCE)) {
											grab_ball_count = i + 1;
											break;
										}
									}
								}
								
								
								// item is the ball touched this frame, or -1. Time up disables
								// touch, and a pending bonus bomb is injected as a touch and
								// consumed.
								item = checkBallInput();
								
								
								if(game_time_up) {
									item = -1;
								}
								
								if(game_bomb && game_bomb_index != -1) {
									item = game_bomb_index;
									game_bomb_index = -1;
								}
								
								
								updateCanDeleteBall(grab_ball_count);
								
								if(-1 != item) {
									// With no chain, ball types 5 and 6 go off on touch, type 7
									// cannot be picked, and any other free ball starts a chain; a
									// type 7 ball can therefore never be part of a chain.
									if(grab_ball_count == 0) {
										if(ball_type[item] == 5 || ball_type[item] == 6) {
											float_buffer_3 = objectBallBase[item].transform.position.x;
											
											position_buffer_0 = objectEffectArashiBase.transform.position;
											
											position_buffer_0.x = float_buffer_3;
											
											objectEffectArashiBase.transform.position = position_buffer_0;
											
											
											
											float_buffer_4 = objectBallBase[item].transform.position.y;
											
											position_buffer_0 = objectEffectArashiBase.transform.position;
											
											position_buffer_0.y = float_buffer_4;
											
											objectEffectArashiBase.transform.position = position_buffer_0;
											
											
											
											animation_buffer_0 = (Animation)objectEffectArashiBase.GetComponent(typeof(Animation));
											
											animation_buffer_0["arashi"].speed = 1f;
											animation_buffer_0["arashi"].time = 0;
											animation_buffer_0.Play("arashi");
											
											
											// A bomb counts only while it is still free. It adds a
											// combo and removes itself, then every other free
											// ordinary ball within BALL_HIT_DISTANCE; type 6 also
											// runs a second pass with a 1.2 radius. Each pass
											// scores the balls it removed.
											if(ball_status[item] == BALL_FREE) {
												addCombo();
												
												soundCode.playSE(3, false);
												
												if(ball_type[item] == 5) {
													// Touching a type 5 ball at tutorial 0 step 4 moves
													// to step 5, parks the pointer far to the side and
													// relights all balls.
													if(data_tuto_state == 0 && tuto_step == 4) {
														tuto_step = 5;
														
														((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[5];
														setTutoWindowCollider(0);
														
														
														position_buffer_0 = objectTutoFingerBase.transform.position;
														
														position_buffer_0.x = -1000f;
														
														objectTutoFingerBase.transform.position = position_buffer_0;
														
														
														for(i = 0; i < BALL_MAX; i++) {
															((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
														}
													}
													
													setBallStatus(BALL_OFF, item, 0f, 0);
												}
												
												if(ball_type[item] == 6) {
													setBallStatus(BALL_OFF, item, 0f, 0);
												}
												
												
												
												if(ball_type[item] == 5 || ball_type[item] == 6) {
													y = 0;
													
													for(i = 0; i < BALL_MAX; i++) {
														float_buffer_3 = objectBallBase[item].transform.position.x;
														
														float_buffer_4 = objectBallBase[item].transform.position.y;
														
														float_buffer_5 = objectBallBase[i].transform.position.x;
														
														float_buffer_6 = objectBallBase[i].transform.position.y;
														
														if(hitCheck(float_buffer_3, float_buffer_4, BALL_HIT_DISTANCE, float_buffer_5, float_buffer_6, BALL_HIT_DISTANCE) && 
															ball_status[i] == BALL_FREE && 
															ball_type[i] != 5 && 
															ball_type[i] != 6 && 
															ball_type[i] != 7) {
															setFlyOff2Mark(i, 0);
															setBallStatus(BALL_OFF, i, 0f, 0);
															
															y++;
														}
													}
													
													if(y != 0) {
														setGameScore(0, y);
													}
												}
												
												if(ball_type[item] == 6) {
													y = 0;
													
													for(i = 0; i < BALL_MAX; i++) {
														float_buffer_3 = objectBallBase[item].transform.position.x;
														
														float_buffer_4 = objectBallBase[item].transform.position.y;
														
														float_buffer_5 = objectBallBase[i].transform.position.x;
														
														float_buffer_6 = objectBallBase[i].transform.position.y;
														
														if(hitCheck(float_buffer_3, float_buffer_4, 1.2f, float_buffer_5, float_buffer_6, BALL_HIT_DISTANCE) && 
															ball_status[i] == BALL_FREE && 
															ball_type[i] != 5 && 
															ball_type[i] != 6 && 
															ball_type[i] != 7) {
															setFlyOff2Mark(i, 0);
															setBallStatus(BALL_OFF, i, 0f, 0);
															
															y++;
														}
													}
													
													if(y != 0) {
														setGameScore(0, y);
													}
												}
											}
										}
										else if(ball_type[item] != 7) {
											// A chain can start only from a ball in BALL_FREE.
											if(BALL_FREE == checkBallStatus(item)) {
												soundCode.playSE(0, false);
												
												checkFeverBalls(item, grab_ball_count);
												
												grab_ball_array[grab_ball_count] = item;
												grab_ball_count++;
											}
										}
									}
									else {
										// z finds whether the touched ball is already in the
										// chain; touching a chain ball adds nothing, so a chain
										// cannot loop back on itself.
										z = -1;
										
										for(i = 0; i < grab_ball_count; i++) {
											if(grab_ball_array[i] == item) {
												z = i;
											}
										}
										
										if(z == -1) {
											// A ball joins only if it is free, of the same type as
											// the first ball and touching the last one. From
											// ADD_COIN_LATER balls on, each new ball gets a coin
											// mark, and from ADD_FLY_LATER on, a fly mark numbered
											// from that threshold.
											if(BALL_FREE == checkBallStatus(item) && ball_type[grab_ball_array[0]] == ball_type[item]) {
												float_buffer_3 = objectBallBase[item].transform.position.x;
												
												float_buffer_4 = objectBallBase[item].transform.position.y;
												
												float_buffer_5 = objectBallBase[grab_ball_array[grab_ball_count - 1]].transform.position.x;
												
												float_buffer_6 = objectBallBase[grab_ball_array[grab_ball_count - 1]].transform.position.y;
												
												if(hitCheck(float_buffer_3, float_buffer_4, BALL_HIT_DISTANCE, float_buffer_5, float_buffer_6, BALL_HIT_DISTANCE)) {
													soundCode.playSE(0, false);
													
													checkFeverBalls(item, grab_ball_count);
														
													grab_ball_array[grab_ball_count] = item;
													grab_ball_count++;
													
													if(grab_ball_count >= ADD_COIN_LATER) {
														setCoinOff2Mark(item);
													}
													
													if(grab_ball_count >= ADD_FLY_LATER) {
														setFlyOff2Mark(item, grab_ball_count - ADD_FLY_LATER);
													}
												}
											}
										}
									}
								}
								
								
								
								// ======================================================
								if(checkInput(InputCode.INPUT_UP) && !game_time_up) {
									if(data_tuto_state == 0) {
										if(tuto_step == 2) {
											if(grab_ball_count != 3) {
												grab_ball_count = 0;
											}
											else {
												tuto_step = 3;
												
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[3];
												setTutoWindowCollider(1);
												
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.x = 0f;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
												
												
												animation_buffer_0 = (Animation)objectTutoFingerBase.transform.FindChild("anim").GetComponent(typeof(Animation));
												
												animation_buffer_0["tuto_finter_move1"].speed = 1f;
												animation_buffer_0["tuto_finter_move1"].time = 0;
												animation_buffer_0.Play("tuto_finter_move1");
												
												booBuffer0 = new int[BALL_MAX];
												booBuffer0 = new int[] {
													1, 1, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1
												};
												for(i = 0; i < BALL_MAX; i++) {
													if(booBuffer0[i] == 1) {
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(0.5f, 0.5f, 0.5f, 1f);
													}
													else {
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
													}
												}
											}
										}
										else if(tuto_step == 3) {
											if(grab_ball_count != 7) {
												grab_ball_count = 0;
											}
											else {
												tuto_step = 4;
												
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[4];
												setTutoWindowCollider(1);
												
												
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.x = -1000f;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
												
												animation_buffer_0 = (Animation)objectTutoFingerBase.transform.FindChild("anim").GetComponent(typeof(Animation));
												
												animation_buffer_0.Stop();
												
												
												objectTutoFingerBase.transform.FindChild("anim").transform.localPosition = Vector2.zero;
												
												
												
												for(i = 0; i < BALL_MAX; i++) {
													((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(0.5f, 0.5f, 0.5f, 1f);
												}
											}
										}
									}
									
									if(data_tuto_state == 4) {
										if(tuto_step == 2) {
											if(grab_ball_count != 3) {
												grab_ball_count = 0;
											}
											else {
												tuto_step = 3;
												
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.x = 0f;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
												
												
												animation_buffer_0 = (Animation)objectTutoFingerBase.transform.FindChild("anim").GetComponent(typeof(Animation));
												
												animation_buffer_0["tuto_finter_move3"].speed = 1f;
												animation_buffer_0["tuto_finter_move3"].time = 0;
												animation_buffer_0.Play("tuto_finter_move3");
												
												booBuffer0 = new int[BALL_MAX];
												booBuffer0 = new int[] {
													1, 1, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1
												};
												for(i = 0; i < BALL_MAX; i++) {
													if(booBuffer0[i] == 1) {
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(0.5f, 0.5f, 0.5f, 1f);
													}
													else {
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
													}
												}
												((SpriteRenderer)objectBallBase[23].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
											}
										}
										else if(tuto_step == 3) {
											if(grab_ball_count != 3) {
												grab_ball_count = 0;
											}
											else {
												tuto_step = 4;
												
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.x = 0f;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
												
												
												animation_buffer_0 = (Animation)objectTutoFingerBase.transform.FindChild("anim").GetComponent(typeof(Animation));
												
												animation_buffer_0["tuto_finter_move4"].speed = 1f;
												animation_buffer_0["tuto_finter_move4"].time = 0;
												animation_buffer_0.Play("tuto_finter_move4");
												
												booBuffer0 = new int[BALL_MAX];
												booBuffer0 = new int[] {
													1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1
												};
												for(i = 0; i < BALL_MAX; i++) {
													if(booBuffer0[i] == 1) {
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(0.5f, 0.5f, 0.5f, 1f);
													}
													else {
														((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
													}
												}
												((SpriteRenderer)objectBallBase[23].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
											}
										}
										else if(tuto_step == 4) {
											if(grab_ball_count != 4) {
												grab_ball_count = 0;
											}
											else {
												tuto_step = 5;
												
												((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[12];
												setTutoWindowCollider(0);
												
												
												position_buffer_0 = objectTutoFingerBase.transform.position;
												
												position_buffer_0.x = -1000f;
												
												objectTutoFingerBase.transform.position = position_buffer_0;
												
												
												animation_buffer_0 = (Animation)objectTutoFingerBase.transform.FindChild("anim").GetComponent(typeof(Animation));
												
												animation_buffer_0.Stop();
												
												
												objectTutoFingerBase.transform.FindChild("anim").transform.localPosition = Vector2.zero;
												
												
												for(i = 0; i < BALL_MAX; i++) {
													((SpriteRenderer)objectBallBase[i].transform.FindChild("anim0/default").GetComponent(typeof(SpriteRenderer))).color = new Color(1f, 1f, 1f, 1f);
												}
												
												
												animation_buffer_0 = (Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation));
												
												animation_buffer_0["tuto_in"].speed = 1f;
												animation_buffer_0["tuto_in"].time = 0;
												animation_buffer_0.Play("tuto_in");
											}
										}
									}
									
									
									
									// A chain of at least GRAB_BALL_DELETE_LEN balls is removed
									// with a combo and a score for its length beyond that minimum.
									// The last ball is given value 2 in setBallStatus at
									// CHANGE_BIG_BOMB_LATER or more, else 1 at
									// CHANGE_SMALL_BOMB_LATER or more; the big threshold is tested
									// first.
									if(grab_ball_count >= GRAB_BALL_DELETE_LEN) {
										addCombo();
										
										setGameScore(0, grab_ball_count - GRAB_BALL_DELETE_LEN);
										
										
										soundCode.playSE(1, false);
										
										
										for(i = 0; i < grab_ball_count; i++) {
											if(grab_ball_count >= CHANGE_BIG_BOMB_LATER && grab_ball_count - 1 == i) {
												setBallStatus(BALL_OFF, grab_ball_array[i], -1f, 2);
											}
											else if(grab_ball_count >= CHANGE_SMALL_BOMB_LATER && grab_ball_count - 1 == i) {
												setBallStatus(BALL_OFF, grab_ball_array[i], -1f, 1);
											}
											else {
												setBallStatus(BALL_OFF, grab_ball_array[i], -1f, 0);
												
												// busyo_ball_last_index keeps the last ordinary ball
												// removed while busyo balls are counted and none is
												// on.
												if(busyo_ball_count != 0 && busyo_ball_on == 0) {
													busyo_ball_last_index = grab_ball_array[i];
												}
											}
											
											// During fever, from the second release on, each ball
											// whose fever_ball_array entry equals this chain
											// position i is removed as well. The first release
											// after fever starts only sets game_fever_first.
											if(game_fever == 1 && game_fever_first == 1) {
												for(x = 0; x < BALL_MAX; x++) {
													if(fever_ball_array[x] != -1) {
														if(i == fever_ball_array[x]) {
															setFlyOff2Mark(x, 0);
															setBallStatus(BALL_OFF, x, ball_keep_off_timer, 0);
														}
													}
												}
											}
										}
										
										
										if(game_fever == 1 && game_fever_first == 0) {
											game_fever_first = 1;
										}
									}
									else {
										// A chain too short to remove anything only has its coin
										// marks cleared.
										removeCoinMark();
									}
									
									
									resetFeverBalls();
									
									grab_ball_count = 0;
								}
								
								
								
								// ======================================================
								y = 0;
								
								if(data_tuto_state == 0 || data_tuto_state == 4) {
									if(tuto_step != 100) {
										y = 1;
									}
								}
								
								
								if(data_tuto_state == 0 && tuto_step == 8) {
									y = 0;
								}
								
								// ============================
								
								
								if(y == 0) {
									if(checkInput(InputCode.INPUT_BUTTON_RESET) && !game_time_up) {
										busyo_ball_on = 0;
										busyo_ball_last_index = -1;
										
										for(i = 0; i < BALL_MAX; i++) {
											// Reset sends every waiting, free or attacking ball
											// back to BALL_WAIT and clears the busyo state.
											if(ball_status[i] == BALL_WAIT || ball_status[i] == BALL_FREE || ball_status[i] == BALL_ATTACK) {
												setBallStatus(BALL_WAIT, i, -1f, 0);
											}
										}
										
										
										if(data_tuto_state == 0 && tuto_step == 8) {
											tuto_step++;
											
											((TextMesh)objectTutoGameBase.transform.FindChild("anim/tuto_window/text").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_DATA_TUTO[9];
											setTutoWindowCollider(0);
											
											
											((Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation)))["tuto_down"].speed = 1f;
											((Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation)))["tuto_down"].time = 0;
											((Animation)objectTutoGameBase.transform.FindChild("anim").GetComponent(typeof(Animation))).Play("tuto_down");
											
											
											float_buffer_0 = -1000f;
											
											position_buffer_0 = objectTutoFingerBase.transform.position;
											
											position_buffer_0.x = float_buffer_0;
											
											objectTutoFingerBase.transform.position = position_buffer_0;
										}
									}
									
									
									if(checkInput(InputCode.INPUT_BUTTON_PAUSE) && !game_time_up) {
										soundCode.pauseSE(true);
										soundCode.stopBGM();
										
										BallCode.stopper = true;
										
										windowCode.setWindow(WindowCode.WINDOW_PAUSE, 0, false);
										
										ad_push_pause_count++;
										// An ad is shown on every third pause.
										if(ad_push_pause_count >= 3) {
											ad_push_pause_count = 0;
											IMobileSdkAdsUnityPlugin.show(IMOBILE_SPOT_ID_2);
										}
									}
									
									// force_pause opens the pause window like the button, without
									// the ad. It is cleared at the end of every STATE_GAME frame,
									// so a request is honoured only when this play code runs in
									// the same frame.
									if(force_pause && !game_time_up) {
										force_pause = false;
										
										soundCode.pauseSE(true);
										soundCode.stopBGM();
										
										BallCode.stopper = true;
										
										windowCode.setWindow(WindowCode.WINDOW_PAUSE, 0, false);
									}
								}
								break;
							
							case 5 :
								// The enemy keeps updating; scoring waits until enemy_new_timer is
								// 0, and this return also skips the force_pause reset.
								updateEnemy();
								if(enemy_new_timer != 0) {
									return;
								}
								
								if(checkWaitTimer()) {
									game_score_keep = game_score;
									
									// Level bonus is score × (level + 0.2) / 200, truncated.
									// Example: score 10000 at level 4 gives 210, so the score
									// becomes 10210 while game_score_keep keeps 10000.
									game_level_bonus = (int)(UnityBuiltins.parseFloat(game_score) * (UnityBuiltins.parseFloat(data_player_level) + 0.2f) / 200f);
									game_score += game_level_bonus;
									
									
									// Exp is 10% of the final score, truncated, and 10% more with
									// the exp item. Example: 10210 gives 1021, or 1123 with the
									// item.
									if(item_exp) {
										game_exp = (int)(UnityBuiltins.parseFloat(game_score) * 0.1f);
										
										float_buffer_0 = game_exp;
										float_buffer_0 *= 1.1f;
										
										game_exp = (int)float_buffer_0;
									}
									else {
										game_exp = (int)(UnityBuiltins.parseFloat(game_score) * 0.1f);
									}
									
									
									// transaction_state_main 2 tags this change as the end of a
									// game; the gacha entries use 1 and the tutorial start uses 0.
									setChangeState(STATE_MAIN);
									transaction_state_main = 2;
								}
								break;
						}
					}
					
					
					force_pause = false;
					break;
				
				
				
				
				case STATE_GACHA : // ========================================================================
					windowCode.updateWindow();
					
					
					if(!WindowCode.window_close) {
						// Closing the drawn member returns to the main menu, except in tutorial
						// state 4, set by the free tutorial draw, where help 2 comes first.
						if(WindowCode.window_state == WindowCode.WINDOW_MEMBER && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							objectGachaBase.SetActive(false);
							windowCode.closeWindow();
							
							if(data_tuto_state == 4) {
                                windowCode.setWindow(WindowCode.WINDOW_HELP2, 0, false);
                            } else {
                                setChangeState(STATE_MAIN);
                            }
						}
						
						if(WindowCode.window_state == WindowCode.WINDOW_GACHA_GET_GOLDS && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							objectGachaBase.SetActive(false);
							windowCode.closeWindow();
							
							setChangeState(STATE_MAIN);
						}
                        
                        if(WindowCode.window_state == WindowCode.WINDOW_HELP2 && checkInput(InputCode.INPUT_BUTTON_CLOSE)) {
							soundCode.playSE(6, false);
							
							windowCode.closeWindow();
							
							setChangeState(STATE_MAIN);
						}
					}
					
					
					
					
					if(WindowCode.window_state == WindowCode.WINDOW_NULL) {
						switch(sub_state) {
							case 0 :
								// The coin gacha (type 0) gives coins instead of a member when
								// TABLE_GACHA_NORMAL_OR_COIN is above the 0 to 100 roll, so that
								// value acts as the percent chance of coins. The gold gacha and
								// any draw before the tutorial ends always give a member.
								if(gacha_type == 0) {
									if(!(DataCode.TABLE_GACHA_NORMAL_OR_COIN <= Random.Range(0f, 100f))) {
										gacha_normal_get_type = 1;
									}
									else {
										gacha_normal_get_type = 0;
									}
								}
								else {
									gacha_normal_get_type = 0;
								}
								
								
                                if(data_tuto_state != 100) {
                                    gacha_normal_get_type = 0;
                                }
                                
								
								if(gacha_normal_get_type == 0) {
									// Member draw: weights come from the normal or special table,
									// one per member over MEMBER_MAX entries. The roll is uniform
									// over the weight total, and the cumulative walk picks the
									// member whose range holds it.
									float_buffer_0_array = new float[MEMBER_MAX];
									
									
									if(gacha_type == 0) {
										float_buffer_0_array = DataCode.TABLE_GACHA_NORMAL;
									}
									
									if(gacha_type == 1) {
										float_buffer_0_array = DataCode.TABLE_GACHA_SPECIAL;
									}
									
									
									float_buffer_0 = 0;
									
									for(i = 0; i < MEMBER_MAX; i++) {
										float_buffer_0 += float_buffer_0_array[i];
									}
									
									
									float_buffer_1 = 0;
									float_buffer_1 = Random.Range(0f, float_buffer_0);
									
									int_buffer_0 = 0;
									float_buffer_2 = 0;
									
									for(i = 0; i < MEMBER_MAX; i++) {
										if(float_buffer_1 >= float_buffer_2 && 
										   float_buffer_1 < float_buffer_2 + float_buffer_0_array[i]) {
											int_buffer_0 = i;
											break;
										}
										
										float_buffer_2 += float_buffer_0_array[i];
									}
									
									
									// The tutorial draw (state 3) is free. It picks one of members
									// 0 to 4 (Random.Range with int bounds excludes the 5), places
									// it in leader slot 0 and moves the tutorial to state 4.
									if(data_tuto_state == 3) {
										data_tuto_state = 4;
										tuto_step = 0;
										
										member_list_selected = Random.Range(0, 5);
										
										data_leader_chara[0] = member_list_selected;
									}
									else {
										member_list_selected = int_buffer_0;
										
										// Paid draws are charged here, after the pick, and set
										// data_sync.
										if(gacha_type == 0) {
											item_num = DataCode.TABLE_TRY_GACHA_COIN;
											
											data_player_coin -= item_num;
											historyMinusCoin(item_num);
										}
										
										if(gacha_type == 1) {
											item_num = DataCode.TABLE_TRY_GACHA_GOLD;
											
											data_player_gold -= item_num;
											historyMinusGold(item_num);
										}
										
										data_sync = 1;
									}
									
									// Each draw unlocks the member and raises its plus count by
									// one, to a maximum of 11.
									data_member_unlock[member_list_selected] = 1;
									
									data_member_plus[member_list_selected] = data_member_plus[member_list_selected] + 1;
									
									if(data_member_plus[member_list_selected] >= 11) {
										data_member_plus[member_list_selected] = 11;
									}
									
									
									spriterenderer_buffer_0 = (SpriteRenderer)objectGachaBase.transform.FindChild("content/anim3/member").GetComponent(typeof(SpriteRenderer));
									
									// The previous card sprite is unloaded before the drawn card
									// is loaded from Resources by index; member 7, for example,
									// loads Sprites/cards/card7.
									Resources.UnloadAsset(spriterenderer_buffer_0.sprite);
									
									spriterenderer_buffer_0.sprite = null;
									
									spriterenderer_buffer_0.sprite = (Sprite)Resources.Load("Sprites/cards/card" + member_list_selected, typeof(Sprite));
									
									
									sub_state = 10;
								}
								
								
								if(gacha_normal_get_type == 1) {
									item_num = DataCode.TABLE_TRY_GACHA_COIN;
									
									data_player_coin -= item_num;
									historyMinusCoin(item_num);
									data_sync = 1;
									
									// Coin prize: five tiers weighted 30, 25, 10, 5 and 0.5 out of
									// 70.5. Example: a roll of 58 passes 30 and 55 and lands in
									// the third range, 55 to 65, giving 10000 coins.
									float_buffer_0_array = new float[5];
									
									float_buffer_0_array[0] = 30f;
									float_buffer_0_array[1] = 25f;
									float_buffer_0_array[2] = 10f;
									float_buffer_0_array[3] = 5f;
									float_buffer_0_array[4] = 0.5f;
									
									
									float_buffer_1 = 0;
									
									for(i = 0; i < 5; i++) {
										float_buffer_1 += float_buffer_0_array[i];
									}
									
									
									float_buffer_2 = 0;
									float_buffer_2 = Random.Range(0f, float_buffer_1);
									
									int_buffer_0 = 0;
									float_buffer_3 = 0;
									
									for(i = 0; i < 5; i++) {
										if(float_buffer_2 >= float_buffer_3 && float_buffer_2 < float_buffer_3 + float_buffer_0_array[i]) {
											int_buffer_0 = i;
											break;
										}
										
										float_buffer_3 += float_buffer_0_array[i];
									}
									
									
									coin_num = int_buffer_0;
									
									// The tiers pay 1000, 5000, 10000, 20000 and 30000 coins,
									// capped at PLAYER_COIN_MAX; prizes of 10000 and up use the
									// second icon.
									switch(coin_num) {
										case 0 :
											gacha_normal_get_coin = 1000;
											break;
										
										case 1 :
											gacha_normal_get_coin = 5000;
											break;
										
										case 2 :
											gacha_normal_get_coin = 10000;
											break;
										
										case 3 :
											gacha_normal_get_coin = 20000;
											break;
										
										case 4 :
											gacha_normal_get_coin = 30000;
											break;
									}
									
									data_player_coin += gacha_normal_get_coin;
									data_history_get_coin += gacha_normal_get_coin;
									
									if(data_player_coin > PLAYER_COIN_MAX) {
										data_player_coin = PLAYER_COIN_MAX;
									}
									
									data_sync = 1;
									
									
									spriterenderer_buffer_0 = (SpriteRenderer)objectGachaBase.transform.FindChild("content/anim3/member").GetComponent(typeof(SpriteRenderer));
									
									Resources.UnloadAsset(spriterenderer_buffer_0.sprite);
									
									spriterenderer_buffer_0.sprite = null;
									
									
									if(gacha_normal_get_coin < 10000) {
										spriterenderer_buffer_0.sprite = (Sprite)Resources.Load("Sprites/golds/gacha_coin_get_icon0", typeof(Sprite));
									}
									else {
										spriterenderer_buffer_0.sprite = (Sprite)Resources.Load("Sprites/golds/gacha_coin_get_icon1", typeof(Sprite));
									}
									
									
									sub_state = 10;
								}
								
								// The outcome is saved before any animation plays, so the charge
								// and the prize stand however the reveal ends.
								saveData();
								break;
							
                            
							// Reveal sequence: each sub_state waits out wait_timer, plays its
							// animation and sound and sets the next delay, and sub_state 12 waits
							// for the finger to lift.
							case 10 :
								if(checkWaitTimer()) {
									soundCode.playSE(8, false);
									
									((Animation)objectGachaBase.transform.FindChild("content/anim0").GetComponent(typeof(Animation)))["sword_in"].speed = 1f;
									((Animation)objectGachaBase.transform.FindChild("content/anim0").GetComponent(typeof(Animation)))["sword_in"].time = 0;
									((Animation)objectGachaBase.transform.FindChild("content/anim0").GetComponent(typeof(Animation))).Play("sword_in");
									
									
									sub_state = 11;
									wait_timer = 1f;
								}
								break;
							
							case 11 :
								if(checkWaitTimer()) {
									((Animation)objectGachaBase.transform.FindChild("content/button_touch").GetComponent(typeof(Animation))).Play();
									
									sub_state = 12;
								}
								break;
							
							case 12 :
								if(checkInput(InputCode.INPUT_UP)) {
									soundCode.playSE(9, false);
									
									((Animation)objectGachaBase.transform.FindChild("content/button_touch").GetComponent(typeof(Animation)))["scale_off"].speed = 1f;
									((Animation)objectGachaBase.transform.FindChild("content/button_touch").GetComponent(typeof(Animation)))["scale_off"].time = 0;
									((Animation)objectGachaBase.transform.FindChild("content/button_touch").GetComponent(typeof(Animation))).Play("scale_off");
									
									((Animation)objectGachaBase.transform.FindChild("content/anim0").GetComponent(typeof(Animation)))["sword_open"].speed = 1f;
									((Animation)objectGachaBase.transform.FindChild("content/anim0").GetComponent(typeof(Animation)))["sword_open"].time = 0;
									((Animation)objectGachaBase.transform.FindChild("content/anim0").GetComponent(typeof(Animation))).Play("sword_open");
									
									((ParticleSystem)objectGachaBase.transform.FindChild("content/anim1/light").GetComponent(typeof(ParticleSystem))).Play();
									
									
									// The gold gacha adds an extra particle effect when the sword
									// opens.
									if(gacha_type == 1) {
										((ParticleSystem)objectGachaBase.transform.FindChild("content/effectSwordOpen").GetComponent(typeof(ParticleSystem))).Play();
									}
									
									
									sub_state = 13;
									wait_timer = 1f;
								}
								break;
							
							case 13 :
								if(checkWaitTimer()) {
									soundCode.playSE(10, false);
									
									sub_state = 14;
									wait_timer = 0.75f;
								}
								break;
							
							case 14 :
								if(checkWaitTimer()) {
									soundCode.playSE(11, false);
									
									((Animation)objectGachaBase.transform.FindChild("content/anim2").GetComponent(typeof(Animation)))["sword_white_ring"].speed = 1f;
									((Animation)objectGachaBase.transform.FindChild("content/anim2").GetComponent(typeof(Animation)))["sword_white_ring"].time = 0;
									((Animation)objectGachaBase.transform.FindChild("content/anim2").GetComponent(typeof(Animation))).Play("sword_white_ring");
									
									((ParticleSystem)objectGachaBase.transform.FindChild("content/anim2/all_light").GetComponent(typeof(ParticleSystem))).Play();

									sub_state = 15;
									wait_timer = 1.25f;
								}
								break;
							
							case 15 :
								if(checkWaitTimer()) {
									if(gacha_normal_get_type == 0) {
										// The card's x position and zoom animation come from
										// per-member tables; coin prizes always use the first
										// animation.
										float_buffer_0 = DataCode.TABLE_GACHA_CARD_X_POS[member_list_selected];
										
										position_buffer_0 = objectGachaBase.transform.FindChild("content/anim3").gameObject.transform.localPosition;
										
										position_buffer_0.x = float_buffer_0;
										
										objectGachaBase.transform.FindChild("content/anim3").gameObject.transform.localPosition = position_buffer_0;
										
										
										
										if(DataCode.TABLE_GACHA_CARD_ZOOM_TYPE[member_list_selected] == 0) {
											((Animation)objectGachaBase.transform.FindChild("content/anim3").GetComponent(typeof(Animation)))["sword_member"].speed = 1f;
											((Animation)objectGachaBase.transform.FindChild("content/anim3").GetComponent(typeof(Animation)))["sword_member"].time = 0;
											((Animation)objectGachaBase.transform.FindChild("content/anim3").GetComponent(typeof(Animation))).Play("sword_member");
										}
										
										if(DataCode.TABLE_GACHA_CARD_ZOOM_TYPE[member_list_selected] == 1) {
											((Animation)objectGachaBase.transform.FindChild("content/anim3").GetComponent(typeof(Animation)))["sword_member2"].speed = 1f;
											((Animation)objectGachaBase.transform.FindChild("content/anim3").GetComponent(typeof(Animation)))["sword_member2"].time = 0;
											((Animation)objectGachaBase.transform.FindChild("content/anim3").GetComponent(typeof(Animation))).Play("sword_member2");
										}
									}
									else {
										((Animation)objectGachaBase.transform.FindChild("content/anim3").GetComponent(typeof(Animation)))["sword_member"].speed = 1f;
										((Animation)objectGachaBase.transform.FindChild("content/anim3").GetComponent(typeof(Animation)))["sword_member"].time = 0;
										((Animation)objectGachaBase.transform.FindChild("content/anim3").GetComponent(typeof(Animation))).Play("sword_member");
									}
									
									
									soundCode.playSE(7, false);
									
									sub_state = 16;
									wait_timer = 2f;
								}
								break;
							
							case 16 :
								// The sequence ends by opening the member window or the coin
								// window; closing that window leaves the gacha screen.
								if(checkWaitTimer()) {
									if(gacha_normal_get_type == 0) {
										windowCode.setWindow(WindowCode.WINDOW_MEMBER, 0, false);
									}
									
									if(gacha_normal_get_type == 1) {
										windowCode.setWindow(WindowCode.WINDOW_GACHA_GET_GOLDS, 0, false);
									}
								}
								break;
						}
					}
					break;
				
				
				
				
				// Tutorial start waits on the timer, then enters the game screen with
				// transaction_state_main 0.
				case STATE_TUTO_START : // ========================================================================
					switch(sub_state) {
						case 0 :
							if(checkWaitTimer()) {
								setChangeState(STATE_GAME);
								transaction_state_main = 0;
							}
							break;
					}
					break;
			}
		}
	}
}
