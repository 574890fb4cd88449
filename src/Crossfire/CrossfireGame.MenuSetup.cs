/*
 * Builds the navigation graphs for the menu screens and fills a 256-entry CharacterInfo table with
 * fixed values. Each Initialize method first calls initMP for every name it will use, then links
 * pairs of points through addActionMP. addActionMP indexes mousePoints by both names and hands the
 * two MouseTabControlPoint objects to a static link method, addDownAction or addRightAction, so a
 * name must already be a key before it is linked. Some links depend on state read at setup time: a
 * target's isEnabled flag or ContentLockConstants.MonetizationAllowed(). The unlocks screen builds
 * its names from unlocks.unlock_name and finishes by calling InitUnlockNeighbors, and
 * GetMousePoints hands the dictionary to other code.
 */
using System.Collections.Generic;

namespace Crossfire {
    public partial class CrossfireGame
    {
        #region Font

        //For editor testing in font making
        public void InitCharInfo() {
            // A new array replaces whatever char_infos held before, so calling this again discards
            // earlier values. The elements are written in place straight after creation, which the
            // language allows only because CharacterInfo is a value type; with a class every slot
            // would be null and the first field write would throw.
            char_infos = new CharacterInfo[256];
            // Sets all seven fields of every one of the 256 entries to zero, so any index that
            // gets no values below keeps all-zero metrics.
            for (int i = 0; i < 256; i++) {
                char_infos[i].x = 0;
                char_infos[i].y = 0;
                char_infos[i].width = 0;
                char_infos[i].height = 0;
                char_infos[i].xoffset = 0;
                char_infos[i].yoffset = 0;
                char_infos[i].xadvance = 0;
            }

            // From here each listed index gets all seven fields written in the same order,
            // overwriting the zeros from the loop. Only the indices named below get values, and
            // each is written once, so removing or reordering a block affects only that entry.
            char_infos[32].x
                = 379;
            char_infos[32].y = 0;
            char_infos[32].width = 3;
            char_infos[32].height = 3;
            char_infos[32].xoffset = -1;
            char_infos[32].yoffset = 79;
            char_infos[32].xadvance
                = 59;
            char_infos[33].x
                = 361;
            char_infos[33].y = 0;
            char_infos[33].width = 17;
            char_infos[33].height = 52;
            char_infos[33].xoffset
                = -1;
            char_infos[33].yoffset
                = 29;
            char_infos[33].xadvance
                = 25;
            char_infos[34].x
                = 281;
            char_infos[34].y
                = 318;
            char_infos[34].width
                = 37;
            char_infos[34].height = 21;
            char_infos[34].xoffset
                = -1;
            char_infos[34].yoffset = 20;
            char_infos[34].xadvance
                = 45;
            char_infos[39].x
                = 319;
            char_infos[39].y = 318;
            char_infos[39].width
                = 17;
            char_infos[39].height = 21;
            char_infos[39].xoffset
                = -1;
            char_infos[39].yoffset = 20;
            char_infos[39].xadvance
                = 25;
            char_infos[43].x = 60;
            char_infos[43].y = 328;
            char_infos[43].width = 52;
            char_infos[43].height = 52;
            char_infos[43].xoffset = -1;
            char_infos[43].yoffset = 29;
            char_infos[43].xadvance
                = 59;
            char_infos[44].x
                = 263;
            char_infos[44].y
                = 318;
            char_infos[44].width = 17;
            char_infos[44].height = 27;
            char_infos[44].xoffset
                = -1;
            char_infos[44].yoffset = 64;
            char_infos[44].xadvance = 25;
            char_infos[45].x = 176;
            char_infos[45].y = 371;
            char_infos[45].width = 32;
            char_infos[45].height = 12;
            char_infos[45].xoffset
                = -1;
            char_infos[45].yoffset = 49;
            char_infos[45].xadvance
                = 40;
            char_infos[46].x
                = 355;
            char_infos[46].y
                = 318;
            char_infos[46].width
                = 17;
            char_infos[46].height
                = 17;
            char_infos[46].xoffset
                = -1;
            char_infos[46].yoffset = 64;
            char_infos[46].xadvance
                = 25;
            char_infos[47].x
                = 0;
            char_infos[47].y = 116;
            char_infos[47].width = 62;
            char_infos[47].height
                = 52;
            char_infos[47].xoffset = -1;
            char_infos[47].yoffset = 29;
            char_infos[47].xadvance
                = 69;
            char_infos[48].x = 63;
            char_infos[48].y
                = 106;
            char_infos[48].width = 62;
            char_infos[48].height = 52;
            char_infos[48].xoffset = -1;
            char_infos[48].yoffset = 29;
            char_infos[48].xadvance
                = 69;
            char_infos[49].x
                = 214;
            char_infos[49].y
                = 318;
            char_infos[49].width = 17;
            char_infos[49].height = 52;
            char_infos[49].xoffset = -1;
            char_infos[49].yoffset = 29;
            char_infos[49].xadvance
                = 25;
            char_infos[50].x = 189;
            char_infos[50].y
                = 106;
            char_infos[50].width = 62;
            char_infos[50].height = 52;
            char_infos[50].xoffset = -1;
            char_infos[50].yoffset = 29;
            char_infos[50].xadvance
                = 69;
            char_infos[51].x = 235;
            char_infos[51].y = 0;
            char_infos[51].width = 62;
            char_infos[51].height = 52;
            char_infos[51].xoffset = -1;
            char_infos[51].yoffset = 29;
            char_infos[51].xadvance
                = 69;
            char_infos[52].x = 315;
            char_infos[52].y
                = 106;
            char_infos[52].width = 62;
            char_infos[52].height = 52;
            char_infos[52].xoffset = -1;
            char_infos[52].yoffset = 29;
            char_infos[52].xadvance
                = 64;
            char_infos[53].x = 0;
            char_infos[53].y
                = 169;
            char_infos[53].width = 62;
            char_infos[53].height = 52;
            char_infos[53].xoffset = -2;
            char_infos[53].yoffset = 29;
            char_infos[53].xadvance
                = 69;
            char_infos[54].x = 63;
            char_infos[54].y
                = 159;
            char_infos[54].width = 62;
            char_infos[54].height = 52;
            char_infos[54].xoffset = -1;
            char_infos[54].yoffset = 29;
            char_infos[54].xadvance
                = 69;
            char_infos[55].x = 126;
            char_infos[55].y
                = 159;
            char_infos[55].width = 62;
            char_infos[55].height = 52;
            char_infos[55].xoffset = -1;
            char_infos[55].yoffset = 29;
            char_infos[55].xadvance
                = 69;
            char_infos[56].x = 189;
            char_infos[56].y
                = 159;
            char_infos[56].width = 62;
            char_infos[56].height = 52;
            char_infos[56].xoffset = -1;
            char_infos[56].yoffset = 29;
            char_infos[56].xadvance
                = 69;
            char_infos[57].x = 252;
            char_infos[57].y
                = 159;
            char_infos[57].width = 62;
            char_infos[57].height = 52;
            char_infos[57].xoffset = -1;
            char_infos[57].yoffset = 29;
            char_infos[57].xadvance
                = 69;
            char_infos[58].x
                = 232;
            char_infos[58].y
                = 318;
            char_infos[58].width = 17;
            char_infos[58].height = 52;
            char_infos[58].xoffset = -1;
            char_infos[58].yoffset = 29;
            char_infos[58].xadvance
                = 25;
            char_infos[59].x = 0;
            char_infos[59].y = 0;
            char_infos[59].width = 17;
            char_infos[59].height = 62;
            char_infos[59].xoffset = -1;
            char_infos[59].yoffset = 29;
            char_infos[59].xadvance
                = 25;
            char_infos[60].x = 0;
            char_infos[60].y
                = 328;
            char_infos[60].width = 59;
            char_infos[60].height = 52;
            char_infos[60].xoffset = -1;
            char_infos[60].yoffset = 29;
            char_infos[60].xadvance
                = 67;
            char_infos[62].x
                = 315;
            char_infos[62].y
                = 265;
            char_infos[62].width = 59;
            char_infos[62].height = 52;
            char_infos[62].xoffset = -1;
            char_infos[62].yoffset = 29;
            char_infos[62].xadvance
                = 67;
            char_infos[63].x
                = 166;
            char_infos[63].y
                = 318;
            char_infos[63].width
                = 47;
            char_infos[63].height = 52;
            char_infos[63].xoffset = -1;
            char_infos[63].yoffset = 29;
            char_infos[63].xadvance
                = 54;
            char_infos[65].x = 0;
            char_infos[65].y
                = 222;
            char_infos[65].width = 62;
            char_infos[65].height = 52;
            char_infos[65].xoffset = -1;
            char_infos[65].yoffset = 29;
            char_infos[65].xadvance
                = 69;
            char_infos[66].x = 63;
            char_infos[66].y
                = 212;
            char_infos[66].width = 62;
            char_infos[66].height = 52;
            char_infos[66].xoffset = -1;
            char_infos[66].yoffset = 29;
            char_infos[66].xadvance
                = 69;
            char_infos[67].x
                = 252;
            char_infos[67].y
                = 53;
            char_infos[67].width = 62;
            char_infos[67].height = 52;
            char_infos[67].xoffset = -1;
            char_infos[67].yoffset = 29;
            char_infos[67].xadvance
                = 69;
            char_infos[68].x = 189;
            char_infos[68].y
                = 212;
            char_infos[68].width = 62;
            char_infos[68].height = 52;
            char_infos[68].xoffset = -1;
            char_infos[68].yoffset = 29;
            char_infos[68].xadvance
                = 69;
            char_infos[69].x = 252;
            char_infos[69].y
                = 212;
            char_infos[69].width = 62;
            char_infos[69].height = 52;
            char_infos[69].xoffset = -1;
            char_infos[69].yoffset = 29;
            char_infos[69].xadvance
                = 69;
            char_infos[70].x = 315;
            char_infos[70].y
                = 212;
            char_infos[70].width = 62;
            char_infos[70].height = 52;
            char_infos[70].xoffset = -1;
            char_infos[70].yoffset = 29;
            char_infos[70].xadvance
                = 69;
            char_infos[71].x = 0;
            char_infos[71].y
                = 275;
            char_infos[71].width = 62;
            char_infos[71].height = 52;
            char_infos[71].xoffset = -1;
            char_infos[71].yoffset = 29;
            char_infos[71].xadvance
                = 69;
            char_infos[72].x = 63;
            char_infos[72].y
                = 265;
            char_infos[72].width = 62;
            char_infos[72].height = 52;
            char_infos[72].xoffset = -1;
            char_infos[72].yoffset = 29;
            char_infos[72].xadvance
                = 69;
            char_infos[73].x
                = 250;
            char_infos[73].y
                = 318;
            char_infos[73].width
                = 12;
            char_infos[73].height = 52;
            char_infos[73].xoffset = -1;
            char_infos[73].yoffset = 29;
            char_infos[73].xadvance
                = 20;
            char_infos[74].x
                = 113;
            char_infos[74].y
                = 318;
            char_infos[74].width = 52;
            char_infos[74].height = 52;
            char_infos[74].xoffset = -1;
            char_infos[74].yoffset = 29;
            char_infos[74].xadvance
                = 59;
            char_infos[75].x = 126;
            char_infos[75].y
                = 265;
            char_infos[75].width = 62;
            char_infos[75].height = 52;
            char_infos[75].xoffset = -1;
            char_infos[75].yoffset = 29;
            char_infos[75].xadvance
                = 69;
            char_infos[76].x = 189;
            char_infos[76].y
                = 265;
            char_infos[76].width = 62;
            char_infos[76].height = 52;
            char_infos[76].xoffset = -1;
            char_infos[76].yoffset = 29;
            char_infos[76].xadvance
                = 69;
            char_infos[77].x = 163;
            char_infos[77].y = 0;
            char_infos[77].width = 71;
            char_infos[77].height = 52;
            char_infos[77].xoffset = -1;
            char_infos[77].yoffset = 29;
            char_infos[77].xadvance
                = 79;
            char_infos[78].x = 252;
            char_infos[78].y
                = 265;
            char_infos[78].width = 62;
            char_infos[78].height = 52;
            char_infos[78].xoffset = -1;
            char_infos[78].yoffset = 29;
            char_infos[78].xadvance
                = 69;
            char_infos[79].x = 298;
            char_infos[79].y = 0;
            char_infos[79].width = 62;
            char_infos[79].height = 52;
            char_infos[79].xoffset = -1;
            char_infos[79].yoffset = 29;
            char_infos[79].xadvance
                = 69;
            char_infos[80].x = 0;
            char_infos[80].y
                = 63;
            char_infos[80].width = 62;
            char_infos[80].height = 52;
            char_infos[80].xoffset = -1;
            char_infos[80].yoffset = 29;
            char_infos[80].xadvance
                = 69;
            char_infos[81].x = 18;
            char_infos[81].y = 0;
            char_infos[81].width = 72;
            char_infos[81].height = 52;
            char_infos[81].xoffset = -1;
            char_infos[81].yoffset = 29;
            char_infos[81].xadvance
                = 74;
            char_infos[82].x = 63;
            char_infos[82].y
                = 53;
            char_infos[82].width = 62;
            char_infos[82].height = 52;
            char_infos[82].xoffset = -1;
            char_infos[82].yoffset = 29;
            char_infos[82].xadvance
                = 69;
            char_infos[83].x = 126;
            char_infos[83].y
                = 53;
            char_infos[83].width = 62;
            char_infos[83].height = 52;
            char_infos[83].xoffset = -1;
            char_infos[83].yoffset = 29;
            char_infos[83].xadvance
                = 69;
            char_infos[84].x = 189;
            char_infos[84].y
                = 53;
            char_infos[84].width = 62;
            char_infos[84].height = 52;
            char_infos[84].xoffset = -1;
            char_infos[84].yoffset = 29;
            char_infos[84].xadvance
                = 69;
            char_infos[85].x = 315;
            char_infos[85].y
                = 53;
            char_infos[85].width = 62;
            char_infos[85].height = 52;
            char_infos[85].xoffset = -1;
            char_infos[85].yoffset = 29;
            char_infos[85].xadvance
                = 69;
            char_infos[86].x
                = 126;
            char_infos[86].y
                = 212;
            char_infos[86].width = 62;
            char_infos[86].height = 52;
            char_infos[86].xoffset = -1;
            char_infos[86].yoffset = 29;
            char_infos[86].xadvance
                = 69;
            char_infos[87].x = 91;
            char_infos[87].y = 0;
            char_infos[87].width = 71;
            char_infos[87].height = 52;
            char_infos[87].xoffset = -1;
            char_infos[87].yoffset = 29;
            char_infos[87].xadvance
                = 79;
            char_infos[88].x
                = 126;
            char_infos[88].y
                = 106;
            char_infos[88].width = 62;
            char_infos[88].height = 52;
            char_infos[88].xoffset = -1;
            char_infos[88].yoffset = 29;
            char_infos[88].xadvance
                = 69;
            char_infos[89].x
                = 252;
            char_infos[89].y
                = 106;
            char_infos[89].width = 62;
            char_infos[89].height = 52;
            char_infos[89].xoffset = -1;
            char_infos[89].yoffset = 29;
            char_infos[89].xadvance
                = 69;
            char_infos[90].x
                = 315;
            char_infos[90].y
                = 159;
            char_infos[90].width = 62;
            char_infos[90].height = 52;
            char_infos[90].xoffset = -1;
            char_infos[90].yoffset = 29;
            char_infos[90].xadvance
                = 69;
            char_infos[95].x = 113;
            char_infos[95].y = 371;
            char_infos[95].width = 62;
            char_infos[95].height = 12;
            char_infos[95].xoffset = -1;
            char_infos[95].yoffset = 69;
            char_infos[95].xadvance
                = 69;
            char_infos[96].x
                = 337;
            char_infos[96].y
                = 318;
            char_infos[96].width = 17;
            char_infos[96].height = 21;
            char_infos[96].xoffset = -1;
            char_infos[96].yoffset = 20;
            char_infos[96].xadvance
                = 25;
        }
        #endregion

