/*
 * Answers position queries about the players and the arena, formats scores, and turns the control
 * settings into concrete input parameters. The player queries walk player_manager.player from
 * index 0 up to num_players, and each has its own rule for skipping dead players.
 * GetGoodRandomPosition uses ClosestPlayerDistance to keep random points away from players, and
 * CapToArena clamps points inside the arena bounds. ConvertToScore builds comma-grouped text,
 * using PadThousandString for each lower group of three digits. Control settings flow one way:
 * SetControlType writes defaults into control_options, UpdateControlOptions derives flags, ranges,
 * sizes, Player.quick_in/quick_out and button_type from them and then calls SetButtons, and the
 * Get...Name methods read control_options back as menu labels.
 */
using UnityEngine;

namespace Crossfire {
    /// <summary>
    /// Unique data structure for unique data storage and play options.
    /// </summary>
    public partial class CrossfireGame {
        /// <summary>
        /// For a given position, gets the closest player's current position projected onto the x-axis.
        /// </summary>
        /// <param name="pos"> Position to find the closest player to. </param>
        /// <returns> Player's position closest in X-axis to position provided. </returns>
        public Vector2 ClosestPlayerPositionX(Vector2 pos) {
            // Player 0 is the starting pick whatever its state, and only |pos.x - player.x| is
            // compared. A later player i replaces the pick when it is alive and strictly closer in
            // x. Failing that, i replaces the pick whenever the current pick is dead, even if i is
            // farther or dead. Example with pos.x 2: player 0 is dead at x 0, player 1 alive at x
            // 10, player 2 alive at x 3. i=1 is not closer (8 against 2) but replaces the dead
            // pick, then i=2 is closer (1 against 8) and wins.
            int closest = 0;
            var x_dist = Mathf.Abs(pos.x - player_manager.player[0].position.x);

            for (int i = 1; i < player_manager.num_players; i++) {
                var x_dist_temp = Mathf.Abs(pos.x - player_manager.player[i].position.x);
                if (player_manager.player[i].alive && x_dist > x_dist_temp) {
                    x_dist = x_dist_temp;
                    closest = i;
                }
                else if (!player_manager.player[closest].alive) {
                    x_dist = x_dist_temp;
                    closest = i;
                }
            }

            // The comparison ignored y, but the chosen player's whole position is returned, y
            // included.
            return player_manager.player[closest].position;
        }

        /// <summary>
        /// For a given position, gets the distance to the closest player.
        /// </summary>
        /// <param name="pos"> Position to measure from. </param>
        /// <returns> Distance from position to closest player. </returns>
        public float ClosestPlayerDistance(Vector2 pos) {
            // Starts from player 0's distance, so with num_players 1 the loop never runs and that
            // distance is returned.
            Vector2 vec = pos - player_manager.player[0].position;
            Vector2 vec_temp;
            float distance = vec.magnitude;
            int closest = 0;

            float distance_temp;
            // Both branches of the test below require player i to be alive. So when no later
            // player is alive, the result stays player 0's distance, alive or not.
            for (int i = 1; i < player_manager.num_players; i++) {
                vec_temp = pos - player_manager.player[i].position;
                distance_temp = vec_temp.magnitude;
                // While the current distance is a dead player's, any living later player replaces
                // it even if it is farther. After that, a still later living player only replaces
                // it if it is closer.
                if (player_manager.player[i].alive && distance > distance_temp 
                 || !player_manager.player[closest].alive && player_manager.player[i].alive) {
                    distance = distance_temp;
                    closest = i;
                }
            }
            return distance;
        }

        /// <summary>
        /// For a given position, gets the closest player's transform component.
        /// </summary>
        /// <param name="pos"> Position to measure distance against. </param>
        /// <returns> Player's transform component closest to position provided. </returns>
        public Player ClosestPlayer(Vector2 pos) {
            // Uses the same selection rule as ClosestPlayerPositionX, but over full 2D distance
            // instead of x alone.
            int closest = 0;
            Vector2 vec = pos - player_manager.player[0].position;
            Vector2 vec_temp;

            for (int i = 1; i < player_manager.num_players; i++) {
                vec_temp = pos - player_manager.player[i].position;
                // Squared lengths order the same way as lengths, so the square root is skipped.
                // Replacement needs strictly greater, so on a tie the earlier index is kept.
                if (player_manager.player[i].alive && vec.sqrMagnitude > vec_temp.sqrMagnitude) {
                    vec = vec_temp;
                    closest = i;
                }
                else if (!player_manager.player[closest].alive) {
                    vec = vec_temp;
                    closest = i;
                }
            }

            // When every player is dead, the else branch passes the pick forward at each step, so
            // the last index is returned.
            return player_manager.player[closest];
        }

