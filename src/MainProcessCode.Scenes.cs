/*
 * Handles scene changes and a few app-level hooks for the main process. setChangeState records the
 * target state and starts a fade-out, and updateChangeState counts down 0.5 seconds using
 * Time.deltaTime. When the countdown ends, it closes the window, forces garbage collection, runs
 * the matching init method and plays the fade-in. Each init method first calls destroyAll, which
 * tears down every scene's objects, then sets main_state, sub_state and wait_timer and
 * instantiates its own prefabs. Other helpers here handle pause and quit, a one-second tick, the
 * life display and the timed wait before switching to the game.
 */
using UnityEngine;
public partial class MainProcessCode : MonoBehaviour{

	// ここにプロセスのルーチンを入れていく

	// ポーズ（ポーズ、サスペンド）
	public virtual void OnApplicationPause(bool pauseStatus){
		// A suspend only raises force_pause. On resume, suspend_time is derived from
		// realtimeSinceStartup minus suspend_start_time, and sound effects are unpaused only while
		// some state is set.
		if(pauseStatus){
			Debug.Log("OnApplicationPause is Suspend!");

			force_pause = true;

		}else{
			Debug.Log("OnApplicationPause is Resume!");

			// サスペンドの時間を計測し終了

			suspend_time = Time.realtimeSinceStartup - suspend_start_time;
			
			// 主にゲーム中以外はBGMを再生

			if(main_state != STATE_NULL){
				soundCode.pauseSE(false);
			}
		}
	}

	// 終了
	public virtual void OnApplicationQuit(){

		// データを保存する
		
		saveData();
	}
	
	// 各ステートの始まりと終わり
	
	// 状態が変わる前と終わったあとの関数がある
	
	// 状態が変わる前
	public virtual void setChangeState(int state){
		
		// The fade overlay is created once and kept. destroyAll never destroys objectFadeBase, so
		// it outlives every scene change.
		Animation anim = null;
		
		// フェードさせる
		
		if(objectFadeBase == null)
			objectFadeBase = Instantiate(prefabFadeBase) as GameObject;
		
		anim =
			(Animation)objectFadeBase.
				transform.
				FindChild("anim").
			GetComponent(typeof(Animation));

		// Resetting speed and time rewinds fade_out, so it plays from its first frame even if an
		// earlier fade was still running.
		anim["fade_out"].speed = 1;
		anim["fade_out"].time = 0;

		anim.Play("fade_out");
		
		// A non-null change_state is what arms updateChangeState. The 0.5 second timer is how long
		// the fade-out runs before the scene is swapped.
		change_state = state;
		change_state_timer = 0.5f;// フェードインスピード
		
	}
	
	/// <summary>
	/// Returns true on every call while a transition is pending, including the call that performs
	/// the switch, and false otherwise. At 60 fps, deltaTime is about 0.0167, so the 0.5 timer
	/// reaches zero after about 30 calls.
	/// </summary>
	public virtual bool updateChangeState(){
		
		bool answer = false;
		
		Animation anim = null;
		
		if(change_state != STATE_NULL){
			
			// 状態移行時には戻り値を返す
			
			answer = true;
			
			change_state_timer -= (Time.deltaTime * 1);
			
			if(change_state_timer <= 0){
				
				// ウィンドウ消去
				
				windowCode.destroyWindow();
				
				// 今まで使用していたメモリを解放（セーブは通信時にたまに行うかボタン操作的な場所に置いておく）
				
				System.GC.Collect();
				// Collecting, waiting for finalizers, then collecting again lets the second pass
				// reclaim objects that were released by finalizers run after the first pass.
				System.GC.WaitForPendingFinalizers();
				System.GC.Collect();
				
				// ステートの移行
				
				switch(change_state){
					
				// A change_state with no case here gets no init call, but the fade-in still plays
				// and the transition is still cleared.
				case STATE_INTRO:
				
					initIntro();
				
					break;
					
				case STATE_MAIN:
				
					initMain();
				
					break;
					
				case STATE_GAME:
				
					initGame();
				
					break;
					
				case STATE_GACHA:
					
					initGacha();
					
					break;
					
				case STATE_TUTO_START:
					
					initTutoStart();
					
					break;

				}
				
				// This relies on objectFadeBase having been created by setChangeState, which
				// always precedes a transition started through it.
				anim =
					(Animation)objectFadeBase.
						transform.
						FindChild("anim").
					GetComponent(typeof(Animation));
					
				anim["fade_in"].speed = 1;
				anim["fade_in"].time = 0;
					
				anim.Play("fade_in");
				
				// Clearing change_state ends the transition, so the next call returns false and
				// leaves the timer alone.
				change_state = STATE_NULL;
				
			}
			
		}
		
		return answer;
		
	}