        #region Mouse Tab Points
        #region Setting Action Lists
        #region Usefull
        /// <summary>
        /// Simple form of the link helper: no fallback and no enabled check. The call is only as
        /// good as the two names.
        /// </summary>
        private void addActionMP(string fromName, string toName,
            ActionDir action) {
            // Both lookups use the Dictionary indexer, so an unknown fromName or toName throws
            // KeyNotFoundException before action runs, and no link is made.
            action(mousePoints[fromName], mousePoints[toName]);
        }

        /// <summary>
        /// Links fromName to toName, or to altName when toName is disabled. isEnabled is read once,
        /// at the time of this call, so the link only reflects the state when the screen is set up.
        /// altName is used without checking whether it is itself enabled.
        /// </summary>
        private void addActionMP(string fromName, string toName, string altName,
            ActionDir action) {
            // altName is only looked up in the else branch. A misspelled altName therefore goes
            // unnoticed while toName is enabled and throws KeyNotFoundException only once toName
            // is disabled.
            if (mousePoints[toName].isEnabled)
                action(mousePoints[fromName], mousePoints[toName]);
            else {
                // Example from the main menu: if GOOGLE_PLAY_MP is disabled when STORE_MP is
                // wired, STORE_MP's down link goes straight to MORE_GAMES_MP.
                action(mousePoints[fromName], mousePoints[altName]);
            }
        }
        #endregion