        /// <summary>
        /// For a given position, gets the furthest player's transform component.
        /// </summary>
        /// <param name="pos"> Position to measure distance against. </param>
        /// <returns> Player's transform component furthest from position provided. </returns>
        public Player FurthestPlayer(Vector2 pos) {
            int furthest = 0;
            Vector2 vec = pos - player_manager.player[0].position;
            Vector2 vec_temp;

            for (int i = 1; i < player_manager.num_players; i++) {
                vec_temp = pos - player_manager.player[i].position;
                // Same comparison as ClosestPlayer with the direction reversed. A dead candidate
                // gives way to the next player.
                if (player_manager.player[i].alive && vec.sqrMagnitude < vec_temp.sqrMagnitude) {
                    vec = vec_temp;
                    furthest = i;
                }
                else if (!player_manager.player[furthest].alive) {
                    vec = vec_temp;
                    furthest = i;
                }
            }

            // If player 0 is alive and no later living player is farther, player 0 is returned.
            // Ties again keep the earlier index.
            return player_manager.player[furthest];
        }

        /// <summary>
        /// Gets the General center of the arena. (For overalys and zones)
        /// </summary>
        /// <returns> General center of the arena. </returns>
        public Vector2 GetCenter() {
            // Builds a fresh Vector2 from ARENA_CENTER's x and y, so a caller that changes the
            // result does not change ARENA_CENTER.
            Vector2 center = Vector2.zero;
            center.x = ARENA_CENTER.x;
            center.y = ARENA_CENTER.y;
            return center;
        }

        /// <summary>
        /// Gets a random position in the arena with offset from the side.
        /// </summary>
        /// <param name="offset"> Offset from border walls. </param>
        /// <returns> Random in-bound position with the given screen offset. </returns>
        public Vector2 RandomScreenOffset(float offset) {
            Vector2 result = Vector2.zero;
            // Unity's float Random.Range includes both ends. The same margin, SIDE_BORDER +
            // offset, is taken off both sides. For example, width 100, SIDE_BORDER 5 and offset 10
            // give x in [15, 85].
            result.x = Random.Range(SIDE_BORDER + offset, VIEWPORT_WIDTH - (SIDE_BORDER + offset));
            // TOP_BORDER + offset is the margin at both the top and the bottom of the viewport.
            result.y = Random.Range(TOP_BORDER + offset, VIEWPORT_HEIGHT - (TOP_BORDER + offset));
            return result;
        }

        /// <summary>
        /// Ensures boss position is within arena after positions are calculated.
        /// </summary>
        /// <param name="pos"> Position to begin detect from. </param>
        /// <param name="buffer"> Offset from arena borders. </param>
        /// <returns> Capped position. </returns>
        public Vector2 CapToArena(Vector2 pos, float buffer) {
            // Vector2 is a struct, so capped is a copy and the caller's pos is left as it was.
            Vector2 capped = pos;
            // Don't let boss get outside arena
            if (capped.x < ARENA_LEFT + buffer) {
                capped.x = ARENA_LEFT + buffer; 
            } else if (capped.x > ARENA_RIGHT - buffer) {
                capped.x = ARENA_RIGHT - buffer;
            }
            // ARENA_TOP serves as the low y bound and ARENA_BOTTOM as the high one, the same order
            // GetGoodRandomPosition uses.
            if (capped.y < ARENA_TOP + buffer) {
                capped.y = ARENA_TOP + buffer;
            } else if (capped.y > ARENA_BOTTOM - buffer) {
                capped.y = ARENA_BOTTOM - buffer;
            }
            return capped;
        }