	public virtual void initIntro(){
		
		
		// destroyAll runs every scene's destroy method, including this one, so an init never
		// stacks a second copy of its prefabs on top of the old scene.
		destroyAll();
		
		// ミュートでないならBGMを再生

			soundCode.playBGM(0,true);
			
		// sub_state and wait_timer restart the scene's own step sequence from zero.
		main_state = STATE_INTRO;
		sub_state = 0;
		
		wait_timer = 0;
			
		objectIntroBase = Instantiate(prefabIntroBase) as GameObject;

	}
	
	public virtual void destroyIntro(){
		
		Destroy(objectIntroBase);
			
		objectIntroBase = null;
			
	}

	// メイン------------------------------------------
	
	public virtual void initMain(){
						
		
		
		destroyAll();
		
		// ミュートでないならBGMを再生
			
			soundCode.playBGM(1,true);
			
		main_state = STATE_MAIN;
		sub_state = 0;
		
		wait_timer = 0;
			
		data_sync = 1;
			
		// Clears any pending wait-to-game countdown, so updateWaitToGame cannot switch to the game
		// from a freshly built main scene.
		resetWaitToGame();
			
		objectMainBase = Instantiate(prefabMainBase) as GameObject;
		objectMainHeaderBase = Instantiate(prefabMainHeaderBase) as GameObject;

		// These header references point into objectMainHeaderBase and stay valid only until
		// destroyMain destroys that object.
		textMeshHeaderCoin = 
			(TextMesh)objectMainHeaderBase.
				transform.
				FindChild("anim/topHeader/coin").
			GetComponent(typeof(TextMesh));

		textMeshHeaderLv =
			(TextMesh)objectMainHeaderBase.
				transform.
				FindChild("anim/topHeader/level").
			GetComponent(typeof(TextMesh));

		textMeshHeaderPercent =
			(TextMesh)objectMainHeaderBase.
				transform.
				FindChild("anim/topHeader/exp").
			GetComponent(typeof(TextMesh));

		sliderHeader = 
			(UnityEngine.UI.Slider)objectMainHeaderBase.
				transform.
				FindChild("anim/topHeader/Canvas/Slider").
			GetComponent(typeof(UnityEngine.UI.Slider));

		setActiveMain(true);
		
		// 入力を遷移させるマネージャ

		useTransactionStateMain();
		
		// The main scene sets input pass 0, while initGame sets pass 1.
		InputCode.setPass(0);
		
	}
	
	public virtual void destroyMain(){
		
		Destroy(objectMainBase);
		objectMainBase = null;
					
		Destroy(objectMainHeaderBase);
		objectMainHeaderBase = null;
				
	}
	
	// ゲーム -----------------------------------------------------

	// ゲームで使われる変数の初期化
	