        /// <summary>
        /// Main menu graph: a down cycle through the six main entries, a side column of
        /// store-related points whose right links lead into that cycle, and a two-point cycle for
        /// the yes/no prompt.
        /// </summary>
        private void InitializeMainMenu() {
            #region THIS ORDER DOES NOT MATTER
            // All twelve points are created before any link, because every addActionMP call below
            // looks both names up in mousePoints.
            initMP("PLAY_MP");
            initMP("UNLOCKS_MP");
            initMP("ACHIEVE_MP");
            initMP("OPTIONS_MP");
            initMP("MUSIC_MP");
            initMP("EXIT_MP");
            initMP("STORE_MP");
            initMP("YES_MP");
            initMP("NO_MP");
            initMP("BACK_MP");
            initMP("MORE_GAMES_MP");
            initMP("GOOGLE_PLAY_MP");
            #endregion
            #region THIS ORDER MATTERS
            //DOWN
            addActionMP("STORE_MP", "GOOGLE_PLAY_MP",
                "MORE_GAMES_MP", MouseTabControlPoint.addDownAction);
            // Together with the fallback link above, the side column runs STORE_MP to
            // GOOGLE_PLAY_MP to MORE_GAMES_MP, or STORE_MP straight to MORE_GAMES_MP when
            // GOOGLE_PLAY_MP is disabled at this point.
            addActionMP("GOOGLE_PLAY_MP", "MORE_GAMES_MP",
                MouseTabControlPoint.addDownAction);
            // These six down links form a closed cycle: PLAY, UNLOCKS, ACHIEVE, OPTIONS, MUSIC,
            // EXIT and back to PLAY.
            addActionMP("PLAY_MP", "UNLOCKS_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("UNLOCKS_MP", "ACHIEVE_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("ACHIEVE_MP", "OPTIONS_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("OPTIONS_MP", "MUSIC_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("MUSIC_MP", "EXIT_MP",
                MouseTabControlPoint.addDownAction);
            // This link closes the cycle, so moving down from the last entry wraps to the first.
            addActionMP("EXIT_MP", "PLAY_MP",
                MouseTabControlPoint.addDownAction);

            //RIGHT
            addActionMP("STORE_MP", "UNLOCKS_MP",
                MouseTabControlPoint.addRightAction);
            // STORE_MP gets several right links, two here, one more after the monetization check
            // and three more in the else branch. They reach addRightAction in the order written,
            // which is why this block is ordered.
            addActionMP("STORE_MP", "ACHIEVE_MP",
                MouseTabControlPoint.addRightAction);

            // With monetization allowed, GOOGLE_PLAY_MP also gets a right link into the main
            // column. Without it, GOOGLE_PLAY_MP gets no right link in this method.
            if (ContentLockConstants.MonetizationAllowed()) {
                addActionMP("GOOGLE_PLAY_MP", "UNLOCKS_MP",
                    MouseTabControlPoint.addRightAction);
            }

            //RIGHT
            addActionMP("STORE_MP", "PLAY_MP",
                MouseTabControlPoint.addRightAction);
            // MonetizationAllowed() is called again here rather than reusing the first result;
            // both checks pick the same set of links only if it returns the same value both times.
            if (ContentLockConstants.MonetizationAllowed()) {
                addActionMP("MORE_GAMES_MP", "OPTIONS_MP",
                    MouseTabControlPoint.addRightAction);
                addActionMP("MORE_GAMES_MP", "MUSIC_MP",
                    MouseTabControlPoint.addRightAction);
                addActionMP("MORE_GAMES_MP", "EXIT_MP",
                    MouseTabControlPoint.addRightAction);
            } else {
                // Without monetization the right links for OPTIONS, MUSIC and EXIT hang off
                // STORE_MP instead of MORE_GAMES_MP, so STORE_MP ends up with six right links in
                // all.
                addActionMP("STORE_MP", "OPTIONS_MP",
                    MouseTabControlPoint.addRightAction);
                addActionMP("STORE_MP", "MUSIC_MP",
                    MouseTabControlPoint.addRightAction);
                addActionMP("STORE_MP", "EXIT_MP",
                    MouseTabControlPoint.addRightAction);
            }


            // YES and NO link down to each other, so down alternates between the two prompt
            // buttons.
            addActionMP("YES_MP", "NO_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("NO_MP", "YES_MP",
                MouseTabControlPoint.addDownAction);
            #endregion
        }

        /// <summary>
        /// Unlocks screen: ten points named after unlocks.unlock_name entries 0 to 9, arranged as a
        /// left column of 0 to 4 and a right column of 5 to 9, plus BUY and DONE below them.
        /// unlock_name must hold at least ten entries, or the indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void InitializeUnlocks() {

            #region Create MPs
            // i is declared outside the loops because its value after each loop is reused by the
            // link calls that follow.
            int i = 0;
            for (i = 0; i < 5; i++)
                initMP(unlocks.unlock_name[i] + "_MP");
            // Together the two loops create a point for every index from 0 up to 9.
            for (i = 5; i < 10; i++)
                initMP(unlocks.unlock_name[i] + "_MP");
            // Names are built as the unlock name plus the suffix "_MP", so an unlock named X
            // becomes the key "X_MP"; the two fixed buttons follow the same pattern.
            initMP("DONE_MP");
            initMP("BUY_MP");
            #endregion

            //ADD ACTIONS
            addActionMP("SUPER BLAST_MP", "DARKNESS_MP", MouseTabControlPoint.addDownAction);
            // This code has been changed from the old downbuilding procedures
            // also note because of THE GIANT ARMAGEDDON revision wrinkle, we
            // have to start UP to get the middle right

            #region Unlock layout -- non-adjacent pairs...

            for (i = 0; i < 5; i++) {
                // The fixed link just above uses literal names, which must already be keys in
                // mousePoints or the lookup throws. In this loop each left entry i links down to
                // i+1; at i = 4 that links the bottom of the left column, unlock_name[4], down to
                // the top of the right column, unlock_name[5]. The loop leaves i at 5, so the next
                // statement gives unlock_name[4] a second down link, to BUY_MP.
                addActionMP(unlocks.unlock_name[i] + "_MP", unlocks.unlock_name[i + 1] +
                    "_MP", MouseTabControlPoint.addDownAction);
                // Right links pair rows across the columns: 0 with 5, 1 with 6, 2 with 7, 3 with
                // 8, 4 with 9. They run only from left to right here.
                addActionMP(unlocks.unlock_name[i] + "_MP", unlocks.unlock_name[i + 5] +
                    "_MP", MouseTabControlPoint.addRightAction);
            }

            // Finish downboost List
            // Probably only the last is nessecary
            addActionMP(unlocks.unlock_name[i - 1] + "_MP", "BUY_MP",
                MouseTabControlPoint.addDownAction);
            // Chains the right column downward: it adds 5 to 6, 6 to 7, 7 to 8 and 8 to 9.
            for (i = 6; i < 10; i++) {
                // Each pass links unlock_name[i-1] to unlock_name[i]. The loop starts at 6 so it
                // never touches the left column, which the earlier loop already chained.
                addActionMP(unlocks.unlock_name[i - 1] + "_MP", unlocks.unlock_name[i] + "_MP",
                    MouseTabControlPoint.addDownAction);

            }
            // After the loop i equals 10, so the last unlock, unlock_name[9], links down to Done.
            addActionMP(unlocks.unlock_name[i - 1] + "_MP", "DONE_MP",
                MouseTabControlPoint.addDownAction);
            #endregion
            #region Pair-wise -- adjacent pairs to save some trouble
            // BUY and DONE link right to each other, a two-point cycle between the buttons under
            // the grid.
            addActionMP("BUY_MP", "DONE_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("DONE_MP", "BUY_MP",
                MouseTabControlPoint.addRightAction);
            #endregion
            #region Generate Unlock Neighbors
            // Runs only after every unlock point and link above exists.
            InitUnlockNeighbors();
            #endregion
        }

        /// <summary>
        /// Prompt with two points and a single down link from UNLOCK to CANCEL. This method gives
        /// CANCEL no link of its own.
        /// </summary>
        private void InitializeUnlockPrompt() {
            initMP("UNLOCK_MP");
            initMP("CANCEL_MP");

            //DOWN
            addActionMP("UNLOCK_MP", "CANCEL_MP",
                MouseTabControlPoint.addDownAction);
        }

        /// <summary>
        /// Options screen: seven entries in a down cycle, plus GRAPHICS and CLEAR beside it,
        /// reached through right links from DONE and CUSTOMIZE.
        /// </summary>
        private void InitializeOptions() {
            initMP("OPTIONS_TILT_MP");
            initMP("OPTIONS_AUTO_MP");
            initMP("OPTIONS_SOUND_MP");
            initMP("OPTIONS_MUSIC_MP");
            initMP("OPTIONS_CONTROLS_MP");
            initMP("OPTIONS_CUSTOMIZE_MP");
            initMP("OPTIONS_DONE_MP");
            initMP("OPTIONS_GRAPHICS_MP");
            initMP("OPTIONS_CLEAR_MP");

            //DOWN ACTIONS
            addActionMP("OPTIONS_TILT_MP", "OPTIONS_AUTO_MP",
                MouseTabControlPoint.addDownAction);
            // The down chain TILT, AUTO, SOUND, MUSIC, CONTROLS, CUSTOMIZE, DONE is closed by the
            // DONE-to-TILT link below.
            addActionMP("OPTIONS_AUTO_MP", "OPTIONS_SOUND_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("OPTIONS_SOUND_MP", "OPTIONS_MUSIC_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("OPTIONS_MUSIC_MP", "OPTIONS_CONTROLS_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("OPTIONS_CONTROLS_MP", "OPTIONS_CUSTOMIZE_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("OPTIONS_CUSTOMIZE_MP", "OPTIONS_DONE_MP",
                MouseTabControlPoint.addDownAction);
            // Closes the seven-entry down cycle.
            addActionMP("OPTIONS_DONE_MP", "OPTIONS_TILT_MP",
                MouseTabControlPoint.addDownAction);

            //GRAPHICS ACTIONS
            addActionMP("OPTIONS_GRAPHICS_MP", "OPTIONS_DONE_MP",
                MouseTabControlPoint.addRightAction);
            // GRAPHICS and CLEAR link down to each other, a two-point down cycle apart from the
            // main one.
            addActionMP("OPTIONS_GRAPHICS_MP", "OPTIONS_CLEAR_MP",
                MouseTabControlPoint.addDownAction);
            // DONE and GRAPHICS link right to each other, so right from DONE reaches GRAPHICS and
            // right from GRAPHICS returns to DONE.
            addActionMP("OPTIONS_DONE_MP", "OPTIONS_GRAPHICS_MP",
                MouseTabControlPoint.addRightAction);

            //CLEAR CACHE ACTIONS
            addActionMP("OPTIONS_CLEAR_MP", "OPTIONS_GRAPHICS_MP",
                MouseTabControlPoint.addDownAction);
            // CLEAR gets right links to six cycle members, every one except DONE, which is tied to
            // GRAPHICS instead. They are added in top-to-bottom order.
            addActionMP("OPTIONS_CLEAR_MP", "OPTIONS_TILT_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("OPTIONS_CLEAR_MP", "OPTIONS_AUTO_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("OPTIONS_CLEAR_MP", "OPTIONS_SOUND_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("OPTIONS_CLEAR_MP", "OPTIONS_MUSIC_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("OPTIONS_CLEAR_MP", "OPTIONS_CONTROLS_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("OPTIONS_CLEAR_MP", "OPTIONS_CUSTOMIZE_MP",
                MouseTabControlPoint.addRightAction);
            // CUSTOMIZE is the only cycle member given a right link back to CLEAR in this method.
            addActionMP("OPTIONS_CUSTOMIZE_MP", "OPTIONS_CLEAR_MP",
                MouseTabControlPoint.addRightAction);
        }

        /// <summary>
        /// Second options page: two points that link down to each other, so down alternates between
        /// them.
        /// </summary>
        private void InitializeOptions2() {
            initMP("OPTIONS2_AWESOME_MP");
            initMP("OPTIONS2_DONE_MP");

            //DOWN
            addActionMP("OPTIONS2_AWESOME_MP", "OPTIONS2_DONE_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("OPTIONS2_DONE_MP", "OPTIONS2_AWESOME_MP",
                MouseTabControlPoint.addDownAction);
        }

        /// <summary>
        /// Points are created here, but the links are set in a separate method that reads a point's
        /// enabled state at call time.
        /// </summary>
        private void InitializeControls() {
            #region MPs

            initMP("CONTROLS_ALIGNMENT_MP");
            initMP("CONTROLS_SENSITIVITY_MP");
            initMP("CONTROLS_WIDTH_MP");
            initMP("CONTROLS_WARP_MP");
            initMP("CONTROLS_LAYOUT_MP");
            initMP("CONTROLS_DONE_MP");
            #endregion
            // Must follow the initMP calls, because SetControlsActions indexes mousePoints for all
            // six names.
            SetControlsActions();
        }

        /// <summary>
        /// Builds the down cycle ALIGNMENT, SENSITIVITY, WIDTH, WARP, LAYOUT, DONE and back to
        /// ALIGNMENT, leaving WIDTH out when it is disabled.
        /// </summary>
        private void SetControlsActions() {
            //DOWN
            addActionMP("CONTROLS_ALIGNMENT_MP", "CONTROLS_SENSITIVITY_MP",
                MouseTabControlPoint.addDownAction);
            // Example: with WIDTH disabled, SENSITIVITY links down straight to WARP; with it
            // enabled, SENSITIVITY links to WIDTH and the next check adds WIDTH to WARP.
            addActionMP("CONTROLS_SENSITIVITY_MP", "CONTROLS_WIDTH_MP", "CONTROLS_WARP_MP",
                MouseTabControlPoint.addDownAction);
            // The same isEnabled check as the fallback above, so a disabled WIDTH point gets no
            // down link at all.
            if (mousePoints["CONTROLS_WIDTH_MP"].isEnabled) {
                addActionMP("CONTROLS_WIDTH_MP", "CONTROLS_WARP_MP",
                    MouseTabControlPoint.addDownAction);
            }
            addActionMP("CONTROLS_WARP_MP", "CONTROLS_LAYOUT_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("CONTROLS_LAYOUT_MP", "CONTROLS_DONE_MP",
                MouseTabControlPoint.addDownAction);
            // Closes the cycle so down from DONE wraps to the first control.
            addActionMP("CONTROLS_DONE_MP", "CONTROLS_ALIGNMENT_MP",
                MouseTabControlPoint.addDownAction);
        }

        /// <summary>
        /// Music player: nine points in several columns, many with more than one down or right
        /// link.
        /// </summary>
        private void InitializeMusicPlayer() {
            #region MPs
            initMP("MUSIC_PREV_MP");
            initMP("MUSIC_PLAY_MP");
            initMP("MUSIC_NEXT_MP");
            initMP("MUSIC_REW_MP");
            initMP("MUSIC_FFW_MP");
            initMP("MUSIC_FILTER_MP");
            initMP("MUSIC_PITCH_MP");
            initMP("MUSIC_RESET_MP");
            initMP("MUSIC_DONE_MP");
            #endregion

            //DOWN -- MAIN COLUMN
            addActionMP("MUSIC_DONE_MP", "MUSIC_PREV_MP",
                MouseTabControlPoint.addDownAction);
            // DONE gets three down links in this block: PREV, then NEXT, then PLAY, passed to
            // addDownAction in that order.
            addActionMP("MUSIC_DONE_MP", "MUSIC_NEXT_MP",
                MouseTabControlPoint.addDownAction);
            // Last of DONE's three down links.
            addActionMP("MUSIC_DONE_MP", "MUSIC_PLAY_MP",
                MouseTabControlPoint.addDownAction);

            //DOWN -- MEDIUM COLUMN
            addActionMP("MUSIC_PREV_MP", "MUSIC_REW_MP",
                MouseTabControlPoint.addDownAction);
            // NEXT's down link leads to FFW; its right link, added next, leads back to PREV.
            addActionMP("MUSIC_NEXT_MP", "MUSIC_FFW_MP",
                MouseTabControlPoint.addDownAction);
            // Right from NEXT goes to PREV, joining the two ends of the transport row.
            addActionMP("MUSIC_NEXT_MP", "MUSIC_PREV_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("MUSIC_PLAY_MP", "MUSIC_FFW_MP",
                MouseTabControlPoint.addDownAction);
            // PLAY gets two down links, FFW first and then REW.
            addActionMP("MUSIC_PLAY_MP", "MUSIC_REW_MP",
                MouseTabControlPoint.addDownAction);

            //DOWN -- LAST COLUMN
            addActionMP("MUSIC_FFW_MP", "MUSIC_FILTER_MP",
                MouseTabControlPoint.addDownAction);
            // With the FFW-to-FILTER link above, this chain runs FFW, FILTER, PITCH, RESET, and on
            // to DONE.
            addActionMP("MUSIC_FILTER_MP", "MUSIC_PITCH_MP",
                MouseTabControlPoint.addDownAction);
            addActionMP("MUSIC_PITCH_MP", "MUSIC_RESET_MP",
                MouseTabControlPoint.addDownAction);
            // DONE's own down links lead back to the transport row, so this chain loops round.
            addActionMP("MUSIC_RESET_MP", "MUSIC_DONE_MP",
                MouseTabControlPoint.addDownAction);

            //discerning edgecases
            //left inner column
            addActionMP("MUSIC_REW_MP", "MUSIC_FILTER_MP",
                MouseTabControlPoint.addDownAction);
            // REW links down to FILTER, the same target as FFW, and right to FFW.
            addActionMP("MUSIC_REW_MP", "MUSIC_FFW_MP",
                MouseTabControlPoint.addRightAction);

            //3rd  column
            addActionMP("MUSIC_PREV_MP", "MUSIC_REW_MP",
                MouseTabControlPoint.addRightAction);
            // PREV gets four right links in order: REW, RESET, DONE, PLAY.
            addActionMP("MUSIC_PREV_MP", "MUSIC_RESET_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("MUSIC_PREV_MP", "MUSIC_DONE_MP",
                MouseTabControlPoint.addRightAction);
            // Last of PREV's four right links.
            addActionMP("MUSIC_PREV_MP", "MUSIC_PLAY_MP",
                MouseTabControlPoint.addRightAction);

            //4rd  column
            addActionMP("MUSIC_FFW_MP", "MUSIC_NEXT_MP",
                MouseTabControlPoint.addRightAction);
            // NEXT is the right target of four points: FFW, RESET, DONE and PLAY.
            addActionMP("MUSIC_RESET_MP", "MUSIC_NEXT_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("MUSIC_DONE_MP", "MUSIC_NEXT_MP",
                MouseTabControlPoint.addRightAction);
            addActionMP("MUSIC_PLAY_MP", "MUSIC_NEXT_MP",
                MouseTabControlPoint.addRightAction);
        }

        /// <summary>
        /// Store screen: four item points and a back point in one down cycle.
        /// </summary>
        private void InitializeStore() {
            #region Create MPs
            int i = 0;
            // Names come from string concatenation, so i = 2 gives "STOREITEM2_MP".
            for (i = 0; i < 4; i++)
                initMP("STOREITEM" + i + "_MP");
            initMP("STORE_BACK_MP");
            #endregion

            //Move down to link
            for (i = 1; i < 4; i++) {
                // Links item 0 to 1, 1 to 2, 2 to 3. The loop leaves i at 4, so the next call
                // links STOREITEM3_MP down to STORE_BACK_MP.
                addActionMP("STOREITEM" + (i - 1) + "_MP", "STOREITEM" + i + "_MP",
                    MouseTabControlPoint.addDownAction);
            }

            //Go up back
            addActionMP("STOREITEM" + (i - 1) + "_MP", "STORE_BACK_MP",
                MouseTabControlPoint.addDownAction);
            // Closes the cycle: down from back wraps to the first item, giving five points in one
            // loop.
            addActionMP("STORE_BACK_MP", "STOREITEM0_MP",
                MouseTabControlPoint.addDownAction);
        }

        /// <summary>
        /// One point and no links, so nothing is connected to it in this method.
        /// </summary>
        private void InitializeStory() {
            initMP("SHOW_TUTORIAL_MP");
        }
        #endregion
        #endregion

        #region Mousepoints Container
        /// <summary>
        /// Returns the field itself, not a copy, so any change a caller makes to the dictionary
        /// changes the points every addActionMP lookup in this class sees.
        /// </summary>
        public Dictionary<string, MouseTabControlPoint> GetMousePoints() {
            return mousePoints;
        }
        #endregion
    }
}