        /// <summary>
        /// Random valid arena point with a given range from all active players.
        /// </summary>
        /// <param name="h"> Height offset of point from bottom and top. </param>
        /// <param name="w"> Width offset of point from left and right. </param>
        /// <param name="range"> Range away from players to avoid. </param>
        /// <returns> Random in-bound position with the given constraints from players. </returns>
        public Vector2 GetGoodRandomPosition(float h, float w, float range) {
            Vector2 new_pos = Vector2.zero;
            // The point is drawn from the arena inset by w on the left and right and by h on the
            // top and bottom. Unity's float Random.Range includes both ends.
            new_pos.x = Random.Range(ARENA_LEFT + w, ARENA_RIGHT - w);
            new_pos.y = Random.Range(ARENA_TOP + h, ARENA_BOTTOM - h);
            // If the nearest player, as ClosestPlayerDistance judges it, is closer than range, a
            // new point is drawn with range cut by 5 percent: 10, then 9.5, then 9.025 and so on.
            // Repeated failures therefore loosen the requirement instead of repeating the same
            // test. Each retry is a nested call, so stack depth grows with the number of failures.
            if (ClosestPlayerDistance(new_pos) < range) {
                return GetGoodRandomPosition(h, w, range * 0.95f);
            } else {
                return new_pos;
            }
        }