	public virtual void initGame(){

		// Comparing item_time with sw is the same as testing item_time for true.
		bool sw = true;

		int i = 0;


		SpriteRenderer sr = null;

		destroyAll();
			
		// The game scene stops BGM instead of starting a track, unlike the other scenes.
		soundCode.stopBGM();
		
		windowCode.destroyWindow();
			
		// ゲーム初期化の前に
		
		main_state = STATE_GAME;
		sub_state = 0;
		
		wait_timer = 0;
		
		// ボールが落ちる速度
		
		game_ball_down_speed = 0;
		
		game_ball_down_slow_timer = 0.5f;
		game_ball_down_slow = BALL_DOWN_SPEED;
		
		// 各クラスのオブジェクトを作る
		
		objectGameBase = Instantiate(prefabGameBase) as GameObject;
		
		objectEffectAttackBase = Instantiate(prefabEffectAttackBase) as GameObject;
		objectEffectDeadBase = Instantiate(prefabEffectDeadBase) as GameObject;
		objectEffectEnemyAttackBase = Instantiate(prefabEffectEnemyAttackBase) as GameObject;
		objectEffectEnemyAttackBeamBase = Instantiate(prefabEffectEnemyAttackBeamBase) as GameObject;
		objectEffectArashiBase = Instantiate(prefabEffectArashiBase) as GameObject;
		objectEffectRainBase = Instantiate(prefabEffectRainBase) as GameObject;

		// The tutorial finger is created only for tutorial states 0 and 4. It starts parked at x =
		// -1000, off to the side of the board.
		if((data_tuto_state == 0) ||
		   (data_tuto_state == 4)){// 指を表示
			objectTutoGameBase = Instantiate(prefabTutoGameBase) as GameObject;

			objectTutoFingerBase = Instantiate(prefabTutoFingerBase) as GameObject;


			Vector3 tv = objectTutoFingerBase.transform.position;

			tv.x = -1000;
		
			objectTutoFingerBase.transform.position = tv;
		}
		
		i = 0;

		// Ten damage-number objects are pooled at x = 1000, and each slot in damage_num_array
		// starts at -1.
		for(i = 0;i < 10;i++){

			objectDamageNumBase[i] = Instantiate(prefabDamageNumBase) as GameObject;

						
			Vector3 zv = objectDamageNumBase[i].transform.position;
			zv.x = 1000;
			objectDamageNumBase[i].transform.position = zv;
			
			damage_num_array[i] = -1;
			
			damage_num_timer = 0;
			damage_num_use_object_count = 0;
			damage_num_anim_end_timer = 0;
			
		}
		
		textMeshTime = 
			(TextMesh)objectGameBase.transform.
				FindChild("anim/text_time").
			GetComponent(typeof(TextMesh));

		textMeshCoin = 
			(TextMesh)objectGameBase.transform.
				FindChild("anim/text_coin").
			GetComponent(typeof(TextMesh));
		
		// Panels anim2, anim3, anim4, anim5 and anim7, plus the enemy and its HP display, all
		// start hidden.
		objectGameBase.transform.
			FindChild("anim/anim2").
		gameObject.SetActive(false);

		objectGameBase.transform.
			FindChild("anim/anim3").
		gameObject.SetActive(false);

		objectGameBase.transform.
			FindChild("anim/anim4").
		gameObject.SetActive(false);
		
		objectGameBase.transform.
			FindChild("anim/anim5").
		gameObject.SetActive(false);

		objectGameBase.transform.
			FindChild("anim/anim7").
		gameObject.SetActive(false);

		objectGameBase.transform.
			FindChild("anim/enemy_base/anim_enemy").
		gameObject.SetActive(false);

		objectGameBase.transform.
			FindChild("anim/enemy_hp").
		gameObject.SetActive(false);
		
		// ゲームバック
		
		srComboLine[0] =
			(SpriteRenderer)objectGameBase.transform.
				FindChild("anim/anim1/game_back/line0").
			GetComponent(typeof(SpriteRenderer));
		
		srComboLine[1] =
			(SpriteRenderer)objectGameBase.transform.
				FindChild("anim/anim1/game_back/line1").
			GetComponent(typeof(SpriteRenderer));
		
		srComboLine[2] =
			(SpriteRenderer)objectGameBase.transform.
				FindChild("anim/anim1/game_back/line2").
			GetComponent(typeof(SpriteRenderer));
		
		srComboLine[3] =
			(SpriteRenderer)objectGameBase.transform.
				FindChild("anim/anim1/game_back/line3").
			GetComponent(typeof(SpriteRenderer));
		
		srComboLine[4] =
			(SpriteRenderer)objectGameBase.transform.
				FindChild("anim/anim1/game_back/line4").
			GetComponent(typeof(SpriteRenderer));
		
		srComboLine[5] =
			(SpriteRenderer)objectGameBase.transform.
				FindChild("anim/anim1/game_back/line5").
			GetComponent(typeof(SpriteRenderer));

		// 一旦全部非表示にしてから選んだ武将を表示する
						
		objectGameBase.transform.
				FindChild("anim/members/member_anim0").
				gameObject.SetActive(false);
						
		// Hiding all three slots first means a slot left over from the prefab's default never
		// shows when fewer leaders are chosen.
		objectGameBase.transform.
				FindChild("anim/members/member_anim1").
				gameObject.SetActive(false);

		objectGameBase.transform.
				FindChild("anim/members/member_anim2").
				gameObject.SetActive(false);

		// どの武将にするかはデータフラグをみて最大３人選ぶ
						
		int member_use_count = 0;
						
		i = 0;
						
		// Chosen leaders are packed into the front slots. For example, data_leader_chara {-1, 4,
		// 7} shows thumbnail 4 in member_anim0 and thumbnail 7 in member_anim1, leaves
		// member_anim2 hidden, and sets member_use_count to 2.
		for(i = 0;i < 3;i++){// -1以外は使われている武将
				
			if(data_leader_chara[i] != -1){
					
				objectGameBase.transform.
						FindChild("anim/members/member_anim"+member_use_count).
					gameObject.SetActive(true);
					
				sr = 
					(SpriteRenderer)objectGameBase.transform.
						FindChild("anim/members/member_anim"+member_use_count).
					GetComponent(typeof(SpriteRenderer));
					
				sr.sprite = tumbernailSprite[data_leader_chara[i]];
					
				member_use_count++;
					
			}
						
		}
						
		// The next_member indicator is hidden when fewer than two leaders are chosen.
		if((member_use_count == 0) ||
		   (member_use_count == 1)){
			objectGameBase.transform.
					FindChild("anim/next_member").
				gameObject.SetActive(false);

		}						

		// ボールを投げる配列を作る
		busyo_ball_array[0] = -1;
		busyo_ball_array[1] = -1;
		busyo_ball_array[2] = -1;
		
		int next_use_busyo_size = 0;

		i = 0;
		// Uses the same packing as the member slots. The example above gives busyo_ball_array {4,
		// 7, -1} and busyo_ball_count 2.
		for(i = 0;i < 3;i++){// -1以外は使われている武将
			
			if(data_leader_chara[i] != -1){
				
				busyo_ball_array[next_use_busyo_size] = data_leader_chara[i];

				next_use_busyo_size++;
			}
			
		}
		busyo_ball_use_index = 0;
		busyo_ball_count = next_use_busyo_size;
		busyo_ball_on = 0;
		busyo_ball_last_index = -1;

		busyo_ball_off_on = 0;
		busyo_ball_off_index = 0;
		busyo_ball_off_timer = 0;
		
		// ゲーム中の変数の初期化
						
		if(item_time == sw){

			// With item_time set, the round lasts 65 seconds instead of FULL_GAME_TIME.
			game_timer = 65;

		}else{

			game_timer = FULL_GAME_TIME;

		}
			
		// parseInt drops the fractional part, so the time text shows whole seconds only.
		textMeshTime.text = ""+UnityScript.Lang.UnityBuiltins.parseInt(game_timer);
			
		game_time_up = false;
		
		game_bonus = false;
		
		game_bomb = false;
		game_bomb_index = -1;
		
		game_ten_count[9] = 0;
		game_ten_count[8] = 0;
		game_ten_count[7] = 0;
		game_ten_count[6] = 0;
		game_ten_count[5] = 0;
		game_ten_count[4] = 0;
		game_ten_count[3] = 0;
		game_ten_count[2] = 0;
		game_ten_count[1] = 0;
		game_ten_count[0] = 0;
		
		game_coin = 0;
		game_score = 0;
		
		game_score_keep = 0;
		game_level_bonus = 0;
		game_exp = 0;
		
		game_combo = 0;
		
		game_combo_timer = 0;
		
		game_combo_offset_count = 0;
		
		game_combo_max = 0;
		
		game_fever = 0;
		
		game_fever_first = 0;
		
		game_fever_timer = 0;

		// キップライン

		game_keep_line = false;
		
		// 背景変更
		
		change_back_count = 0;
		change_back_timer = 0;
		
		enemy_attack_timer = 3;
		enemy_attack_flag = false;
		enemy_attack_beam_on = 0;
		
			// Grab state, the zoomed ball and fever balls are cleared so nothing carries over from
			// an earlier round.
			for(i = 0;i < BALL_MAX;i++)
				grab_ball_array[i] = 0;
			
			grab_ball_count = 0;
			
			zoom_ball_index = -1;
			
			resetFeverBalls();
		
		// ゲーム盤の初期化
		
		for(i = 0;i < BALL_MAX;i++){
				
			ball_status[i] = BALL_NULL;
			ball_type[i] = 0;
			ball_timer[i] = 0;
			ball_change[i] = 0;
			ball_line[i] = i / 6;
				
		}
		
		for(i = 0;i < BALL_MAX;i++){
			
			// Each ball's name and its BallCode.index both carry i, which ties the instance back
			// to its slot in the ball arrays.
			objectBallBase[i] = Instantiate(prefabBallBase) as GameObject;
			
			(objectBallBase[i]).name = "BUTTON_BALL_"+i;
				
			srBallDefault[i] =
				(SpriteRenderer)objectBallBase[i].
					transform.
					FindChild("anim0/default").
				GetComponent(typeof(SpriteRenderer));
				
			srBallSelected[i] =
				(SpriteRenderer)objectBallBase[i].
					transform.
					FindChild("anim0/selected").
				GetComponent(typeof(SpriteRenderer));
				
				
			Vector3 zv = objectBallBase[i].transform.position;
			zv.x = 1000;
			objectBallBase[i].transform.position = zv;
				
			((BallCode)objectBallBase[i].GetComponent(typeof(BallCode))).index = i;
				
		}
		
		// stopper and limit are static on BallCode, so they are shared by all balls and survive
		// scene destruction. They must be reset here.
		BallCode.stopper = false;
		BallCode.limit = false;
		
		// ボールの接続
		
		for(i = 0;i < BALL_MAX;i++){
			
			// Line and joint objects are pooled, BALL_MAX of each, and parked at x = 1000.
			objectLineBase[i] = Instantiate(prefabLineBase) as GameObject;
				
				
			Vector3 zv = objectLineBase[i].transform.position;
			zv.x = 1000;
			objectLineBase[i].transform.position = zv;
			
		}
		
		for(i = 0;i < BALL_MAX;i++){
			
			objectJointBase[i] = Instantiate(prefabJointBase) as GameObject;
			
				
			Vector3 zv = objectJointBase[i].transform.position;
			zv.x = 1000;
			objectJointBase[i].transform.position = zv;
			
		}
		
		for(i = 0;i < COIN_MAX;i++)// 16で割り切れない数を作る
			objectCoinBase[i] = Instantiate(prefabCoinBase) as GameObject;
		
		resetAllCoin();
		
		for(i = 0;i < FLY_MAX;i++)// 16で割り切れない数を作る
			objectEffectFly[i] = Instantiate(prefabEffectFlyBase) as GameObject;
		
		resetAllFly();

		for(i = 0;i < DELETE_MAX;i++){// 16で割り切れない数を作る

			objectEffectDelete[i] = Instantiate(prefabEffectDeleteBase) as GameObject;
				
				
			Vector3 zv = objectEffectDelete[i].transform.position;
			zv.x = 1000;
			objectEffectDelete[i].transform.position = zv;
			
		}

		resetAllDelete();

		// Every ball is moved to BALL_WAIT only after the ball, line, joint, coin, fly and delete
		// pools exist.
		for(i = 0;i < BALL_MAX;i++)
			setBallStatus(BALL_WAIT,i,-1,0);

		// change_back_count was just set to 0, so each round starts on background 0.
		changeGameBack(change_back_count);

		InputCode.setPass(1);
	}
	
