/*
 * Draws the per-frame visuals of a ball-linking game: the lines and joints that trace the chain of
 * grabbed balls, three pools of effects (coin, fly, delete), and the enemy card with its HP
 * display. Each effect pool keeps parallel arrays indexed by slot with a status value. A set
 * method claims the first free slot or moves a matching slot to its next state, and the matching
 * update method advances timers by Time.deltaTime and frees slots when they expire. Ball positions
 * are read from objectBallBase through indices in grab_ball_array, coin_index and fly_index.
 * Unused objects are parked at x = 1000 instead of being deactivated.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using UnityEngine.UI;

public partial class MainProcessCode : MonoBehaviour {
    public virtual void updateLine() {
        var i = 0;
        var lineIndex = 0;
        var angle = 0f;
        var distance = 0f;
        for (i = 0; (i < 41); ++i) {
            // The 1 < grab_ball_count test keeps the i + 1 lookup below inside the grabbed range.
            // A single grabbed ball draws no line.
            if (((1 < grab_ball_count) 
                        && (i < (grab_ball_count - 1)))) {
                var ballX = Convert.ToSingle(objectBallBase[grab_ball_array[i]].transform.position.x);
                var linePos = objectLineBase[lineIndex].transform.position;
                linePos.x = ballX;
                objectLineBase[lineIndex].transform.position = linePos;
                var ballY = Convert.ToSingle(objectBallBase[grab_ball_array[i]].transform.position.y);
                linePos = objectLineBase[lineIndex].transform.position;
                linePos.y = ballY;
                objectLineBase[lineIndex].transform.position = linePos;
                // The line's z rotation is the direction from ball i to ball i + 1, in degrees
                // from check2VectorAngle.
                angle = Convert.ToSingle(this.check2VectorAngle(objectBallBase[grab_ball_array[i]].transform.position, objectBallBase[grab_ball_array[(i + 1)]].transform.position));
                var lineAngle = Convert.ToSingle(angle);
                var lineRotation = objectLineBase[lineIndex].transform.eulerAngles;
                lineRotation.z = lineAngle;
                objectLineBase[lineIndex].transform.eulerAngles = lineRotation;
                distance = Vector2.Distance(objectBallBase[grab_ball_array[i]].transform.position, objectBallBase[grab_ball_array[(i + 1)]].transform.position);
                // The x scale grows with the distance between the two balls, so the line sprite
                // stretches to reach the next ball. A distance of 0.5 gives a scale of 0.85.
                var lineLength = (distance * 1.7f);
                var lineScale = objectLineBase[lineIndex].transform.localScale;
                lineScale.x = lineLength;
                objectLineBase[lineIndex].transform.localScale = lineScale;
                // Balls more than 1 unit apart break the chain. Coin marks are removed, fever
                // balls are reset and the grab count is cleared. The break leaves later lines as
                // they were this frame. The next call parks all of them, because grab_ball_count
                // is then 0.
                if ((distance > 1f)) {
                    removeCoinMark();
                    resetFeverBalls();
                    grab_ball_count = 0;
                    break;
                }
            }
            else {
                var hiddenPos = objectLineBase[lineIndex].transform.position;
                hiddenPos.x = 1000;
                objectLineBase[lineIndex].transform.position = hiddenPos;
            }
            lineIndex++;
        }
    }

    /// <summary>
    /// Moves one joint marker onto each grabbed ball and parks the rest. Unlike lines, joints are
    /// shown for every grabbed ball, so a count of 1 still shows joint 0. objectJointBase must hold
    /// at least 41 entries.
    /// </summary>
    public virtual void updateJoint() {
        var i = 0;
        var jointIndex = 0;
        for (i = 0; (i < 41); ++i) {
            if ((i < grab_ball_count)) {
                var ballX = Convert.ToSingle(objectBallBase[grab_ball_array[i]].transform.position.x);
                var jointPos = objectJointBase[jointIndex].transform.position;
                jointPos.x = ballX;
                objectJointBase[jointIndex].transform.position = jointPos;
                var ballY = Convert.ToSingle(objectBallBase[grab_ball_array[i]].transform.position.y);
                jointPos = objectJointBase[jointIndex].transform.position;
                jointPos.y = ballY;
                objectJointBase[jointIndex].transform.position = jointPos;
            }
            else {
                var hiddenPos = objectJointBase[jointIndex].transform.position;
                hiddenPos.x = 1000;
                objectJointBase[jointIndex].transform.position = hiddenPos;
            }
            jointIndex++;
        }
    }

    /// <summary>
    /// Returns every coin slot to COIN_OFF with cleared timer, ball index and SmoothDamp
    /// velocities, and parks its object. It does not stop or rewind coin animations.
    /// </summary>
    public virtual void resetAllCoin() {
        var i = 0;
        for (i = 0; (i < COIN_MAX); ++i) {
            coin_status[i] = COIN_OFF;
            coin_timer[i] = 0;
            coin_index[i] = 0;
            coin_velocity_x[i] = 0;
            coin_velocity_y[i] = 0;
            var coinPos = objectCoinBase[i].transform.position;
            coinPos.x = 1000;
            objectCoinBase[i].transform.position = coinPos;
        }
    }

    /// <summary>
    /// Claims the first COIN_OFF slot, ties it to ball index and places the coin on that ball. If
    /// every slot is in use, nothing happens and no coin appears for that ball.
    /// </summary>
    public virtual void setCoinOff2Mark(int index) {
        var i = 0;
        for (i = 0; (i < COIN_MAX); ++i) {
            if ((coin_status[i] == COIN_OFF)) {
                coin_status[i] = COIN_MARK;
                coin_timer[i] = 0;
                coin_index[i] = index;
                coin_velocity_x[i] = 0;
                coin_velocity_y[i] = 0;
                var ballX = Convert.ToSingle(objectBallBase[index].transform.position.x);
                var coinPos = objectCoinBase[i].transform.position;
                coinPos.x = ballX;
                objectCoinBase[i].transform.position = coinPos;
                var ballY = Convert.ToSingle(objectBallBase[index].transform.position.y);
                coinPos = objectCoinBase[i].transform.position;
                coinPos.y = ballY;
                objectCoinBase[i].transform.position = coinPos;
                break;
            }
        }
    }

    /// <summary>
    /// Frees only the first COIN_MARK slot tied to the given ball. The break means that if one ball
    /// had two marks, a second call is needed to clear the other.
    /// </summary>
    public virtual void setCoinMark2Off(int index) {
        var i = 0;
        for (i = 0; (i < COIN_MAX); ++i) {
            if (((coin_status[i] == COIN_MARK) 
                        && (coin_index[i] == index))) {
                coin_status[i] = COIN_OFF;
                coin_timer[i] = 0;
                coin_index[i] = 0;
                coin_velocity_x[i] = 0;
                coin_velocity_y[i] = 0;
                var coinPos = objectCoinBase[i].transform.position;
                coinPos.x = 1000;
                objectCoinBase[i].transform.position = coinPos;
                break;
            }
        }
    }

    /// <summary>
    /// Starts the popup phase for the first coin marked on the given ball. The 0.2 second timer set
    /// here is counted down in updateCoin, which then starts the move phase.
    /// </summary>
    public virtual void setCoinMark2Popup(int index) {
        var i = 0;
        var coinAnim = ((Animation)null);
        for (i = 0; (i < COIN_MAX); ++i) {
            if (((coin_status[i] == COIN_MARK) 
                        && (coin_index[i] == index))) {
                coin_status[i] = COIN_POPUP;
                coin_timer[i] = 0.2f;
                coinAnim = ((Animation)objectCoinBase[i].transform.FindChild("anim").GetComponent(typeof(Animation)));
                coinAnim["coin_popup"].speed = 1f;
                // Rewinding time to 0 with speed 1 makes the popup play from the start even if the
                // clip was left partway through.
                coinAnim["coin_popup"].time = 0;
                coinAnim.Play("coin_popup");
                break;
            }
        }
    }

    /// <summary>
    /// Clears every marked coin at once, for example when the chain breaks in updateLine. Coins
    /// already in POPUP or MOVE keep running and will still be counted.
    /// </summary>
    public virtual void removeCoinMark() {
        var i = 0;
        for (i = 0; (i < COIN_MAX); ++i) {
            if ((coin_status[i] == COIN_MARK)) {
                coin_status[i] = COIN_OFF;
                coin_timer[i] = 0;
                coin_index[i] = 0;
                coin_velocity_x[i] = 0;
                coin_velocity_y[i] = 0;
                var coinPos = objectCoinBase[i].transform.position;
                coinPos.x = 1000;
                objectCoinBase[i].transform.position = coinPos;
            }
        }
    }

    /// <summary>
    /// Runs the coin state machine for each slot. MARK follows its ball, POPUP waits out its timer,
    /// and MOVE glides toward COIN_MOVE_END_X/Y for 0.5 seconds before freeing the slot and adding
    /// one coin.
    /// </summary>
    public virtual void updateCoin() {
        var i = 0;
        var coinAnim = ((Animation)null);
        for (i = 0; (i < COIN_MAX); ++i) {
            if ((coin_status[i] == COIN_MARK)) {
                var ballX = Convert.ToSingle(objectBallBase[coin_index[i]].transform.position.x);
                var coinPos = objectCoinBase[i].transform.position;
                coinPos.x = ballX;
                objectCoinBase[i].transform.position = coinPos;
                var ballY = Convert.ToSingle(objectBallBase[coin_index[i]].transform.position.y);
                coinPos = objectCoinBase[i].transform.position;
                coinPos.y = ballY;
                objectCoinBase[i].transform.position = coinPos;
            }
            // The status checks are separate ifs, not else-ifs. A slot whose popup timer runs out
            // this frame also takes its first MOVE step in the same frame.
            if ((coin_status[i] == COIN_POPUP)) {
                coin_timer[i] = (coin_timer[i] - (Time.deltaTime * 1f));
                if ((coin_timer[i] < 0)) {
                    coin_status[i] = COIN_MOVE;
                    coin_timer[i] = 0.5f;
                }
            }
            if ((coin_status[i] == COIN_MOVE)) {
                // SmoothDamp keeps its speed between frames in coin_velocity_x/y. Those fields are
                // zeroed whenever a slot is claimed or freed, so each coin starts its glide from
                // rest. The smooth time of 0.15 s is shorter than the 0.5 s phase, so the coin is
                // close to the target when it is freed.
                var moveX = Mathf.SmoothDamp(objectCoinBase[i].transform.position.x, COIN_MOVE_END_X, ref coin_velocity_x[i], 0.15f);
                var movePos = objectCoinBase[i].transform.position;
                movePos.x = moveX;
                objectCoinBase[i].transform.position = movePos;
                var moveY = Mathf.SmoothDamp(objectCoinBase[i].transform.position.y, COIN_MOVE_END_Y, ref coin_velocity_y[i], 0.15f);
                movePos = objectCoinBase[i].transform.position;
                movePos.y = moveY;
                objectCoinBase[i].transform.position = movePos;
                coin_timer[i] = (coin_timer[i] - (Time.deltaTime * 1f));
                if ((coin_timer[i] < 0)) {
                    coin_status[i] = COIN_OFF;
                    coin_timer[i] = 0;
                    coin_index[i] = 0;
                    coin_velocity_x[i] = 0;
                    coin_velocity_y[i] = 0;
                    var hiddenPos = objectCoinBase[i].transform.position;
                    hiddenPos.x = 1000;
                    objectCoinBase[i].transform.position = hiddenPos;
                    coinAnim = ((Animation)objectCoinBase[i].transform.FindChild("anim").GetComponent(typeof(Animation)));
                    coinAnim["coin_off"].speed = 1f;
                    coinAnim["coin_off"].time = 0;
                    coinAnim.Play("coin_off");
                    // The coin total rises only when a MOVE phase finishes. Coins removed while
                    // still marked never count.
                    game_coin++;
                    setGameCoin(game_coin);
                }
            }
        }
    }

    /// <summary>
    /// Resets every fly slot, including power and count, hides all five fly0–fly4 child visuals and
    /// parks the object.
    /// </summary>
    public virtual void resetAllFly() {
        var i = 0;
        for (i = 0; (i < FLY_MAX); ++i) {
            fly_status[i] = FLY_OFF;
            fly_timer[i] = 0;
            fly_index[i] = 0;
            fly_velocity_x[i] = 0;
            fly_velocity_y[i] = 0;
            fly_power[i] = 0;
            fly_count[i] = 0;
            objectEffectFly[i].transform.FindChild("fly0").gameObject.SetActive(false);
            objectEffectFly[i].transform.FindChild("fly1").gameObject.SetActive(false);
            objectEffectFly[i].transform.FindChild("fly2").gameObject.SetActive(false);
            objectEffectFly[i].transform.FindChild("fly3").gameObject.SetActive(false);
            objectEffectFly[i].transform.FindChild("fly4").gameObject.SetActive(false);
            var flyPos = objectEffectFly[i].transform.position;
            flyPos.x = 1000;
            objectEffectFly[i].transform.position = flyPos;
        }
    }

    /// <summary>
    /// Claims the first FLY_OFF slot for the ball at index and takes its power from the weapon
    /// table. The table has 4 entries per weapon and the entry at offset 1 is used. For example,
    /// weapon 2 reads entry 9. The visuals stay hidden until setFlyMark2Move shows one of them.
    /// </summary>
    public virtual void setFlyOff2Mark(int index, int count) {
        var i = 0;
        for (i = 0; (i < FLY_MAX); ++i) {
            if ((fly_status[i] == FLY_OFF)) {
                fly_status[i] = FLY_MARK;
                fly_timer[i] = 0;
                fly_index[i] = index;
                fly_velocity_x[i] = 0;
                fly_velocity_y[i] = 0;
                fly_power[i] = DataCode.TABLE_WEAPON_PARAMS[(data_player_weapon * 4 + 1)];
                fly_count[i] = count;
                fly_power[i] = Convert.ToInt32((fly_power[i] * 1f));
                objectEffectFly[i].transform.FindChild("fly0").gameObject.SetActive(false);
                objectEffectFly[i].transform.FindChild("fly1").gameObject.SetActive(false);
                objectEffectFly[i].transform.FindChild("fly2").gameObject.SetActive(false);
                objectEffectFly[i].transform.FindChild("fly3").gameObject.SetActive(false);
                objectEffectFly[i].transform.FindChild("fly4").gameObject.SetActive(false);
                var ballX = Convert.ToSingle(objectBallBase[index].transform.position.x);
                var flyPos = objectEffectFly[i].transform.position;
                flyPos.x = ballX;
                objectEffectFly[i].transform.position = flyPos;
                var ballY = Convert.ToSingle(objectBallBase[index].transform.position.y);
                flyPos = objectEffectFly[i].transform.position;
                flyPos.y = ballY;
                objectEffectFly[i].transform.position = flyPos;
                break;
            }
        }
    }

    /// <summary>
    /// Launches the first marked fly tied to this ball, but only when the ball's type is not 5, 6
    /// or 7. For those types the slot stays in FLY_MARK. The ball type picks which fly child is
    /// shown, so type 3 turns on "fly3".
    /// </summary>
    public virtual void setFlyMark2Move(int index) {
        var i = 0;
        var ballKind = 0;
        for (i = 0; (i < FLY_MAX); ++i) {
            if ((fly_status[i] == FLY_MARK)) {
                // ball_type[index] is read inside the loop, but it depends only on index, so every
                // iteration reads the same value.
                ballKind = ball_type[index];
                if (((((fly_index[i] == index) 
                            && (ballKind != 5)) 
                            && (ballKind != 6)) 
                            && (ballKind != 7))) {
                    fly_status[i] = FLY_MOVE;
                    fly_timer[i] = 1f;
                    fly_index[i] = index;
                    fly_velocity_x[i] = 0;
                    fly_velocity_y[i] = 0;
                    objectEffectFly[i].transform.FindChild(("fly" + ballKind)).gameObject.SetActive(true);
                    var ballX = Convert.ToSingle(objectBallBase[index].transform.position.x);
                    var flyPos = objectEffectFly[i].transform.position;
                    flyPos.x = ballX;
                    objectEffectFly[i].transform.position = flyPos;
                    var ballY = Convert.ToSingle(objectBallBase[index].transform.position.y);
                    flyPos = objectEffectFly[i].transform.position;
                    flyPos.y = ballY;
                    objectEffectFly[i].transform.position = flyPos;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Moves each flying slot toward FLY_MOVE_END_X/Y with a 0.4 s smooth time and adds a small
    /// sideways sway. When its 1 second timer runs out, it deals its power to the enemy and frees
    /// the slot.
    /// </summary>
    public virtual void updateFly() {
        var i = 0;
        for (i = 0; (i < FLY_MAX); ++i) {
            if ((fly_status[i] == FLY_MOVE)) {
                var moveX = Mathf.SmoothDamp(objectEffectFly[i].transform.position.x, FLY_MOVE_END_X, ref fly_velocity_x[i], 0.4f);
                var flyPos = objectEffectFly[i].transform.position;
                flyPos.x = moveX;
                objectEffectFly[i].transform.position = flyPos;
                var moveY = Mathf.SmoothDamp(objectEffectFly[i].transform.position.y, FLY_MOVE_END_Y, ref fly_velocity_y[i], 0.4f);
                flyPos = objectEffectFly[i].transform.position;
                flyPos.y = moveY;
                objectEffectFly[i].transform.position = flyPos;
                // While fly_timer falls from 1 toward 0, sin stays positive. The sway therefore
                // pushes objects right of x = 0 further right and objects on the left further
                // left, by up to about 0.021 per frame.
                if ((objectEffectFly[i].transform.position.x > 0)) {
                    var swayX = (objectEffectFly[i].transform.position.x + (Mathf.Sin(fly_timer[i]) * 0.025f));
                    var swayPos = objectEffectFly[i].transform.position;
                    swayPos.x = swayX;
                    objectEffectFly[i].transform.position = swayPos;
                }
                else {
                    var swayX = (objectEffectFly[i].transform.position.x - (Mathf.Sin(fly_timer[i]) * 0.025f));
                    var swayPos = objectEffectFly[i].transform.position;
                    swayPos.x = swayX;
                    objectEffectFly[i].transform.position = swayPos;
                }
                fly_timer[i] = (fly_timer[i] - (Time.deltaTime * 1f));
                if ((fly_timer[i] < 0)) {
                    // Damage is applied before the slot is cleared, because clearing sets
                    // fly_power to 0.
                    setEnemyDamage(fly_power[i]);
                    fly_status[i] = FLY_OFF;
                    fly_timer[i] = 0;
                    fly_index[i] = 0;
                    fly_velocity_x[i] = 0;
                    fly_velocity_y[i] = 0;
                    fly_power[i] = 0;
                    fly_count[i] = 0;
                    var hiddenPos = objectEffectFly[i].transform.position;
                    hiddenPos.x = 1000;
                    objectEffectFly[i].transform.position = hiddenPos;
                }
            }
        }
    }

    /// <summary>
    /// Stops every pooled delete particle system and parks it. The delete status and timer arrays
    /// must have at least DELETE_MAX entries.
    /// </summary>
    public virtual void resetAllDelete() {
        var i = 0;
        for (i = 0; (i < DELETE_MAX); ++i) {
            delete_status[i] = DELETE_OFF;
            delete_timer[i] = 0;
            ((ParticleSystem)objectEffectDelete[i].GetComponent(typeof(ParticleSystem))).Stop();
            var deletePos = objectEffectDelete[i].transform.position;
            deletePos.x = 1000;
            objectEffectDelete[i].transform.position = deletePos;
        }
    }

    /// <summary>
    /// Plays a particle burst at the given ball's position in the first free delete slot, for 0.5
    /// seconds. When all slots are busy, no burst is shown.
    /// </summary>
    public virtual void setDelete(int index) {
        var i = 0;
        for (i = 0; (i < DELETE_MAX); ++i) {
            if ((delete_status[i] == DELETE_OFF)) {
                delete_status[i] = DELETE_ON;
                delete_timer[i] = 0.5f;
                var ballX = Convert.ToSingle(objectBallBase[index].transform.position.x);
                var deletePos = objectEffectDelete[i].transform.position;
                deletePos.x = ballX;
                objectEffectDelete[i].transform.position = deletePos;
                var ballY = Convert.ToSingle(objectBallBase[index].transform.position.y);
                deletePos = objectEffectDelete[i].transform.position;
                deletePos.y = ballY;
                objectEffectDelete[i].transform.position = deletePos;
                ((ParticleSystem)objectEffectDelete[i].GetComponent(typeof(ParticleSystem))).Play();
                break;
            }
        }
    }

    /// <summary>
    /// Counts down each active burst. When its timer goes below 0, the slot stops its particles, is
    /// parked, and can be used again.
    /// </summary>
    public virtual void updateDelete() {
        var i = 0;
        for (i = 0; (i < DELETE_MAX); ++i) {
            if ((delete_status[i] == DELETE_ON)) {
                delete_timer[i] = (delete_timer[i] - (Time.deltaTime * 1f));
                if ((delete_timer[i] < 0)) {
                    delete_status[i] = DELETE_OFF;
                    delete_timer[i] = 0;
                    ((ParticleSystem)objectEffectDelete[i].GetComponent(typeof(ParticleSystem))).Stop();
                    var deletePos = objectEffectDelete[i].transform.position;
                    deletePos.x = 1000;
                    objectEffectDelete[i].transform.position = deletePos;
                }
            }
        }
    }

    /// <summary>
    /// Returns the direction from p1 to p2 in degrees, in the range -180 to 180, by converting
    /// Atan2 radians with 180/π. For example, (0,0) to (0,1) gives 90 and (0,0) to (-1,0) gives
    /// 180.
    /// </summary>
    public virtual float check2VectorAngle(Vector2 p1, Vector2 p2) {
        var dx = (p2.x - p1.x);
        var dy = (p2.y - p1.y);
        var radians = Convert.ToSingle(Mathf.Atan2(dy, dx));
        return (radians * 57.29578f);
    }

    /// <summary>
    /// Turns the current input into a ball index, or -1 when no ball is touched or the tutorial
    /// does not allow that ball. Only input_status[0] is read, because the loop runs once.
    /// </summary>
    public virtual int checkBallInput() {
        var i = 0;
        var ballIndex = -1;
        for (i = 0; (i < 1); ++i) {
            if (((InputCode.input_status[i] >= InputCode.INPUT_BUTTON_BALL) 
                        && (InputCode.input_status[i] <= 10000042))) {
                // A ball button's status equals INPUT_BUTTON_BALL plus the ball's index, so
                // subtracting the base gives the index.
                ballIndex = (InputCode.input_status[i] - InputCode.INPUT_BUTTON_BALL);
            }
        }
        // During tutorial state 0, some steps block all ball input and others allow only the
        // listed ball indices.
        if ((data_tuto_state == 0)) {
            if (((((((((tuto_step == 0) || (tuto_step == 1)) || (tuto_step == 5)) || (tuto_step == 6)) 
                            || (tuto_step == 7)) || (tuto_step == 8)) || (tuto_step == 9)) 
                            || (tuto_step == 10))) ballIndex = -1;
            if (((((tuto_step == 2) 
                        && (ballIndex != 4)) 
                        && (ballIndex != 10)) 
                        && (ballIndex != 17))) ballIndex = -1;
            if (((((((((tuto_step == 3) 
                            && (ballIndex != 8)) 
                            && (ballIndex != 15)) 
                            && (ballIndex != 21)) 
                            && (ballIndex != 28)) 
                            && (ballIndex != 32)) 
                            && (ballIndex != 33)) 
                            && (ballIndex != 34))) ballIndex = -1;
            // At this step only balls of type 5 may be picked. The ballIndex != -1 test comes
            // first, so ball_type is never indexed with -1.
            if (((tuto_step == 4) 
                        && ((ballIndex != -1) 
                        && (ball_type[ballIndex] != 5)))) ballIndex = -1;
        }
        // Tutorial state 4 uses its own step table. Steps not listed here, such as 6 and above,
        // apply no filter.
        if ((data_tuto_state == 4)) {
            if ((((tuto_step == 0) 
                        || (tuto_step == 1)) 
                        || (tuto_step == 5))) ballIndex = -1;
            if (((tuto_step == 2) 
                        && ((ballIndex != 20) 
                        && ((ballIndex != 21) 
                        && (ballIndex != 22))))) ballIndex = -1;
            if (((((tuto_step == 3) 
                        && (ballIndex != 8)) 
                        && (ballIndex != 14)) 
                        && (ballIndex != 19))) ballIndex = -1;
            if ((((((tuto_step == 4) 
                            && (ballIndex != 12)) 
                            && (ballIndex != 18)) 
                            && (ballIndex != 25)) 
                            && (ballIndex != 31))) ballIndex = -1;
        }
        return ballIndex;
    }

    /// <summary>
    /// Highlights every ball that could be removed with the current chain. With a count of 0, it
    /// clears the highlight instead.
    /// </summary>
    public virtual void updateCanDeleteBall(int count) {
        var i = 0;
        var listIndex = 0;
        var alreadyListed = 0;
        var zoomAnim = ((Animation)null);
        var baseX = 0f;
        var baseY = 0f;
        var ballX = 0f;
        var ballY = 0f;
        var linkedBalls = new int[BALL_MAX];
        var linkedCount = 0;
        var checkIndex = 0;
        // Balls in BALL_OFF or BALL_ATTACK are skipped so their sprites are left alone. The
        // restore runs only when a ball was zoomed, which keeps repeated empty calls cheap.
        if ((0 == count)) {
            if ((zoom_ball_index != -1)) {
                for (i = 0; (i < BALL_MAX); ++i) {
                    if (((ball_status[i] != BALL_OFF) 
                                && (ball_status[i] != BALL_ATTACK))) {
                        srBallDefault[i].enabled = true;
                        srBallSelected[i].enabled = false;
                    }
                }
            }
            zoom_ball_index = -1;
        }
        else {
            // Breadth-first flood fill from the first grabbed ball. linkedBalls works as both the
            // result list and the queue. checkIndex is the read head and linkedCount is the write
            // head. When the head catches up, no new neighbours were found.
            linkedBalls[linkedCount] = grab_ball_array[0];
            linkedCount++;
            do {
                baseX = objectBallBase[linkedBalls[checkIndex]].transform.position.x;
                baseY = objectBallBase[linkedBalls[checkIndex]].transform.position.y;
                for (i = 0; (i < BALL_MAX); ++i) {
                    ballX = objectBallBase[i].transform.position.x;
                    ballY = objectBallBase[i].transform.position.y;
                    // A ball joins the group when it is free, has the same type as the ball being
                    // expanded, and its circle overlaps that ball's circle. The base ball itself
                    // passes the hit test, but the duplicate check keeps it out. This also keeps
                    // linkedCount at or below BALL_MAX.
                    if (((((BALL_FREE == checkBallStatus(i)) 
                                && (ball_type[linkedBalls[checkIndex]] == ball_type[i])) 
                                && (hitCheck(baseX, baseY, BALL_HIT_DISTANCE, ballX, ballY, BALL_HIT_DISTANCE))))) {
                        alreadyListed = 0;
                        for (listIndex = 0; (listIndex < linkedCount); ++listIndex) {
                            if ((i == linkedBalls[listIndex])) alreadyListed = 1;
                        }
                        if ((alreadyListed == 0)) {
                            linkedBalls[linkedCount] = i;
                            linkedCount++;
                        }
                    }
                }
                checkIndex++;
            } while ((checkIndex != linkedCount));
            // After the loop, checkIndex equals linkedCount, so this walks the whole group. This
            // method only enables srBallSelected for the last grabbed ball and does not turn it
            // off on the others.
            for (i = 0; (i < checkIndex); ++i) {
                if ((linkedBalls[i] == grab_ball_array[(grab_ball_count - 1)])) {
                    srBallDefault[linkedBalls[i]].enabled = true;
                    srBallSelected[linkedBalls[i]].enabled = true;
                    // The zoom animation restarts only when the last grabbed ball changes. Calling
                    // this every frame on the same ball does not replay it.
                    if ((zoom_ball_index != linkedBalls[i])) {
                        zoomAnim = ((Animation)objectBallBase[linkedBalls[i]].transform.FindChild("anim0").GetComponent(typeof(Animation)));
                        zoomAnim["ball_zoom"].speed = 1f;
                        zoomAnim["ball_zoom"].time = 0;
                        zoomAnim.Play("ball_zoom");
                    }
                    zoom_ball_index = linkedBalls[i];
                }
                else {
                    srBallDefault[linkedBalls[i]].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Two circles touch when the distance between their centres is strictly less than the sum of
    /// their radii. Centres exactly ar + br apart do not count. For example, centres 3 and 4 apart
    /// on the two axes are 5 apart, so with radii of 2.5 each there is no hit.
    /// </summary>
    public virtual bool hitCheck(float ax, float ay, float ar, float bx, float by, float br) {
        var hit = false;
        var dx = (bx - ax);
        var dy = (by - ay);
        var distance = Mathf.Sqrt(((dx * dx) + (dy * dy)));
        if ((distance < (ar + br))) hit = true;
        else hit = false;
        return hit;
    }

    /// <summary>
    /// Shows num with one sprite per digit in children child_str + 0 up to child_str + (length -
    /// 1), with child 0 holding the ones digit. Leading zeros are hidden. For example, num 42 with
    /// length 3 shows 2 on child 0, 4 on child 1 and hides child 2.
    /// </summary>
    public virtual void setNumA(int num, int length, GameObject @object, string child_str) {
        var i = 0;
        var divisor = 0;
        var digit = 0;
        var digitRenderer = ((SpriteRenderer)null);
        divisor = 1;
        for (i = 0; (i < length); ++i) {
            // num / divisor is 0 once divisor is larger than num, which is how leading zeros are
            // found. This test alone would hide every digit for 0, which the block after the loop
            // handles.
            if (((num / divisor) != 0)) {
                digit = ((num / divisor) % 10);
                digitRenderer = ((SpriteRenderer)@object.transform.FindChild((child_str + i)).GetComponent(typeof(SpriteRenderer)));
                digitRenderer.sprite = numASprite[digit];
                digitRenderer.enabled = true;
            }
            else {
                digitRenderer = ((SpriteRenderer)@object.transform.FindChild((child_str + i)).GetComponent(typeof(SpriteRenderer)));
                digitRenderer.enabled = false;
            }
            divisor = (divisor * 10);
        }
        // Zero would otherwise show no digits, so child 0 is forced to display a 0 sprite.
        if ((num == 0)) {
            digit = 0;
            digitRenderer = ((SpriteRenderer)@object.transform.FindChild((child_str + 0)).GetComponent(typeof(SpriteRenderer)));
            digitRenderer.sprite = numASprite[digit];
            digitRenderer.enabled = true;
        }
    }

    /// <summary>
    /// Sets up enemy number type from TABLE_ENEMY_PARAMS, which has 8 entries per enemy. The entry
    /// at offset 2 is the starting and maximum HP. The entry at offset 4 picks the name, the card
    /// layout row and the sprite.
    /// </summary>
    public virtual void setNewEnemy(int type) {
        var enemyAnim = ((Animation)null);
        var enemySprite = ((SpriteRenderer)null);
        enemy_id = type;
        enemy_hp = DataCode.TABLE_ENEMY_PARAMS[(type * 8 + 2)];
        enemy_max_hp = DataCode.TABLE_ENEMY_PARAMS[(type * 8 + 2)];
        enemy_state = 0;
        enemy_state_timer = 0;
        // Type 0 starts a new run, so the run-wide damage total, clear flag and dead marker are
        // reset, and enemy_open is reloaded from the saved player value.
        if ((type == 0)) {
            enemy_damage = 0;
            enemy_clear = false;
            enemy_open = data_player_enemy_open;
            enemy_dead = -1;
        }
        enemy_new_timer = 1f;
        // The on-screen enemy counter is 1-based and uses two digits, so type 0 shows 1.
        setNumA((type + 1), 2, objectGameBase, "anim/enemy_hp/enemyCountBase/anim/digit");
        ((TextMesh)objectGameBase.transform.FindChild("anim/enemy_hp/text_name").GetComponent(typeof(TextMesh))).text = DataCode.TABLE_ENEMY_NAMES[DataCode.TABLE_ENEMY_PARAMS[(type * 8 + 4)]];
        // TABLE_GAME_CARD_POS_AND_ZOOM has 3 entries per card: x offset, y offset and a zoom
        // value.
        float cardPosX = DataCode.TABLE_GAME_CARD_POS_AND_ZOOM[(DataCode.TABLE_ENEMY_PARAMS[(type * 8 + 4)] * 3 + 0)];
        float cardPosY = DataCode.TABLE_GAME_CARD_POS_AND_ZOOM[(DataCode.TABLE_ENEMY_PARAMS[(type * 8 + 4)] * 3 + 1)];
        float cardZoom = DataCode.TABLE_GAME_CARD_POS_AND_ZOOM[(DataCode.TABLE_ENEMY_PARAMS[(type * 8 + 4)] * 3 + 2)];
        var enemyPos = objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").transform.localPosition;
        enemyPos.x = 0;
        objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").transform.localPosition = enemyPos;
        enemyPos = objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").transform.localPosition;
        enemyPos.y = 0;
        objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").transform.localPosition = enemyPos;
        var cardPos = objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy/enemy").transform.localPosition;
        cardPos.x = cardPosX;
        objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy/enemy").transform.localPosition = cardPos;
        cardPos = objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy/enemy").transform.localPosition;
        cardPos.y = cardPosY;
        objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy/enemy").transform.localPosition = cardPos;
        // A zoom value of exactly 1 selects a base scale of 1.47. Any other value gives 1.41.
        if ((cardZoom == 1f)) {
            var baseScale = objectGameBase.transform.FindChild("anim/enemy_base").transform.localScale;
            baseScale.x = 1.47f;
            objectGameBase.transform.FindChild("anim/enemy_base").transform.localScale = baseScale;
            baseScale = objectGameBase.transform.FindChild("anim/enemy_base").transform.localScale;
            baseScale.y = 1.47f;
            objectGameBase.transform.FindChild("anim/enemy_base").transform.localScale = baseScale;
        }
        else {
            var baseScale = objectGameBase.transform.FindChild("anim/enemy_base").transform.localScale;
            baseScale.x = 1.41f;
            objectGameBase.transform.FindChild("anim/enemy_base").transform.localScale = baseScale;
            baseScale = objectGameBase.transform.FindChild("anim/enemy_base").transform.localScale;
            baseScale.y = 1.41f;
            objectGameBase.transform.FindChild("anim/enemy_base").transform.localScale = baseScale;
        }
        enemySprite = ((SpriteRenderer)objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy/enemy").GetComponent(typeof(SpriteRenderer)));
        // The old card sprite is unloaded before the new one is loaded, so only one card texture
        // is held at a time.
        Resources.UnloadAsset(enemySprite.sprite);
        enemySprite.sprite = null;
        enemySprite.sprite = ((Sprite)Resources.Load(("Sprites/cards/card" + DataCode.TABLE_ENEMY_PARAMS[(type * 8 + 4)]), typeof(Sprite)));
        objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").gameObject.SetActive(true);
        objectGameBase.transform.FindChild("anim/enemy_hp").gameObject.SetActive(true);
        enemyAnim = ((Animation)objectGameBase.transform.FindChild("anim/enemy_base/anim_enemy").GetComponent(typeof(Animation)));
        enemyAnim["enemy_in"].speed = 1f;
        enemyAnim["enemy_in"].time = 0;
        enemyAnim.Play("enemy_in");
        // enemy_open only grows, so it keeps the highest enemy index reached.
        if ((enemy_id > enemy_open))
            enemy_open = enemy_id;
    }

    /// <summary>
    /// Clamps a hit to DAMAGE_NUM_MAX, then shows it and adds it to the running damage total. When
    /// enemy_clear is set, the hit is dropped entirely.
    /// </summary>
    public virtual void setEnemyDamage(int damage) {
        if ((damage > DAMAGE_NUM_MAX)) damage = DAMAGE_NUM_MAX;
        if (!(enemy_clear)) {
            setDamageNum(damage);
            enemy_damage += damage;
        }
    }

    /// <summary>
    /// Sets the slider named child_str to hp / max_hp as a float, so 30 of 120 gives 0.25. A max_hp
    /// of 0 makes the float division give infinity or NaN.
    /// </summary>
    public virtual void setEnemyHP(int hp, int max_hp, GameObject @object, string child_str) {
        var ratio = 0f;
        ratio = (UnityBuiltins.parseFloat(hp) / UnityBuiltins.parseFloat(max_hp));
        ((Slider)@object.transform.FindChild(child_str).GetComponent(typeof(Slider))).value = ratio;
    }
}