        /// <summary>
        /// Checks if the given position is within a player's movement area.
        /// </summary>
        /// <param name="x"> Position to detect from. </param>
        /// <returns> True if the position is outside player movement areas, false otherwise. </returns>
        public bool InPlayerArea(float x) {
            // True for enemies outside of player movement area.
            if (x > ARENA_LEFT + Player.PLAYER_SIDE_BUFFER && x < ARENA_RIGHT - Player.PLAYER_SIDE_BUFFER) {
                // True only for x strictly between ARENA_LEFT + PLAYER_SIDE_BUFFER and ARENA_RIGHT
                // - PLAYER_SIDE_BUFFER. An x exactly on either inner edge, or beyond it, gives
                // false.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts the true entries in flags and returns that count as text. For example, {true,
        /// false, true} gives "2" and an empty array gives "0".
        /// </summary>
        public string BoolCount(bool[] flags) {
            int count = 0;
            for (int i = 0; i < flags.Length; i++) {
                if (flags[i]) {
                    count++;
                }
            }
            return count.ToString();
        }

        /// <summary>
        /// Converts a rough number score into a properly formatted string.
        /// </summary>
        /// <param name="score"> Integer to be formatted. </param>
        /// <returns> Properly formatted string for a score. </returns>
        public string ConvertToScore(long score) {
            // Picks the largest unit the score reaches, writes the leading group unpadded, then
            // writes each lower group of three through PadThousandString, joined by commas. For
            // example, 1005007 takes the millions branch: 1, then (5007 - 7) / 1000 = 5 as "005",
            // then 7 as "007", giving "1,005,007".
            string formatted = string.Empty;
            // Billions decimal
            if (score >= 1000000000) {
                // Subtracting score % 1000000000 before dividing gives the same value as plain
                // integer division for non-negative scores. This leading group is not capped at
                // three digits, so 1234567890123 becomes "1234,567,890,123".
                formatted += ((score - score % 1000000000) / 1000000000).ToString();
                formatted += ",";
                // The difference of the two remainders keeps only the millions digits. For
                // example, 2345678901 gives (345678901 - 678901) / 1000000 = 345.
                formatted += PadThousandString((score % 1000000000L - score % 1000000L) / 1000000L);
                formatted += ",";
                formatted += PadThousandString((score % 1000000 - (score % 1000)) / 1000);
                formatted += ",";
                formatted += PadThousandString(score % 1000);
                return formatted;
            }
            // Millions decimal
            if (score >= 1000000) {
                // Same scheme one unit lower. For example, 1234567 gives 1, then 234, then 567, so
                // "1,234,567".
                formatted += ((score - score % 1000000) / 1000000).ToString();
                formatted += ",";
                formatted += PadThousandString((score % 1000000 - (score % 1000)) / 1000);
                formatted += ",";
                formatted += PadThousandString(score % 1000);
                return formatted;
            }
            // Thousands decimal
            if (score >= 1000) {
                // For example, 1000 gives 1, then 0 padded to "000", so "1,000".
                formatted += ((score - score % 1000) / 1000).ToString();
                formatted += ",";
                formatted += PadThousandString(score % 1000);
                return formatted;
            }

            // Scores below 1000, including zero and any negative value, are written as plain
            // digits with no grouping.
            return score.ToString();
        }

        /// <summary>
        /// Left-pads one 0–999 group to three characters. For example, 7 gives "007", 42 gives
        /// "042", and 123 stays "123".
        /// </summary>
        public string PadThousandString(long group) {
            if (group >= 100) {
                return group.ToString();
            } else if (group >= 10) {
                return "0" + group.ToString();
            }
            return "00" + group.ToString();
        }

        /// <summary>
        /// Stores the new move_type and resets the options that go with that mode, then lets
        /// UpdateControlOptions derive everything else. Fields a case does not set keep their
        /// earlier values, such as alignment for TILT and dpad_width for TOUCH.
        /// </summary>
        public void SetControlType(MoveInputType move_type) {
            control_options.move_type = move_type;
            switch (move_type) {
                case MoveInputType.TOUCH:
                    control_options.alignment = (int)AlignmentTypes.LEFT;
                    control_options.sensitivity = (int)SensitivityTypes.NORMAL;
                    control_options.warp_touch = true;
                    // The layout index depends on game_manager.ipad. UpdateControlOptions later
                    // compares it against the LayoutTypes values.
                    control_options.button_layout = (game_manager.ipad) ? 1 : 0;
                    break;
                case MoveInputType.BUTTONS:
                    control_options.alignment = (int)AlignmentTypes.LEFT;
                    control_options.sensitivity = (int)SensitivityTypes.NORMAL;
                    control_options.warp_touch = false;
                    control_options.button_layout = 0;
                    control_options.dpad_width = (int)WidthTypes.NORMAL;
                    break;
                case MoveInputType.TILT:
                    control_options.sensitivity = (int)SensitivityTypes.NORMAL;
                    control_options.warp_touch = true;
                    control_options.button_layout = 0;
                    // UpdateControlOptions below resets tilt_movement and then sets it to true
                    // again for TILT, so its final value comes from there.
                    tilt_movement = true;
                    break;
            }
            // Must come after control_options is written, because UpdateControlOptions reads every
            // field back from it.
            UpdateControlOptions();
        }

        /// <summary>
        /// Menu label for the movement mode. TOUCH reads "SLIDER" and BUTTONS reads "GAMEPAD", and
        /// any value outside the three cases reads "ERROR".
        /// </summary>
        public string GetMoveTypeName() {
            switch (control_options.move_type) {
                case MoveInputType.TOUCH:
                    return "SLIDER";
                case MoveInputType.BUTTONS:
                    return "GAMEPAD";
                case MoveInputType.TILT:
                    return "TILT";
                default:
                    return "ERROR";
            }
        }

        /// <summary>
        /// Reads dpad_width whatever move_type is. A value outside NARROW, NORMAL and WIDE reads
        /// "ERROR".
        /// </summary>
        public string GetInputDpadWidthName() {
            switch (control_options.dpad_width) {
                case (int)WidthTypes.NARROW:
                    return "NARROW";
                case (int)WidthTypes.NORMAL:
                    return "NORMAL";
                case (int)WidthTypes.WIDE:
                    return "WIDE";
                default:
                    return "ERROR";
            }
        }

        /// <summary>
        /// The label depends on move_type as well as alignment. DYNAMIC reads "DYNAMIC" for TOUCH
        /// but "SPLIT" for BUTTONS. TILT, or an alignment outside the three types, ends in "ERROR".
        /// </summary>
        public string GetInputAlignmentName() {
            switch (control_options.move_type) {
                case MoveInputType.TOUCH:
                    switch (control_options.alignment) {
                        case (int)AlignmentTypes.LEFT:
                            return "LEFT";
                        case (int)AlignmentTypes.RIGHT:
                            return "RIGHT";
                        case (int)AlignmentTypes.DYNAMIC:
                            return "DYNAMIC";
                    }
                    break;
                case MoveInputType.BUTTONS:
                    switch (control_options.alignment) {
                        case (int)AlignmentTypes.LEFT:
                            return "LEFT";
                        case (int)AlignmentTypes.RIGHT:
                            return "RIGHT";
                        case (int)AlignmentTypes.DYNAMIC:
                            return "SPLIT";
                    }
                    break;
                case MoveInputType.TILT:
                    return "ERROR";
            }
            return "ERROR";
        }

        /// <summary>
        /// The same sensitivity value gets different words by mode: NARROW/NORMAL/WIDE for TOUCH,
        /// and LOW/MEDIUM/HIGH for BUTTONS and TILT. A value outside SMALLEST, NORMAL and LARGEST
        /// falls out of the inner switch and reads "ERROR".
        /// </summary>
        public string GetInputSensitivityName() {
            switch (control_options.move_type) {
                case MoveInputType.TOUCH:
                    switch (control_options.sensitivity) {
                        case (int)SensitivityTypes.SMALLEST:
                            return "NARROW";
                        case (int)SensitivityTypes.NORMAL:
                            return "NORMAL";
                        case (int)SensitivityTypes.LARGEST:
                            return "WIDE";
                    }
                    break;
                case MoveInputType.BUTTONS:
                    switch (control_options.sensitivity) {
                        case (int)SensitivityTypes.SMALLEST:
                            return "LOW";
                        case (int)SensitivityTypes.NORMAL:
                            return "MEDIUM";
                        case (int)SensitivityTypes.LARGEST:
                            return "HIGH";
                    }
                    break;
                case MoveInputType.TILT:
                    switch (control_options.sensitivity) {
                        case (int)SensitivityTypes.SMALLEST:
                            return "LOW";
                        case (int)SensitivityTypes.NORMAL:
                            return "MEDIUM";
                        case (int)SensitivityTypes.LARGEST:
                            return "HIGH";
                    }
                    break;
            }
            return "ERROR";
        }

        /// <summary>
        /// When warp_touch is true, it reads "MULTI-TOUCH" for TOUCH and BUTTONS but "ANY TOUCH"
        /// for TILT. When it is false, all three modes read "BUTTON".
        /// </summary>
        public string GetInputWarpName() {
            switch (control_options.move_type) {
                case MoveInputType.TOUCH:
                    if (control_options.warp_touch) {
                        return "MULTI-TOUCH";
                    } else {
                        return "BUTTON";
                    }
                case MoveInputType.BUTTONS:
                    if (control_options.warp_touch) {
                        return "MULTI-TOUCH";
                    } else {
                        return "BUTTON";
                    }
                case MoveInputType.TILT:
                    if (control_options.warp_touch) {
                        return "ANY TOUCH";
                    } else {
                        return "BUTTON";
                    }
            }
            return "ERROR";
        }

        /// <summary>
        /// For each mode, works in order: sensitivity values, then placement, then touch_button
        /// from warp_touch, then button_type from alignment, touch_button and button_layout.
        /// SetButtons runs last so it sees the final button_type. The TOUCH placement step reads
        /// TOUCH_RANGE, which is why the sensitivity switch comes first.
        /// </summary>
        public void UpdateControlOptions() {
            // These are the values left in place for a move_type outside the three cases: tilt off
            // and touch movement on. Each case sets both flags again.
            tilt_movement = false;
            touch_movement = true;
            switch (control_options.move_type) {
                case MoveInputType.TOUCH:
                    tilt_movement = false;
                    touch_movement = true;
                    // Sensitivity runs opposite to TOUCH_RANGE: SMALLEST gives 3.33 on phones and
                    // 5.0 on iPad, while LARGEST gives 1.81 and 3. GetSliderSize divides by
                    // TOUCH_RANGE, so SMALLEST gives the shortest slider. Any value other than
                    // SMALLEST or NORMAL takes the LARGEST values.
                    switch (control_options.sensitivity) {
                        case (int)SensitivityTypes.SMALLEST:
                            TOUCH_RANGE = (game_manager.ipad) ? 5.0f : 3.33f;
                            break;
                        case (int)SensitivityTypes.NORMAL:
                            TOUCH_RANGE = (game_manager.ipad) ? 3.75f : 2.35f;
                            break;
                        default:
                            TOUCH_RANGE = (game_manager.ipad) ? 3f : 1.81f;
                            break;
                    }
                    // A DYNAMIC slider keeps no fixed offset and turns on touch_relative. LEFT and
                    // RIGHT turn touch_relative off and differ only in TOUCH_OFFSET.
                    if (control_options.alignment == (int)AlignmentTypes.DYNAMIC) {
                        TOUCH_OFFSET = 0;
                        touch_relative = true;
                    } else {
                        touch_relative = false;
                        if (control_options.alignment == (int)AlignmentTypes.LEFT) {
                            TOUCH_OFFSET = 0;
                        } else {
                            // This shifts a fixed slider to the right-hand side. For TOUCH_RANGE
                            // 2.35 it gives 1 - 1/2.35 ≈ 0.574 of half the overlay width. It relies
                            // on TOUCH_RANGE having been set just above, so the sensitivity switch
                            // must run first.
                            TOUCH_OFFSET = 1 - 1 / TOUCH_RANGE;
                        }
                    }

                    // The switch only copies warp_touch into touch_button, and the layout choice
                    // below depends on touch_button.
                    switch (control_options.warp_touch) {
                        case true:
                            touch_button = true;
                            break;
                        default:
                            touch_button = false;
                            break;
                    }

                    // If button_layout is not CLASSIC, REVERSE or ALTERNATE, no case matches and
                    // button_type keeps its previous value. Any alignment that is neither DYNAMIC
                    // nor RIGHT falls through to the LEFT branch.
                    if (control_options.alignment == (int)AlignmentTypes.DYNAMIC) {
                        // DYNAMIC
                        if (touch_button) {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    // SPECIAL is assigned only here, for TOUCH with DYNAMIC
                                    // alignment, warp_touch and the CLASSIC layout.
                                    // UpdateDynamicSlider checks for this value.
                                    control_options.button_type = ButtonLayoutType.SPECIAL;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.SD_CORNER;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.SD_SIDE;
                                    break;
                            }
                        } else {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.WS_R_SIDE;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.WS_L_SIDE;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.WSD_CORNER_SIDES;
                                    break;
                            }
                        }
                    } else if (control_options.alignment == (int)AlignmentTypes.RIGHT) {
                        // RIGHT
                        if (touch_button) {
                            // RIGHT alignment takes the L variants of the button types, and the
                            // LEFT branch below takes the R variants. The BUTTONS mode uses the
                            // same pairing.
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.S_L_BOTTOM;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.S_L_SIDE;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.S_L_CORNER;
                                    break;
                            }
                        } else {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.WS_L_BOTTOM;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.WS_L_SIDE;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.WS_L_DIAGONAL;
                                    break;
                            }
                        }
                    } else {
                        // LEFT
                        if (touch_button) {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.S_R_BOTTOM;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.S_R_SIDE;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.S_R_CORNER;
                                    break;
                            }
                        } else {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.WS_R_BOTTOM;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.WS_R_SIDE;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.WS_R_DIAGONAL;
                                    break;
                            }
                        }
                    }
                    break;
                case MoveInputType.BUTTONS:
                    // BUTTONS turns off both tilt and touch movement, so input comes from the
                    // virtual pad sized below.
                    tilt_movement = false;
                    touch_movement = false;
                    // DYNAMIC uses a square pad, 150 by 150 on phones and 120 by 120 on iPad, and
                    // leaves VDPAD_OFFSET as it was. Fixed alignments use a taller pad, 100 by 200
                    // on phones and 80 by 150 on iPad, with VDPAD_OFFSET taken from dpad_width.
                    if (control_options.alignment == (int)AlignmentTypes.DYNAMIC) {
                        VDPAD_SIZE_X = (game_manager.ipad) ? 120f : 150f;
                        VDPAD_SIZE_Y = (game_manager.ipad) ? 120f : 150f;
                    } else {
                        VDPAD_SIZE_X = (game_manager.ipad) ? 80f : 100f;
                        VDPAD_SIZE_Y = (game_manager.ipad) ? 150f : 200f;
                        // A wider dpad_width gives a larger VDPAD_OFFSET: 200, 225 or 250 on
                        // phones. Any value other than NARROW or NORMAL is treated as WIDE.
                        switch (control_options.dpad_width) {
                            case (int)WidthTypes.NARROW:
                                VDPAD_OFFSET = (game_manager.ipad) ? 160f : 200f;
                                break;
                            case (int)WidthTypes.NORMAL:
                                VDPAD_OFFSET = (game_manager.ipad) ? 180f : 225f;
                                break;
                            default:
                                VDPAD_OFFSET = (game_manager.ipad) ? 200f : 250f;
                                break;
                        }
                    }
                    // quick_in rises with sensitivity (0.1, 0.15, 0.2), and quick_out is set to 1
                    // - quick_in, so the pair always sums to 1. Both are static on Player, so all
                    // Player instances share them.
                    switch (control_options.sensitivity) {
                        case (int)SensitivityTypes.SMALLEST:
                            Player.quick_in = 0.1f;
                            Player.quick_out = 1f - Player.quick_in;
                            break;
                        case (int)SensitivityTypes.NORMAL:
                            Player.quick_in = 0.15f;
                            Player.quick_out = 1f - Player.quick_in;
                            break;
                        default:
                            Player.quick_in = 0.2f;
                            Player.quick_out = 1f - Player.quick_in;
                            break;
                    }

                    switch (control_options.warp_touch) {
                        case true:
                            touch_button = true;
                            break;
                        default:
                            touch_button = false;
                            break;
                    }

                    // In BUTTONS mode the RIGHT and LEFT branches below choose the same button
                    // types as in TOUCH mode. Only the DYNAMIC choices differ.
                    if (control_options.alignment == (int)AlignmentTypes.DYNAMIC) {
                        // DYNAMIC
                        if (touch_button) {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.SD_SIDE;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.SD_BOTTOM;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.S_MIDDLE;
                                    break;
                            }
                        } else {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.WSD_NORMAL;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.WSD_NORMAL_SWAP;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.WSD_BOTTOM_MIDDLE;
                                    break;
                            }
                        }
                    } else if (control_options.alignment == (int)AlignmentTypes.RIGHT) {
                        // RIGHT
                        if (touch_button) {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.S_L_BOTTOM;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.S_L_SIDE;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.S_L_CORNER;
                                    break;
                            }
                        } else {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.WS_L_BOTTOM;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.WS_L_SIDE;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.WS_L_DIAGONAL;
                                    break;
                            }
                        }
                    } else {
                        // LEFT
                        if (touch_button) {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.S_R_BOTTOM;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.S_R_SIDE;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.S_R_CORNER;
                                    break;
                            }
                        } else {
                            switch (control_options.button_layout) {
                                case (int)LayoutTypes.CLASSIC:
                                    control_options.button_type = ButtonLayoutType.WS_R_BOTTOM;
                                    break;
                                case (int)LayoutTypes.REVERSE:
                                    control_options.button_type = ButtonLayoutType.WS_R_SIDE;
                                    break;
                                case (int)LayoutTypes.ALTERNATE:
                                    control_options.button_type = ButtonLayoutType.WS_R_DIAGONAL;
                                    break;
                            }
                        }
                    }
                    break;
                case MoveInputType.TILT:
                    // TILT turns off touch movement, so only the tilt values set below drive
                    // movement.
                    tilt_movement = true;
                    touch_movement = false;
                    // Raising sensitivity shrinks both TILT_DEADZONE and TILT_RANGE and raises
                    // quick_in (0.18, 0.19, 0.2). At each setting the iPad values are smaller than
                    // the phone values. Anything other than SMALLEST or NORMAL takes the last set.
                    switch (control_options.sensitivity) {
                        case (int)SensitivityTypes.SMALLEST:
                            TILT_DEADZONE = (game_manager.ipad) ? 0.04f : 0.06f;
                            TILT_RANGE = (game_manager.ipad) ? 0.16f : 0.35f;
                            Player.quick_in = 0.18f;
                            Player.quick_out = 1f - Player.quick_in;
                            break;
                        case (int)SensitivityTypes.NORMAL:
                            TILT_DEADZONE = (game_manager.ipad) ? 0.03f : 0.05f;
                            TILT_RANGE = (game_manager.ipad) ? 0.12f : 0.25f;
                            Player.quick_in = 0.19f;
                            Player.quick_out = 1f - Player.quick_in;
                            break;
                        default:
                            TILT_DEADZONE = (game_manager.ipad) ? 0.02f : 0.04f;
                            TILT_RANGE = (game_manager.ipad) ? 0.08f : 0.15f;
                            Player.quick_in = 0.2f;
                            Player.quick_out = 1f - Player.quick_in;
                            break;
                    }

                    switch (control_options.warp_touch) {
                        case true:
                            touch_button = true;
                            break;
                        default:
                            touch_button = false;
                            break;
                    }

                    // regardless of anything
                    if (touch_button) {
                        // TILT ignores alignment. With touch_button, the choices match BUTTONS
                        // DYNAMIC. Without it, they use corner layouts that this file assigns only
                        // in this branch.
                        switch (control_options.button_layout) {
                            case (int)LayoutTypes.CLASSIC:
                                control_options.button_type = ButtonLayoutType.SD_SIDE;
                                break;
                            case (int)LayoutTypes.REVERSE:
                                control_options.button_type = ButtonLayoutType.SD_BOTTOM;
                                break;
                            case (int)LayoutTypes.ALTERNATE:
                                control_options.button_type = ButtonLayoutType.S_MIDDLE;
                                break;
                        }
                    } else {
                        switch (control_options.button_layout) {
                            case (int)LayoutTypes.CLASSIC:
                                control_options.button_type = ButtonLayoutType.WSD_CORNER_BOTTOM;
                                break;
                            case (int)LayoutTypes.REVERSE:
                                control_options.button_type = ButtonLayoutType.WS_CORNERS;
                                break;
                            case (int)LayoutTypes.ALTERNATE:
                                control_options.button_type = ButtonLayoutType.WS_CORNERS_SWAP;
                                break;
                        }
                    }
                    break;
            }
            // Runs after every branch, including an unknown move_type, so the buttons are rebuilt
            // from whatever button_type now holds.
            SetButtons();
        }

        /// <summary>
        /// Length = overlay width / (TOUCH_RANGE × 1.05) - 54. For an overlay 1000 units wide with
        /// TOUCH_RANGE 2.35: 1000 / 2.4675 ≈ 405.3, minus 54 ≈ 351.3.
        /// </summary>
        public float GetSliderSize() {
            return ((OVERLAY_RIGHT - OVERLAY_LEFT) / (TOUCH_RANGE * 1.05f) - 54);
        }

        /// <summary>
        /// Places the slider's two end points in buttons_center[0] and [1] at y = OVERLAY_BOTTOM -
        /// 54. It reads TOUCH_RANGE through GetSliderSize and also reads TOUCH_OFFSET, so
        /// UpdateControlOptions must have set both beforehand.
        /// </summary>
        public void UpdateDynamicSlider() {
            // Update button overlays
            Vector2 button_pos = Vector2.zero;
            button_pos = Vector2.up * (OVERLAY_BOTTOM - 54f);
            var half_slider_size = GetSliderSize() / 2;
            // TOUCH_OFFSET is a fraction of half the overlay width, so 0 keeps the slider centred
            // and 1 - 1/TOUCH_RANGE moves it right until its end meets the overlay's right edge.
            var offset_coord = (OVERLAY_RIGHT - OVERLAY_LEFT) * 0.5f * TOUCH_OFFSET;

            // The ends sit half the slider length on either side of SCREEN_CENTER.x, both shifted
            // by offset_coord. For example, a 351.3 slider with offset 0 puts them at center ±
            // 175.65.
            button_pos.x = SCREEN_CENTER.x - half_slider_size + offset_coord;
            buttons_center[0] = button_pos;

            // Index 1 is the right end and index 0 the left end, because half_slider_size is added
            // here and subtracted above.
            button_pos.x = SCREEN_CENTER.x + half_slider_size + offset_coord;
            buttons_center[1] = button_pos;

            // Check if it is special super situation
            if (control_options.button_type == ButtonLayoutType.SPECIAL && control_options.warp_touch) {
                // For the SPECIAL layout with warp_touch, double_button_super is cleared. Button 3
                // is then rebuilt as a VBUTTON_SIZE_X by VBUTTON_SIZE_Y rectangle, centred on the
                // slider's midpoint and moved 0.7 × VOFFSET_SIDE toward smaller y, and its centre
                // is stored in buttons_center[3].
                double_button_super = false;
                button_pos.x = SCREEN_CENTER.x + offset_coord;
                button_pos.y -= VOFFSET_SIDE * 0.7f;
                buttons[3] = RectButtonVirtual(button_pos, VBUTTON_SIZE_X, VBUTTON_SIZE_Y);
                buttons_center[3] = button_pos;
            }
        }
    }
}