	/// <summary>
	/// Releases the current background asset, then loads "Sprites/game_backs/game_back" plus the
	/// index. For example, index 2 loads game_back2. If no such sprite exists, Resources.Load
	/// returns null and the background stays empty.
	/// </summary>
	public virtual void changeGameBack(int index){
		
		SpriteRenderer sr = null;
		
		// 全部消す

			sr =
				(SpriteRenderer)objectGameBase.
					transform.
					FindChild("anim/anim1/new_back").
				GetComponent(typeof(SpriteRenderer));

			// The previous background is unloaded before the sprite is cleared.
			Resources.UnloadAsset(sr.sprite);
		
			sr.sprite = null;
		
			sr.sprite = Resources.Load("Sprites/game_backs/game_back"+index,typeof(Sprite)) as Sprite;
			
	}
	/// <summary>
	/// Destroys every object initGame created and nulls each field. The tutorial objects are
	/// null-checked because initGame creates them only for certain tutorial states.
	/// </summary>
	public virtual void destroyGame(){

		int i = 0;
		
		Destroy(objectGameBase);
		objectGameBase = null;
			
		Destroy(objectEffectAttackBase);
		objectEffectAttackBase = null;
			
		Destroy(objectEffectDeadBase);
		objectEffectDeadBase = null;
			
		Destroy(objectEffectEnemyAttackBase);
		objectEffectEnemyAttackBase = null;
			
		Destroy(objectEffectEnemyAttackBeamBase);
		objectEffectEnemyAttackBeamBase = null;
			
		Destroy(objectEffectArashiBase);
		objectEffectArashiBase = null;
			
		Destroy(objectEffectRainBase);
		objectEffectRainBase = null;

		for(i= 0;i < 10;i++){	

			Destroy(objectDamageNumBase[i]);
			objectDamageNumBase[i] = null;

		}

		for(i= 0;i < BALL_MAX;i++){
			Destroy(objectBallBase[i]);
			objectBallBase[i] = null;
		}
			
		for(i= 0;i < BALL_MAX;i++){
			Destroy(objectLineBase[i]);
			objectLineBase[i] = null;
		}
			
		for(i= 0;i < BALL_MAX;i++){
			Destroy(objectJointBase[i]);
			objectJointBase[i] = null;
		}
			
		for(i= 0;i < COIN_MAX;i++){	// 21個
			Destroy(objectCoinBase[i]);
			objectCoinBase[i] = null;
		}
		
		for(i= 0;i < FLY_MAX;i++){	// 21個
			Destroy(objectEffectFly[i]);
			objectEffectFly[i] = null;
		}
		
		for(i= 0;i < DELETE_MAX;i++){	// 21個
			Destroy(objectEffectDelete[i]);
			objectEffectDelete[i] = null;
		}

		if(objectTutoGameBase != null)	{
			
			Destroy(objectTutoGameBase);

			objectTutoGameBase = null;

		}

		if(objectTutoFingerBase != null){
			
			Destroy(objectTutoFingerBase);

			objectTutoFingerBase = null;

		}
		
	}

	// 武将召喚場面-----------------------------------------------
	
	public virtual void initGacha(){
		
		
		
		destroyAll();
		
		// ミュートでないならBGMを再生
			
			soundCode.playBGM(0,true);
			
		main_state = STATE_GACHA;
		sub_state = 0;
		
		wait_timer = 0;

		objectGachaBase = Instantiate(prefabGachaBase) as GameObject;
		
	}
	
	public virtual void destroyGacha(){
		
		
		Destroy(objectGachaBase);
		objectGachaBase = null;
		
	}
	
	// チュートリアルスタート場面-----------------------------------------------
	
	public virtual void initTutoStart(){
		
		
		
		destroyAll();
		
		// ミュートでないならBGMを再生
			
			soundCode.playBGM(1,true);
			
		main_state = STATE_TUTO_START;
		sub_state = 0;
		
		wait_timer = 13;// アニメに同期 13
		
		objectTutoStartBase = Instantiate(prefabTutoStartBase) as GameObject;
		
	}
	
	public virtual void destroyTutoStart(){
		
		
		Destroy(objectTutoStartBase);
		objectTutoStartBase = null;
		
	}
	
	/// <summary>
	/// Runs every scene's destroy method regardless of main_state, so each init can call it without
	/// knowing which scene was active.
	/// </summary>
	public virtual void destroyAll(){

		destroyIntro();
		destroyMain();
		destroyGame();
		destroyGacha();
		destroyTutoStart();
		
	}
	
	// 時間計測関連
	
	public virtual bool checkOneSec(){
		
		// Accumulates frame time and subtracts one second when it passes 1, carrying the
		// remainder. For example, one_sec 0.98 plus 0.05 gives 1.03, returns true and leaves 0.03.
		// At most one tick is reported per call.
		bool answer = false;
		
		one_sec += Time.deltaTime * 1;
		
		if(one_sec >= 1.0f){
			
			one_sec = (one_sec - 1.0f);
			
			answer = true;
			
		}
		
		return answer;
		
	}

	// 残りライフ設定

	public virtual void setLife(){


		int i = 0;

		float temp = 0.0f;		// 差

		int tempInt = (int)(temp);

		int h = 0;
		int m = 0;
		int s = 0;

		// temp is how many of the five lives are missing. Dividing by 1 / REPAIR_SPEED scales it
		// by REPAIR_SPEED.
		temp = 5 - data_player_life;	// 差分を計算

		tempInt = (int)(temp / (1 / REPAIR_SPEED));

		// Life flags are updated only while the main scene exists. Flag i is on when
		// data_player_life is at least i + 1, so 3 lives light flag_base0 to flag_base2 and clear
		// flag_base3 and flag_base4.
		if(objectMainBase != null){// ライフ残数表示

			for(i = 0;i < 5;i++){

				if(data_player_life >= i+1){

					((SpriteRenderer)objectMainHeaderBase.transform.FindChild("anim/underHeader/flag_base"+i+"/flag_on").GetComponent(typeof(SpriteRenderer))).enabled = true;

				}else{

					((SpriteRenderer)objectMainHeaderBase.transform.FindChild("anim/underHeader/flag_base"+i+"/flag_on").GetComponent(typeof(SpriteRenderer))).enabled = false;

				}

			}

			// The remainder is shown as minutes and seconds. For example, tempInt 125 gives m = 2
			// and s = 5, shown as "02:05".
			if(tempInt != 0){
				
				tempInt = (int)(tempInt % REPAIR_SPEED);
				
				h = tempInt / 60 / 60;
				m = (tempInt / 60) % 60;
				s = tempInt % 60;
				
				((TextMesh)objectMainHeaderBase.transform.FindChild("anim/underHeader/time").GetComponent(typeof(TextMesh))).text = ""+string.Format("{0:D2}", m)+":"+string.Format("{0:D2}", s);

			}else{
				// ０の場合
				((TextMesh)objectMainHeaderBase.transform.FindChild("anim/underHeader/time").GetComponent(typeof(TextMesh))).text = "00:00";
			}

		}

		// Whether or not the main scene exists, the preparation and result windows get the same
		// tempInt value.
		if(WindowCode.window_state == WindowCode.WINDOW_PREPARATION)
			windowCode.setLifeInPreparationAndResult(tempInt);

		if(WindowCode.window_state == WindowCode.WINDOW_RESULT)
			windowCode.setLifeInPreparationAndResult(tempInt);

	}

	/// <summary>
	/// Arms a 2.5 second countdown that updateWaitToGame consumes.
	/// </summary>
	public virtual void setWaitToGame(){

		wait_to_game = 1;

		wait_to_game_timer = 2.5f;

	}

	public virtual void resetWaitToGame(){

		wait_to_game = 0;

		wait_to_game_timer = 0;

	}

	/// <summary>
	/// While armed, each call advances the life animation in the window and counts down. At zero it
	/// closes the window, starts the fade to the game scene and resets transaction_state_main to 0.
	/// </summary>
	public virtual void updateWaitToGame(){

		if(wait_to_game == 1){

			windowCode.updateLifeMoveInPreparationAndResult();

			wait_to_game_timer -= Time.deltaTime * 1;

			if(wait_to_game_timer <= 0){

				windowCode.closeWindow();

				// ゲームに移行

				setChangeState(STATE_GAME);

				transaction_state_main = 0;

			}

		}

	}
	
}
