/*
 * Returns a freshly built list of GameStageLevel entries for one stage name, found by testing that
 * name against a long run of string literals, one if-test per entry. The tests are independent ifs
 * with no else and no early return, so every test runs on every call and each one that matches
 * appends a single entry. Entries for one name are written, and so returned, in ascending order of
 * the second constructor argument, which climbs by 9 from entry to entry. Nothing is cached or
 * shared between calls, and a name matching no literal gives an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds no fields, so there is no shared state to initialise or reset and no required order of
/// calls; every result is rebuilt from the literals in GetGameStageLevels. The data covers 25
/// distinct names and 531 entries in all: two names have 23 entries, nine have 22, seven have 21
/// and seven have 20, as the opening comment of each name's run spells out.
/// </summary>
public static class GameStageLevelData
{
    /// <summary>
    /// Matches p_name with C#'s string ==, an ordinal, case-sensitive comparison, so "base_pvp"
    /// matches its run but "base_PVP" or a name with trailing spaces matches nothing. A null p_name
    /// compares unequal to every literal and returns an empty list instead of throwing. Each entry
    /// receives p_name itself as its first argument and null as its fourth. The fifth argument
    /// equals 1500 + 20 × the second and the sixth equals 500 + 10 × the second: level 1 gives 1520
    /// and 510, level 100 gives 3500 and 1500.
    /// </summary>
    public static List<GameStageLevel> GetGameStageLevels(string p_name)
    {
        // A new list per call means the caller owns the result outright; sorting, adding to or
        // clearing it cannot change what a later call returns. It starts at default capacity and
        // grows as entries are appended, reaching at most 23 items for one name.
        List<GameStageLevel> list = new List<GameStageLevel>();
        
        // Opens the 23 tests for "base_GARBAGE", whose second argument runs 1, 10, 19, … 199,
        // since (199 − 1) / 9 + 1 = 23. Every run repeats its literal in each of its ifs rather
        // than grouping entries under one test, so a new entry needs its own if with the exact
        // same literal, and a mistyped literal drops that entry from the list without any error.
        if (p_name == "base_GARBAGE")
        {
            // The digit in the third argument follows the second argument across the whole method:
            // 1 for values 1–20, 2 for 21–40 and 3 for 41 and above. Here levels 1, 10 and 19
            // carry "nodef1…", 28 and 37 carry "nodef2…", and 46 onward carry "nodef3…". The
            // suffix rotates plain, "_boss", "_ship" from each entry to the next.
            list.Add(new GameStageLevel(p_name, 1, "nodef1", null, 1520, 510, 7));
        }
        if (p_name == "base_GARBAGE")
        {
            // Level 10 recurs under "base_JAIL" with the same derived pair, 1700 and 600, but with
            // "nodef1" and a seventh argument of 9 instead of "nodef1_boss" and 2. Only p_name
            // selects the run, so equal second arguments in different runs never meet inside one
            // result.
            list.Add(new GameStageLevel(p_name, 10, "nodef1_boss", null, 1700, 600, 2));
        }
        if (p_name == "base_GARBAGE")
        {
            // Level 19 is the last entry here to take digit 1, since 19 ≤ 20; the next entry, 19 +
            // 9 = 28, falls in the 21–40 range and carries "nodef2".
            list.Add(new GameStageLevel(p_name, 19, "nodef1_ship", null, 1880, 690, 9));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 28, "nodef2", null, 2060, 780, 17));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 37, "nodef2_boss", null, 2240, 870, 14));
        }
        if (p_name == "base_GARBAGE")
        {
            // Worked derivation for level 46: 1500 + 20 × 46 = 2420 and 500 + 10 × 46 = 960, the
            // two values written here. Each further entry adds 9 to the level, 180 to the fifth
            // argument and 90 to the sixth, so hand-edited values can be checked against that
            // step.
            list.Add(new GameStageLevel(p_name, 46, "nodef3_ship", null, 2420, 960, 13));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 55, "nodef3", null, 2600, 1050, 7));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 64, "nodef3_boss", null, 2780, 1140, 9));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 73, "nodef3_ship", null, 2960, 1230, 16));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 82, "nodef3", null, 3140, 1320, 8));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 91, "nodef3_boss", null, 3320, 1410, 9));
        }
        if (p_name == "base_GARBAGE")
        {
            // Level 100 lands on round derived values, 1500 + 2000 = 3500 and 500 + 1000 = 1500;
            // the same pair appears under "base_JAIL" and "base_WALL", which follow this name's
            // level sequence.
            list.Add(new GameStageLevel(p_name, 100, "nodef3_ship", null, 3500, 1500, 10));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 109, "nodef3", null, 3680, 1590, 7));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 118, "nodef3_boss", null, 3860, 1680, 11));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 127, "nodef3_ship", null, 4040, 1770, 8));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 136, "nodef3", null, 4220, 1860, 7));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 145, "nodef3_boss", null, 4400, 1950, 13));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 154, "nodef3_ship", null, 4580, 2040, 17));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 163, "nodef3", null, 4760, 2130, 9));
        }
        if (p_name == "base_GARBAGE")
        {
            // The seventh argument drops to 2 here after 9 on the previous entry; within this run
            // it ranges from 2 to 17 with no link to the level, so unlike the fifth and sixth it
            // cannot be derived and has to be edited by hand.
            list.Add(new GameStageLevel(p_name, 172, "nodef3_boss", null, 4940, 2220, 2));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 181, "nodef3_ship", null, 5120, 2310, 15));
        }
        if (p_name == "base_GARBAGE")
        {
            list.Add(new GameStageLevel(p_name, 190, "nodef3", null, 5300, 2400, 11));
        }
        if (p_name == "base_GARBAGE")
        {
            // Last entry for this name: 199 = 1 + 9 × 22 is the largest value in the sequence not
            // above 200, giving 1500 + 3980 = 5480 and 500 + 1990 = 2490.
            list.Add(new GameStageLevel(p_name, 199, "nodef3_boss", null, 5480, 2490, 15));
        }
        // Opens the 23 entries for "base_TOWN", levels 2, 11, … 200. Its levels leave remainder 2
        // when divided by 9, like those of "base_DEATH_JET" from 11, "base_pvp" from 20 and
        // "base_EMPIRE" from 29, so these four runs overlap on many second-argument values while
        // differing in strings and seventh arguments. The suffix here rotates "_boss", "_ship",
        // plain.
        if (p_name == "base_TOWN")
        {
            // Level 2 gives 1500 + 40 = 1540 and 500 + 20 = 520, one step of 20 and 10 above the
            // first "base_GARBAGE" entry.
            list.Add(new GameStageLevel(p_name, 2, "nodef1_boss", null, 1540, 520, 10));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 11, "nodef1_ship", null, 1720, 610, 17));
        }
        if (p_name == "base_TOWN")
        {
            // Level 20 is the upper edge of the digit-1 range, so this "nodef1" entry is the last
            // with that digit here; level 29 next takes "nodef2_boss".
            list.Add(new GameStageLevel(p_name, 20, "nodef1", null, 1900, 700, 16));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 29, "nodef2_boss", null, 2080, 790, 11));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 38, "nodef2_ship", null, 2260, 880, 15));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 47, "nodef3", null, 2440, 970, 11));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 56, "nodef3_boss", null, 2620, 1060, 2));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 65, "nodef3_ship", null, 2800, 1150, 10));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 74, "nodef3", null, 2980, 1240, 16));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 83, "nodef3_boss", null, 3160, 1330, 8));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 92, "nodef3_ship", null, 3340, 1420, 16));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 101, "nodef3", null, 3520, 1510, 14));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 110, "nodef3_boss", null, 3700, 1600, 14));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 119, "nodef3_ship", null, 3880, 1690, 16));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 128, "nodef3", null, 4060, 1780, 9));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 137, "nodef3_boss", null, 4240, 1870, 13));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 146, "nodef3_ship", null, 4420, 1960, 15));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 155, "nodef3", null, 4600, 2050, 13));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 164, "nodef3_boss", null, 4780, 2140, 13));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 173, "nodef3_ship", null, 4960, 2230, 11));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 182, "nodef3", null, 5140, 2320, 17));
        }
        if (p_name == "base_TOWN")
        {
            list.Add(new GameStageLevel(p_name, 191, "nodef3_boss", null, 5320, 2410, 14));
        }
        if (p_name == "base_TOWN")
        {
            // Level 200 is the largest second argument in the method and so produces the largest
            // derived pair, 5500 and 2500; "base_DEATH_JET", "base_pvp" and "base_EMPIRE" end on
            // the same level.
            list.Add(new GameStageLevel(p_name, 200, "nodef3_ship", null, 5500, 2500, 14));
        }
        // Opens the 22 entries for "base_ROCK", levels 3 through 192, since 3 + 9 × 21 = 192.
        // "base_HELIPAD" starts at 12 on the same remainder-3 sequence. Suffixes rotate "_ship",
        // plain, "_boss", and the seventh argument here spans 2 to 19.
        if (p_name == "base_ROCK")
        {
            // Level 3 gives 1500 + 60 = 1560 and 500 + 30 = 530.
            list.Add(new GameStageLevel(p_name, 3, "nodef1_ship", null, 1560, 530, 19));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 12, "nodef1", null, 1740, 620, 2));
        }
        if (p_name == "base_ROCK")
        {
            // Level 21 is the smallest level that takes digit 2, so this run goes from "nodef1" at
            // 12 straight to "nodef2_boss" here.
            list.Add(new GameStageLevel(p_name, 21, "nodef2_boss", null, 1920, 710, 17));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 30, "nodef2_ship", null, 2100, 800, 10));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 39, "nodef2", null, 2280, 890, 14));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 48, "nodef3_boss", null, 2460, 980, 7));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 57, "nodef3_ship", null, 2640, 1070, 8));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 66, "nodef3", null, 2820, 1160, 7));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 75, "nodef3_boss", null, 3000, 1250, 14));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 84, "nodef3_ship", null, 3180, 1340, 16));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 93, "nodef3", null, 3360, 1430, 14));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 102, "nodef3_boss", null, 3540, 1520, 7));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 111, "nodef3_ship", null, 3720, 1610, 9));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 120, "nodef3", null, 3900, 1700, 8));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 129, "nodef3_boss", null, 4080, 1790, 14));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 138, "nodef3_ship", null, 4260, 1880, 7));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 147, "nodef3", null, 4440, 1970, 7));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 156, "nodef3_boss", null, 4620, 2060, 10));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 165, "nodef3_ship", null, 4800, 2150, 9));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 174, "nodef3", null, 4980, 2240, 2));
        }
        if (p_name == "base_ROCK")
        {
            list.Add(new GameStageLevel(p_name, 183, "nodef3_boss", null, 5160, 2330, 19));
        }
        if (p_name == "base_ROCK")
        {
            // Closing entry at 192: 1500 + 3840 = 5340 and 500 + 1920 = 2420. The next value in
            // the sequence, 201, would pass 200, the highest level used anywhere in the method.
            list.Add(new GameStageLevel(p_name, 192, "nodef3_ship", null, 5340, 2420, 17));
        }
        // Opens the 22 entries for "base_AMBUSH", levels 4 through 193. Remainder 4 modulo 9 is
        // shared with "base_SNOW", which starts at 22, so both runs hold entries for 22, 31, … 193
        // with different strings. Suffixes rotate plain, "_boss", "_ship".
        if (p_name == "base_AMBUSH")
        {
            // Level 4 gives 1580 and 540.
            list.Add(new GameStageLevel(p_name, 4, "nodef1", null, 1580, 540, 7));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 13, "nodef1_boss", null, 1760, 630, 14));
        }
        if (p_name == "base_AMBUSH")
        {
            // Level 22 here is "nodef2_ship" with seventh argument 8, while "base_SNOW" has "def2"
            // and 11 for the same level; only the name passed in decides which one a caller sees.
            list.Add(new GameStageLevel(p_name, 22, "nodef2_ship", null, 1940, 720, 8));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 31, "nodef2", null, 2120, 810, 19));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 40, "nodef2_boss", null, 2300, 900, 19));
        }
        if (p_name == "base_AMBUSH")
        {
            // At 49 the digit turns to 3, the first level in this run at or above 41; the entry
            // before, at 40, still carries "nodef2_boss".
            list.Add(new GameStageLevel(p_name, 49, "nodef3_ship", null, 2480, 990, 11));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 58, "nodef3", null, 2660, 1080, 14));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 67, "nodef3_boss", null, 2840, 1170, 13));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 76, "nodef3_ship", null, 3020, 1260, 9));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 85, "nodef3", null, 3200, 1350, 8));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 94, "nodef3_boss", null, 3380, 1440, 17));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 103, "nodef3_ship", null, 3560, 1530, 13));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 112, "nodef3", null, 3740, 1620, 8));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 121, "nodef3_boss", null, 3920, 1710, 17));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 130, "nodef3_ship", null, 4100, 1800, 8));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 139, "nodef3", null, 4280, 1890, 11));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 148, "nodef3_boss", null, 4460, 1980, 17));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 157, "nodef3_ship", null, 4640, 2070, 11));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 166, "nodef3", null, 4820, 2160, 7));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 175, "nodef3_boss", null, 5000, 2250, 10));
        }
        if (p_name == "base_AMBUSH")
        {
            list.Add(new GameStageLevel(p_name, 184, "nodef3_ship", null, 5180, 2340, 13));
        }
        if (p_name == "base_AMBUSH")
        {
            // Closing entry at 193: 1500 + 3860 = 5360 and 500 + 1930 = 2430.
            list.Add(new GameStageLevel(p_name, 193, "nodef3", null, 5360, 2430, 13));
        }
        // Opens the 22 entries for "base_CITY", levels 5 through 194, a remainder-5 sequence it
        // shares with "base_MUSEUM" from 23 onward. Suffixes rotate "_boss", "_ship", plain.
        if (p_name == "base_CITY")
        {
            // Level 5 gives 1500 + 100 = 1600 and 500 + 50 = 550.
            list.Add(new GameStageLevel(p_name, 5, "nodef1_boss", null, 1600, 550, 9));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 14, "nodef1_ship", null, 1780, 640, 17));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 23, "nodef2", null, 1960, 730, 11));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 32, "nodef2_boss", null, 2140, 820, 9));
        }
        if (p_name == "base_CITY")
        {
            // Level 41 is the lowest value taking digit 3, so this run moves from "nodef2_boss" at
            // 32 to "nodef3_ship" here.
            list.Add(new GameStageLevel(p_name, 41, "nodef3_ship", null, 2320, 910, 7));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 50, "nodef3", null, 2500, 1000, 2));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 59, "nodef3_boss", null, 2680, 1090, 19));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 68, "nodef3_ship", null, 2860, 1180, 9));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 77, "nodef3", null, 3040, 1270, 17));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 86, "nodef3_boss", null, 3220, 1360, 9));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 95, "nodef3_ship", null, 3400, 1450, 9));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 104, "nodef3", null, 3580, 1540, 11));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 113, "nodef3_boss", null, 3760, 1630, 11));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 122, "nodef3_ship", null, 3940, 1720, 2));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 131, "nodef3", null, 4120, 1810, 8));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 140, "nodef3_boss", null, 4300, 1900, 9));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 149, "nodef3_ship", null, 4480, 1990, 9));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 158, "nodef3", null, 4660, 2080, 2));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 167, "nodef3_boss", null, 4840, 2170, 15));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 176, "nodef3_ship", null, 5020, 2260, 16));
        }
        if (p_name == "base_CITY")
        {
            list.Add(new GameStageLevel(p_name, 185, "nodef3", null, 5200, 2350, 15));
        }
        if (p_name == "base_CITY")
        {
            // Closing entry at 194: 5380 and 2440.
            list.Add(new GameStageLevel(p_name, 194, "nodef3_boss", null, 5380, 2440, 10));
        }
        // Opens the 22 entries for "base_ROCK2", levels 6 through 195, and the first run whose
        // strings use the "def" family instead of "nodef"; that family appears in eight other
        // runs. Its remainder-6 sequence is shared with "base_DESERT_BASE" from 15 and
        // "base_WHOUSE" from 24. Suffixes rotate "_ship", plain, "_boss".
        if (p_name == "base_ROCK2")
        {
            // Level 6 gives 1620 and 560; both this entry and the next carry a seventh argument of
            // 2.
            list.Add(new GameStageLevel(p_name, 6, "def1_ship", null, 1620, 560, 2));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 15, "def1", null, 1800, 650, 2));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 24, "def2_boss", null, 1980, 740, 17));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 33, "def2_ship", null, 2160, 830, 7));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 42, "def3", null, 2340, 920, 15));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 51, "def3_boss", null, 2520, 1010, 9));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 60, "def3_ship", null, 2700, 1100, 14));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 69, "def3", null, 2880, 1190, 8));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 78, "def3_boss", null, 3060, 1280, 11));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 87, "def3_ship", null, 3240, 1370, 13));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 96, "def3", null, 3420, 1460, 10));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 105, "def3_boss", null, 3600, 1550, 19));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 114, "def3_ship", null, 3780, 1640, 9));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 123, "def3", null, 3960, 1730, 19));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 132, "def3_boss", null, 4140, 1820, 15));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 141, "def3_ship", null, 4320, 1910, 17));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 150, "def3", null, 4500, 2000, 7));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 159, "def3_boss", null, 4680, 2090, 17));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 168, "def3_ship", null, 4860, 2180, 15));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 177, "def3", null, 5040, 2270, 19));
        }
        if (p_name == "base_ROCK2")
        {
            list.Add(new GameStageLevel(p_name, 186, "def3_boss", null, 5220, 2360, 2));
        }
        if (p_name == "base_ROCK2")
        {
            // Closing entry at 195: 5400 and 2450, the same pair as the last "base_DESERT_BASE"
            // and "base_WHOUSE" entries.
            list.Add(new GameStageLevel(p_name, 195, "def3_ship", null, 5400, 2450, 19));
        }
        // Opens the 22 entries for "base_METRO", levels 7 through 196. The remainder-7 sequence is
        // shared with "base_BUILDING" from 16 and "base_ARENA" from 25. Strings use the "nodef"
        // family; suffixes rotate plain, "_boss", "_ship".
        if (p_name == "base_METRO")
        {
            // Level 7 gives 1640 and 570.
            list.Add(new GameStageLevel(p_name, 7, "nodef1", null, 1640, 570, 7));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 16, "nodef1_boss", null, 1820, 660, 15));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 25, "nodef2_ship", null, 2000, 750, 13));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 34, "nodef2", null, 2180, 840, 15));
        }
        if (p_name == "base_METRO")
        {
            // Level 43 takes digit 3 because 43 ≥ 41, so the run goes from "nodef2" at 34 to
            // "nodef3_boss" here.
            list.Add(new GameStageLevel(p_name, 43, "nodef3_boss", null, 2360, 930, 7));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 52, "nodef3_ship", null, 2540, 1020, 10));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 61, "nodef3", null, 2720, 1110, 7));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 70, "nodef3_boss", null, 2900, 1200, 15));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 79, "nodef3_ship", null, 3080, 1290, 8));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 88, "nodef3", null, 3260, 1380, 9));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 97, "nodef3_boss", null, 3440, 1470, 17));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 106, "nodef3_ship", null, 3620, 1560, 15));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 115, "nodef3", null, 3800, 1650, 2));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 124, "nodef3_boss", null, 3980, 1740, 15));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 133, "nodef3_ship", null, 4160, 1830, 17));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 142, "nodef3", null, 4340, 1920, 17));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 151, "nodef3_boss", null, 4520, 2010, 13));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 160, "nodef3_ship", null, 4700, 2100, 7));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 169, "nodef3", null, 4880, 2190, 9));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 178, "nodef3_boss", null, 5060, 2280, 10));
        }
        if (p_name == "base_METRO")
        {
            list.Add(new GameStageLevel(p_name, 187, "nodef3_ship", null, 5240, 2370, 7));
        }
        if (p_name == "base_METRO")
        {
            // Closing entry at 196: 5420 and 2460.
            list.Add(new GameStageLevel(p_name, 196, "nodef3", null, 5420, 2460, 7));
        }
        // Opens the 22 entries for "base_FOREST", levels 8 through 197, in the "def" family.
        // "base_DESERT" from 17 and "base_FUEL" from 26 follow the same remainder-8 sequence.
        // Suffixes rotate "_boss", "_ship", plain.
        if (p_name == "base_FOREST")
        {
            // Level 8 gives 1660 and 580.
            list.Add(new GameStageLevel(p_name, 8, "def1_boss", null, 1660, 580, 2));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 17, "def1_ship", null, 1840, 670, 7));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 26, "def2", null, 2020, 760, 17));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 35, "def2_boss", null, 2200, 850, 15));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 44, "def3_ship", null, 2380, 940, 10));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 53, "def3", null, 2560, 1030, 8));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 62, "def3_boss", null, 2740, 1120, 16));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 71, "def3_ship", null, 2920, 1210, 10));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 80, "def3", null, 3100, 1300, 2));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 89, "def3_boss", null, 3280, 1390, 17));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 98, "def3_ship", null, 3460, 1480, 13));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 107, "def3", null, 3640, 1570, 10));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 116, "def3_boss", null, 3820, 1660, 16));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 125, "def3_ship", null, 4000, 1750, 7));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 134, "def3", null, 4180, 1840, 8));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 143, "def3_boss", null, 4360, 1930, 15));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 152, "def3_ship", null, 4540, 2020, 14));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 161, "def3", null, 4720, 2110, 19));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 170, "def3_boss", null, 4900, 2200, 15));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 179, "def3_ship", null, 5080, 2290, 2));
        }
        if (p_name == "base_FOREST")
        {
            list.Add(new GameStageLevel(p_name, 188, "def3", null, 5260, 2380, 2));
        }
        if (p_name == "base_FOREST")
        {
            // Closing entry at 197: 5440 and 2470.
            list.Add(new GameStageLevel(p_name, 197, "def3_boss", null, 5440, 2470, 17));
        }
        // Opens the 22 entries for "base_FOREST2", levels 9 through 198, the multiples of 9,
        // shared with "base_PYRAMID" from 18 and "base_BRIDGE" from 27. The == test is exact
        // rather than a prefix match, so "base_FOREST" never picks up these entries, nor this name
        // those of "base_FOREST". Suffixes rotate "_ship", plain, "_boss".
        if (p_name == "base_FOREST2")
        {
            // Level 9 gives 1680 and 590.
            list.Add(new GameStageLevel(p_name, 9, "nodef1_ship", null, 1680, 590, 10));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 18, "nodef1", null, 1860, 680, 16));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 27, "nodef2_boss", null, 2040, 770, 11));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 36, "nodef2_ship", null, 2220, 860, 8));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 45, "nodef3", null, 2400, 950, 8));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 54, "nodef3_boss", null, 2580, 1040, 2));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 63, "nodef3_ship", null, 2760, 1130, 11));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 72, "nodef3", null, 2940, 1220, 19));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 81, "nodef3_boss", null, 3120, 1310, 10));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 90, "nodef3_ship", null, 3300, 1400, 13));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 99, "nodef3", null, 3480, 1490, 8));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 108, "nodef3_boss", null, 3660, 1580, 7));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 117, "nodef3_ship", null, 3840, 1670, 16));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 126, "nodef3", null, 4020, 1760, 8));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 135, "nodef3_boss", null, 4200, 1850, 10));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 144, "nodef3_ship", null, 4380, 1940, 9));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 153, "nodef3", null, 4560, 2030, 10));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 162, "nodef3_boss", null, 4740, 2120, 7));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 171, "nodef3_ship", null, 4920, 2210, 11));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 180, "nodef3", null, 5100, 2300, 8));
        }
        if (p_name == "base_FOREST2")
        {
            list.Add(new GameStageLevel(p_name, 189, "nodef3_boss", null, 5280, 2390, 13));
        }
        if (p_name == "base_FOREST2")
        {
            // Closing entry at 198: 5460 and 2480.
            list.Add(new GameStageLevel(p_name, 198, "nodef3_ship", null, 5460, 2480, 13));
        }
        // Opens the 22 entries for "base_JAIL", levels 10 through 199, on the remainder-1 sequence
        // it shares with "base_GARBAGE" and "base_WALL". Suffixes rotate plain, "_boss", "_ship".
        if (p_name == "base_JAIL")
        {
            // Level 10 gives 1700 and 600, matching the derived pair of the second "base_GARBAGE"
            // entry.
            list.Add(new GameStageLevel(p_name, 10, "nodef1", null, 1700, 600, 9));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 19, "nodef1_boss", null, 1880, 690, 16));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 28, "nodef2_ship", null, 2060, 780, 13));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 37, "nodef2", null, 2240, 870, 7));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 46, "nodef3_boss", null, 2420, 960, 15));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 55, "nodef3_ship", null, 2600, 1050, 2));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 64, "nodef3", null, 2780, 1140, 14));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 73, "nodef3_boss", null, 2960, 1230, 16));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 82, "nodef3_ship", null, 3140, 1320, 15));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 91, "nodef3", null, 3320, 1410, 2));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 100, "nodef3_boss", null, 3500, 1500, 10));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 109, "nodef3_ship", null, 3680, 1590, 14));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 118, "nodef3", null, 3860, 1680, 7));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 127, "nodef3_boss", null, 4040, 1770, 19));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 136, "nodef3_ship", null, 4220, 1860, 9));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 145, "nodef3", null, 4400, 1950, 19));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 154, "nodef3_boss", null, 4580, 2040, 11));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 163, "nodef3_ship", null, 4760, 2130, 10));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 172, "nodef3", null, 4940, 2220, 15));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 181, "nodef3_boss", null, 5120, 2310, 2));
        }
        if (p_name == "base_JAIL")
        {
            list.Add(new GameStageLevel(p_name, 190, "nodef3_ship", null, 5300, 2400, 7));
        }
        if (p_name == "base_JAIL")
        {
            // Closing entry at 199 with "nodef3"; the same level closes "base_GARBAGE" with
            // "nodef3_boss" and "base_WALL" with "def3_ship".
            list.Add(new GameStageLevel(p_name, 199, "nodef3", null, 5480, 2490, 7));
        }
        // Opens the 22 entries for "base_DEATH_JET", levels 11 through 200. Unlike every other
        // run, its strings carry no suffix: two "def1", two "def2", then "def3" for the remaining
        // 18, the digit still set by the 1–20, 21–40, 41-and-up split. Its seventh argument stays
        // between 7 and 19.
        if (p_name == "base_DEATH_JET")
        {
            // Level 11 gives 1720 and 610; "base_TOWN" has the same level as "nodef1_ship".
            list.Add(new GameStageLevel(p_name, 11, "def1", null, 1720, 610, 15));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 20, "def1", null, 1900, 700, 11));
        }
        if (p_name == "base_DEATH_JET")
        {
            // Level 29 is the first entry here in the 21–40 range, hence "def2".
            list.Add(new GameStageLevel(p_name, 29, "def2", null, 2080, 790, 9));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 38, "def2", null, 2260, 880, 14));
        }
        if (p_name == "base_DEATH_JET")
        {
            // From level 47 every remaining entry is plain "def3", since all are at or above 41.
            list.Add(new GameStageLevel(p_name, 47, "def3", null, 2440, 970, 11));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 56, "def3", null, 2620, 1060, 10));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 65, "def3", null, 2800, 1150, 11));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 74, "def3", null, 2980, 1240, 8));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 83, "def3", null, 3160, 1330, 10));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 92, "def3", null, 3340, 1420, 7));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 101, "def3", null, 3520, 1510, 10));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 110, "def3", null, 3700, 1600, 9));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 119, "def3", null, 3880, 1690, 15));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 128, "def3", null, 4060, 1780, 7));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 137, "def3", null, 4240, 1870, 19));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 146, "def3", null, 4420, 1960, 16));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 155, "def3", null, 4600, 2050, 14));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 164, "def3", null, 4780, 2140, 16));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 173, "def3", null, 4960, 2230, 19));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 182, "def3", null, 5140, 2320, 15));
        }
        if (p_name == "base_DEATH_JET")
        {
            list.Add(new GameStageLevel(p_name, 191, "def3", null, 5320, 2410, 17));
        }
        if (p_name == "base_DEATH_JET")
        {
            // Closing entry at 200: 5500 and 2500, the largest derived pair.
            list.Add(new GameStageLevel(p_name, 200, "def3", null, 5500, 2500, 13));
        }
        // Opens the 21 entries for "base_HELIPAD", levels 12 through 192, since (192 − 12) / 9 + 1
        // = 21. It shares the remainder-3 sequence with "base_ROCK" and ends on the same level.
        // Suffixes rotate "_ship", plain, "_boss".
        if (p_name == "base_HELIPAD")
        {
            // Level 12 gives 1740 and 620; "base_ROCK" has the same level as "nodef1".
            list.Add(new GameStageLevel(p_name, 12, "nodef1_ship", null, 1740, 620, 17));
        }
        if (p_name == "base_HELIPAD")
        {
            // Level 21 already falls in the digit-2 range, so this run has a single digit-1 entry,
            // at 12.
            list.Add(new GameStageLevel(p_name, 21, "nodef2", null, 1920, 710, 9));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 30, "nodef2_boss", null, 2100, 800, 7));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 39, "nodef2_ship", null, 2280, 890, 19));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 48, "nodef3", null, 2460, 980, 8));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 57, "nodef3_boss", null, 2640, 1070, 14));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 66, "nodef3_ship", null, 2820, 1160, 13));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 75, "nodef3", null, 3000, 1250, 15));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 84, "nodef3_boss", null, 3180, 1340, 13));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 93, "nodef3_ship", null, 3360, 1430, 7));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 102, "nodef3", null, 3540, 1520, 17));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 111, "nodef3_boss", null, 3720, 1610, 7));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 120, "nodef3_ship", null, 3900, 1700, 11));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 129, "nodef3", null, 4080, 1790, 11));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 138, "nodef3_boss", null, 4260, 1880, 14));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 147, "nodef3_ship", null, 4440, 1970, 11));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 156, "nodef3", null, 4620, 2060, 2));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 165, "nodef3_boss", null, 4800, 2150, 19));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 174, "nodef3_ship", null, 4980, 2240, 8));
        }
        if (p_name == "base_HELIPAD")
        {
            list.Add(new GameStageLevel(p_name, 183, "nodef3", null, 5160, 2330, 8));
        }
        if (p_name == "base_HELIPAD")
        {
            // Closing entry at 192: 5340 and 2420.
            list.Add(new GameStageLevel(p_name, 192, "nodef3_boss", null, 5340, 2420, 19));
        }
        // Opens the 21 entries for "base_DESERT_BASE", levels 15 through 195, in the "def" family,
        // overlapping "base_ROCK2" and "base_WHOUSE" on the remainder-6 sequence. Suffixes rotate
        // "_ship", plain, "_boss". This literal is a different string from "base_DESERT", and the
        // exact == test keeps the two runs apart.
        if (p_name == "base_DESERT_BASE")
        {
            // Level 15 gives 1800 and 650; "base_ROCK2" also has level 15, as "def1".
            list.Add(new GameStageLevel(p_name, 15, "def1_ship", null, 1800, 650, 16));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 24, "def2", null, 1980, 740, 17));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 33, "def2_boss", null, 2160, 830, 16));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 42, "def3_ship", null, 2340, 920, 10));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 51, "def3", null, 2520, 1010, 13));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 60, "def3_boss", null, 2700, 1100, 9));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 69, "def3_ship", null, 2880, 1190, 11));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 78, "def3", null, 3060, 1280, 16));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 87, "def3_boss", null, 3240, 1370, 13));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 96, "def3_ship", null, 3420, 1460, 16));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 105, "def3", null, 3600, 1550, 11));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 114, "def3_boss", null, 3780, 1640, 11));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 123, "def3_ship", null, 3960, 1730, 7));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 132, "def3", null, 4140, 1820, 15));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 141, "def3_boss", null, 4320, 1910, 2));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 150, "def3_ship", null, 4500, 2000, 14));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 159, "def3", null, 4680, 2090, 10));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 168, "def3_boss", null, 4860, 2180, 7));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 177, "def3_ship", null, 5040, 2270, 7));
        }
        if (p_name == "base_DESERT_BASE")
        {
            list.Add(new GameStageLevel(p_name, 186, "def3", null, 5220, 2360, 17));
        }
        if (p_name == "base_DESERT_BASE")
        {
            // Closing entry at 195: 5400 and 2450.
            list.Add(new GameStageLevel(p_name, 195, "def3_boss", null, 5400, 2450, 13));
        }
        // Opens the 21 entries for "base_BUILDING", levels 16 through 196, in the "def" family,
        // sharing the remainder-7 sequence with "base_METRO" and "base_ARENA". Suffixes rotate
        // plain, "_boss", "_ship".
        if (p_name == "base_BUILDING")
        {
            // Level 16 gives 1820 and 660.
            list.Add(new GameStageLevel(p_name, 16, "def1", null, 1820, 660, 17));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 25, "def2_boss", null, 2000, 750, 16));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 34, "def2_ship", null, 2180, 840, 8));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 43, "def3", null, 2360, 930, 19));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 52, "def3_boss", null, 2540, 1020, 10));
        }
        if (p_name == "base_BUILDING")
        {
            // Level 61 and the next entry at 70 both carry a seventh argument of 2, the smallest
            // value it takes in this run.
            list.Add(new GameStageLevel(p_name, 61, "def3_ship", null, 2720, 1110, 2));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 70, "def3", null, 2900, 1200, 2));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 79, "def3_boss", null, 3080, 1290, 7));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 88, "def3_ship", null, 3260, 1380, 14));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 97, "def3", null, 3440, 1470, 16));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 106, "def3_boss", null, 3620, 1560, 16));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 115, "def3_ship", null, 3800, 1650, 13));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 124, "def3", null, 3980, 1740, 19));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 133, "def3_boss", null, 4160, 1830, 16));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 142, "def3_ship", null, 4340, 1920, 15));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 151, "def3", null, 4520, 2010, 2));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 160, "def3_boss", null, 4700, 2100, 19));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 169, "def3_ship", null, 4880, 2190, 9));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 178, "def3", null, 5060, 2280, 14));
        }
        if (p_name == "base_BUILDING")
        {
            list.Add(new GameStageLevel(p_name, 187, "def3_boss", null, 5240, 2370, 13));
        }
        if (p_name == "base_BUILDING")
        {
            // Closing entry at 196: 5420 and 2460.
            list.Add(new GameStageLevel(p_name, 196, "def3_ship", null, 5420, 2460, 16));
        }
        // Opens the 21 entries for "base_DESERT", levels 17 through 197, in the "def" family, on
        // the remainder-8 sequence shared with "base_FOREST" and "base_FUEL". Suffixes rotate
        // "_boss", "_ship", plain.
        if (p_name == "base_DESERT")
        {
            // Level 17 gives 1840 and 670.
            list.Add(new GameStageLevel(p_name, 17, "def1_boss", null, 1840, 670, 15));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 26, "def2_ship", null, 2020, 760, 13));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 35, "def2", null, 2200, 850, 2));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 44, "def3_boss", null, 2380, 940, 10));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 53, "def3_ship", null, 2560, 1030, 11));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 62, "def3", null, 2740, 1120, 19));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 71, "def3_boss", null, 2920, 1210, 9));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 80, "def3_ship", null, 3100, 1300, 8));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 89, "def3", null, 3280, 1390, 13));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 98, "def3_boss", null, 3460, 1480, 8));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 107, "def3_ship", null, 3640, 1570, 8));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 116, "def3", null, 3820, 1660, 17));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 125, "def3_boss", null, 4000, 1750, 17));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 134, "def3_ship", null, 4180, 1840, 14));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 143, "def3", null, 4360, 1930, 2));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 152, "def3_boss", null, 4540, 2020, 8));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 161, "def3_ship", null, 4720, 2110, 7));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 170, "def3", null, 4900, 2200, 7));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 179, "def3_boss", null, 5080, 2290, 13));
        }
        if (p_name == "base_DESERT")
        {
            list.Add(new GameStageLevel(p_name, 188, "def3_ship", null, 5260, 2380, 10));
        }
        if (p_name == "base_DESERT")
        {
            // Closing entry at 197: 5440 and 2470.
            list.Add(new GameStageLevel(p_name, 197, "def3", null, 5440, 2470, 13));
        }
        // Opens the 21 entries for "base_PYRAMID", levels 18 through 198, in the "nodef" family,
        // on the multiples-of-9 sequence shared with "base_FOREST2" and "base_BRIDGE". Suffixes
        // rotate "_ship", plain, "_boss".
        if (p_name == "base_PYRAMID")
        {
            // Level 18 gives 1860 and 680; it is the only digit-1 entry in this run because the
            // next level, 27, is above 20.
            list.Add(new GameStageLevel(p_name, 18, "nodef1_ship", null, 1860, 680, 16));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 27, "nodef2", null, 2040, 770, 8));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 36, "nodef2_boss", null, 2220, 860, 13));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 45, "nodef3_ship", null, 2400, 950, 19));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 54, "nodef3", null, 2580, 1040, 17));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 63, "nodef3_boss", null, 2760, 1130, 8));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 72, "nodef3_ship", null, 2940, 1220, 9));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 81, "nodef3", null, 3120, 1310, 16));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 90, "nodef3_boss", null, 3300, 1400, 14));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 99, "nodef3_ship", null, 3480, 1490, 15));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 108, "nodef3", null, 3660, 1580, 9));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 117, "nodef3_boss", null, 3840, 1670, 14));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 126, "nodef3_ship", null, 4020, 1760, 19));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 135, "nodef3", null, 4200, 1850, 14));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 144, "nodef3_boss", null, 4380, 1940, 14));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 153, "nodef3_ship", null, 4560, 2030, 13));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 162, "nodef3", null, 4740, 2120, 9));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 171, "nodef3_boss", null, 4920, 2210, 7));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 180, "nodef3_ship", null, 5100, 2300, 2));
        }
        if (p_name == "base_PYRAMID")
        {
            list.Add(new GameStageLevel(p_name, 189, "nodef3", null, 5280, 2390, 16));
        }
        if (p_name == "base_PYRAMID")
        {
            // Closing entry at 198: 5460 and 2480.
            list.Add(new GameStageLevel(p_name, 198, "nodef3_boss", null, 5460, 2480, 17));
        }
        // Opens the 21 entries for "base_WALL", levels 19 through 199, in the "def" family, the
        // third run on the remainder-1 sequence after "base_GARBAGE" and "base_JAIL". Suffixes
        // rotate plain, "_boss", "_ship".
        if (p_name == "base_WALL")
        {
            // Level 19 gives 1880 and 690 and is the only digit-1 entry in this run, since the
            // next level is 28.
            list.Add(new GameStageLevel(p_name, 19, "def1", null, 1880, 690, 9));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 28, "def2_boss", null, 2060, 780, 10));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 37, "def2_ship", null, 2240, 870, 17));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 46, "def3", null, 2420, 960, 16));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 55, "def3_boss", null, 2600, 1050, 13));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 64, "def3_ship", null, 2780, 1140, 11));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 73, "def3", null, 2960, 1230, 15));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 82, "def3_boss", null, 3140, 1320, 10));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 91, "def3_ship", null, 3320, 1410, 19));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 100, "def3", null, 3500, 1500, 17));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 109, "def3_boss", null, 3680, 1590, 9));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 118, "def3_ship", null, 3860, 1680, 15));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 127, "def3", null, 4040, 1770, 14));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 136, "def3_boss", null, 4220, 1860, 16));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 145, "def3_ship", null, 4400, 1950, 11));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 154, "def3", null, 4580, 2040, 11));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 163, "def3_boss", null, 4760, 2130, 9));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 172, "def3_ship", null, 4940, 2220, 11));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 181, "def3", null, 5120, 2310, 11));
        }
        if (p_name == "base_WALL")
        {
            list.Add(new GameStageLevel(p_name, 190, "def3_boss", null, 5300, 2400, 14));
        }
        if (p_name == "base_WALL")
        {
            // Closing entry at 199: 5480 and 2490.
            list.Add(new GameStageLevel(p_name, 199, "def3_ship", null, 5480, 2490, 17));
        }
        // Opens the 21 entries for the lowercase literal "base_pvp", levels 20 through 200. With
        // the case-sensitive ==, callers must pass exactly this spelling; an uppercase form gets
        // an empty list. Suffixes rotate "_boss", "_ship", plain, and the seventh argument here
        // spans 2 to 17.
        if (p_name == "base_pvp")
        {
            // Level 20, the last value in the digit-1 range, gives 1900 and 700; its seventh
            // argument is 2, as it is again at 74, 101, 191 and 200.
            list.Add(new GameStageLevel(p_name, 20, "nodef1_boss", null, 1900, 700, 2));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 29, "nodef2_ship", null, 2080, 790, 10));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 38, "nodef2", null, 2260, 880, 14));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 47, "nodef3_boss", null, 2440, 970, 15));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 56, "nodef3_ship", null, 2620, 1060, 9));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 65, "nodef3", null, 2800, 1150, 17));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 74, "nodef3_boss", null, 2980, 1240, 2));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 83, "nodef3_ship", null, 3160, 1330, 16));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 92, "nodef3", null, 3340, 1420, 16));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 101, "nodef3_boss", null, 3520, 1510, 2));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 110, "nodef3_ship", null, 3700, 1600, 16));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 119, "nodef3", null, 3880, 1690, 14));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 128, "nodef3_boss", null, 4060, 1780, 8));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 137, "nodef3_ship", null, 4240, 1870, 15));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 146, "nodef3", null, 4420, 1960, 16));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 155, "nodef3_boss", null, 4600, 2050, 7));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 164, "nodef3_ship", null, 4780, 2140, 9));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 173, "nodef3", null, 4960, 2230, 10));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 182, "nodef3_boss", null, 5140, 2320, 10));
        }
        if (p_name == "base_pvp")
        {
            list.Add(new GameStageLevel(p_name, 191, "nodef3_ship", null, 5320, 2410, 2));
        }
        if (p_name == "base_pvp")
        {
            // Closing entry at 200: 5500 and 2500.
            list.Add(new GameStageLevel(p_name, 200, "nodef3", null, 5500, 2500, 2));
        }
        // Opens the 20 entries for "base_SNOW", levels 22 through 193, in the "def" family.
        // Starting at 22 means no entry here has digit 1. The remainder-4 sequence is shared with
        // "base_AMBUSH". Suffixes rotate plain, "_boss", "_ship".
        if (p_name == "base_SNOW")
        {
            // Level 22 gives 1940 and 720.
            list.Add(new GameStageLevel(p_name, 22, "def2", null, 1940, 720, 11));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 31, "def2_boss", null, 2120, 810, 9));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 40, "def2_ship", null, 2300, 900, 7));
        }
        if (p_name == "base_SNOW")
        {
            // Level 49 is the first here at or above 41, so the digit moves from "def2_ship" at 40
            // to "def3".
            list.Add(new GameStageLevel(p_name, 49, "def3", null, 2480, 990, 17));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 58, "def3_boss", null, 2660, 1080, 10));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 67, "def3_ship", null, 2840, 1170, 13));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 76, "def3", null, 3020, 1260, 7));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 85, "def3_boss", null, 3200, 1350, 15));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 94, "def3_ship", null, 3380, 1440, 9));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 103, "def3", null, 3560, 1530, 19));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 112, "def3_boss", null, 3740, 1620, 7));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 121, "def3_ship", null, 3920, 1710, 2));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 130, "def3", null, 4100, 1800, 8));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 139, "def3_boss", null, 4280, 1890, 9));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 148, "def3_ship", null, 4460, 1980, 11));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 157, "def3", null, 4640, 2070, 10));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 166, "def3_boss", null, 4820, 2160, 2));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 175, "def3_ship", null, 5000, 2250, 17));
        }
        if (p_name == "base_SNOW")
        {
            list.Add(new GameStageLevel(p_name, 184, "def3", null, 5180, 2340, 10));
        }
        if (p_name == "base_SNOW")
        {
            // Closing entry at 193: 5360 and 2430.
            list.Add(new GameStageLevel(p_name, 193, "def3_boss", null, 5360, 2430, 8));
        }
        // Opens the 20 entries for "base_MUSEUM", levels 23 through 194, in the "nodef" family,
        // sharing the remainder-5 sequence with "base_CITY". Suffixes rotate "_boss", "_ship",
        // plain.
        if (p_name == "base_MUSEUM")
        {
            // Level 23 gives 1960 and 730.
            list.Add(new GameStageLevel(p_name, 23, "nodef2_boss", null, 1960, 730, 16));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 32, "nodef2_ship", null, 2140, 820, 15));
        }
        if (p_name == "base_MUSEUM")
        {
            // Level 41 is the lowest level taking digit 3, reached here after only two digit-2
            // entries, at 23 and 32.
            list.Add(new GameStageLevel(p_name, 41, "nodef3", null, 2320, 910, 8));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 50, "nodef3_boss", null, 2500, 1000, 8));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 59, "nodef3_ship", null, 2680, 1090, 16));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 68, "nodef3", null, 2860, 1180, 15));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 77, "nodef3_boss", null, 3040, 1270, 10));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 86, "nodef3_ship", null, 3220, 1360, 17));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 95, "nodef3", null, 3400, 1450, 19));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 104, "nodef3_boss", null, 3580, 1540, 2));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 113, "nodef3_ship", null, 3760, 1630, 11));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 122, "nodef3", null, 3940, 1720, 13));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 131, "nodef3_boss", null, 4120, 1810, 17));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 140, "nodef3_ship", null, 4300, 1900, 19));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 149, "nodef3", null, 4480, 1990, 11));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 158, "nodef3_boss", null, 4660, 2080, 13));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 167, "nodef3_ship", null, 4840, 2170, 16));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 176, "nodef3", null, 5020, 2260, 2));
        }
        if (p_name == "base_MUSEUM")
        {
            list.Add(new GameStageLevel(p_name, 185, "nodef3_boss", null, 5200, 2350, 15));
        }
        if (p_name == "base_MUSEUM")
        {
            // Closing entry at 194: 5380 and 2440.
            list.Add(new GameStageLevel(p_name, 194, "nodef3_ship", null, 5380, 2440, 9));
        }
        // Opens the 20 entries for "base_WHOUSE", levels 24 through 195, in the "nodef" family, on
        // the remainder-6 sequence with "base_ROCK2" and "base_DESERT_BASE". Suffixes rotate
        // "_ship", plain, "_boss".
        if (p_name == "base_WHOUSE")
        {
            // Level 24 gives 1980 and 740.
            list.Add(new GameStageLevel(p_name, 24, "nodef2_ship", null, 1980, 740, 14));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 33, "nodef2", null, 2160, 830, 17));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 42, "nodef3_boss", null, 2340, 920, 11));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 51, "nodef3_ship", null, 2520, 1010, 10));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 60, "nodef3", null, 2700, 1100, 13));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 69, "nodef3_boss", null, 2880, 1190, 9));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 78, "nodef3_ship", null, 3060, 1280, 10));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 87, "nodef3", null, 3240, 1370, 15));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 96, "nodef3_boss", null, 3420, 1460, 17));
        }
        if (p_name == "base_WHOUSE")
        {
            // Levels 105 and 114 both carry a seventh argument of 2, and so does the entry at 186
            // further down.
            list.Add(new GameStageLevel(p_name, 105, "nodef3_ship", null, 3600, 1550, 2));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 114, "nodef3", null, 3780, 1640, 2));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 123, "nodef3_boss", null, 3960, 1730, 9));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 132, "nodef3_ship", null, 4140, 1820, 14));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 141, "nodef3", null, 4320, 1910, 7));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 150, "nodef3_boss", null, 4500, 2000, 9));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 159, "nodef3_ship", null, 4680, 2090, 7));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 168, "nodef3", null, 4860, 2180, 17));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 177, "nodef3_boss", null, 5040, 2270, 16));
        }
        if (p_name == "base_WHOUSE")
        {
            list.Add(new GameStageLevel(p_name, 186, "nodef3_ship", null, 5220, 2360, 2));
        }
        if (p_name == "base_WHOUSE")
        {
            // Closing entry at 195: 5400 and 2450.
            list.Add(new GameStageLevel(p_name, 195, "nodef3", null, 5400, 2450, 8));
        }
        // Opens the 20 entries for "base_ARENA", levels 25 through 196, in the "nodef" family, on
        // the remainder-7 sequence with "base_METRO" and "base_BUILDING". Suffixes rotate plain,
        // "_boss", "_ship".
        if (p_name == "base_ARENA")
        {
            // Level 25 gives 2000 and 750.
            list.Add(new GameStageLevel(p_name, 25, "nodef2", null, 2000, 750, 13));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 34, "nodef2_boss", null, 2180, 840, 14));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 43, "nodef3_ship", null, 2360, 930, 14));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 52, "nodef3", null, 2540, 1020, 10));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 61, "nodef3_boss", null, 2720, 1110, 7));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 70, "nodef3_ship", null, 2900, 1200, 19));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 79, "nodef3", null, 3080, 1290, 2));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 88, "nodef3_boss", null, 3260, 1380, 11));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 97, "nodef3_ship", null, 3440, 1470, 14));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 106, "nodef3", null, 3620, 1560, 8));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 115, "nodef3_boss", null, 3800, 1650, 7));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 124, "nodef3_ship", null, 3980, 1740, 13));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 133, "nodef3", null, 4160, 1830, 15));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 142, "nodef3_boss", null, 4340, 1920, 17));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 151, "nodef3_ship", null, 4520, 2010, 7));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 160, "nodef3", null, 4700, 2100, 9));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 169, "nodef3_boss", null, 4880, 2190, 14));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 178, "nodef3_ship", null, 5060, 2280, 8));
        }
        if (p_name == "base_ARENA")
        {
            list.Add(new GameStageLevel(p_name, 187, "nodef3", null, 5240, 2370, 14));
        }
        if (p_name == "base_ARENA")
        {
            // Closing entry at 196: 5420 and 2460.
            list.Add(new GameStageLevel(p_name, 196, "nodef3_boss", null, 5420, 2460, 13));
        }
        // Opens the 20 entries for "base_FUEL", levels 26 through 197, in the "nodef" family, on
        // the remainder-8 sequence with "base_FOREST" and "base_DESERT". Suffixes rotate "_boss",
        // "_ship", plain, and the seventh argument spans 2 to 19.
        if (p_name == "base_FUEL")
        {
            // Level 26 gives 2020 and 760.
            list.Add(new GameStageLevel(p_name, 26, "nodef2_boss", null, 2020, 760, 15));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 35, "nodef2_ship", null, 2200, 850, 17));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 44, "nodef3", null, 2380, 940, 17));
        }
        if (p_name == "base_FUEL")
        {
            // Levels 53, 62 and 71 all carry a seventh argument of 2, three entries in a row,
            // though their strings still rotate "_boss", "_ship", plain.
            list.Add(new GameStageLevel(p_name, 53, "nodef3_boss", null, 2560, 1030, 2));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 62, "nodef3_ship", null, 2740, 1120, 2));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 71, "nodef3", null, 2920, 1210, 2));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 80, "nodef3_boss", null, 3100, 1300, 14));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 89, "nodef3_ship", null, 3280, 1390, 17));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 98, "nodef3", null, 3460, 1480, 11));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 107, "nodef3_boss", null, 3640, 1570, 10));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 116, "nodef3_ship", null, 3820, 1660, 13));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 125, "nodef3", null, 4000, 1750, 7));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 134, "nodef3_boss", null, 4180, 1840, 17));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 143, "nodef3_ship", null, 4360, 1930, 7));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 152, "nodef3", null, 4540, 2020, 2));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 161, "nodef3_boss", null, 4720, 2110, 10));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 170, "nodef3_ship", null, 4900, 2200, 8));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 179, "nodef3", null, 5080, 2290, 19));
        }
        if (p_name == "base_FUEL")
        {
            list.Add(new GameStageLevel(p_name, 188, "nodef3_boss", null, 5260, 2380, 15));
        }
        if (p_name == "base_FUEL")
        {
            // Closing entry at 197: 5440 and 2470.
            list.Add(new GameStageLevel(p_name, 197, "nodef3_ship", null, 5440, 2470, 16));
        }
        // Opens the 20 entries for "base_BRIDGE", levels 27 through 198, in the "def" family, on
        // the multiples-of-9 sequence with "base_FOREST2" and "base_PYRAMID". Suffixes rotate
        // "_ship", plain, "_boss".
        if (p_name == "base_BRIDGE")
        {
            // Level 27 gives 2040 and 770.
            list.Add(new GameStageLevel(p_name, 27, "def2_ship", null, 2040, 770, 10));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 36, "def2", null, 2220, 860, 13));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 45, "def3_boss", null, 2400, 950, 2));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 54, "def3_ship", null, 2580, 1040, 19));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 63, "def3", null, 2760, 1130, 10));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 72, "def3_boss", null, 2940, 1220, 15));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 81, "def3_ship", null, 3120, 1310, 2));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 90, "def3", null, 3300, 1400, 11));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 99, "def3_boss", null, 3480, 1490, 11));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 108, "def3_ship", null, 3660, 1580, 19));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 117, "def3", null, 3840, 1670, 8));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 126, "def3_boss", null, 4020, 1760, 11));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 135, "def3_ship", null, 4200, 1850, 9));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 144, "def3", null, 4380, 1940, 9));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 153, "def3_boss", null, 4560, 2030, 10));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 162, "def3_ship", null, 4740, 2120, 15));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 171, "def3", null, 4920, 2210, 14));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 180, "def3_boss", null, 5100, 2300, 10));
        }
        if (p_name == "base_BRIDGE")
        {
            list.Add(new GameStageLevel(p_name, 189, "def3_ship", null, 5280, 2390, 9));
        }
        if (p_name == "base_BRIDGE")
        {
            // Closing entry at 198: 5460 and 2480.
            list.Add(new GameStageLevel(p_name, 198, "def3", null, 5460, 2480, 8));
        }
        // Opens the 20 entries for "base_EMPIRE", levels 29 through 200, the last run tested. It
        // is the fourth run on the remainder-2 sequence after "base_TOWN", "base_DEATH_JET" and
        // "base_pvp". Suffixes rotate "_boss", "_ship", plain.
        if (p_name == "base_EMPIRE")
        {
            // Level 29 gives 2080 and 790.
            list.Add(new GameStageLevel(p_name, 29, "nodef2_boss", null, 2080, 790, 9));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 38, "nodef2_ship", null, 2260, 880, 2));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 47, "nodef3", null, 2440, 970, 14));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 56, "nodef3_boss", null, 2620, 1060, 13));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 65, "nodef3_ship", null, 2800, 1150, 16));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 74, "nodef3", null, 2980, 1240, 7));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 83, "nodef3_boss", null, 3160, 1330, 13));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 92, "nodef3_ship", null, 3340, 1420, 2));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 101, "nodef3", null, 3520, 1510, 10));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 110, "nodef3_boss", null, 3700, 1600, 8));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 119, "nodef3_ship", null, 3880, 1690, 17));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 128, "nodef3", null, 4060, 1780, 11));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 137, "nodef3_boss", null, 4240, 1870, 2));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 146, "nodef3_ship", null, 4420, 1960, 2));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 155, "nodef3", null, 4600, 2050, 14));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 164, "nodef3_boss", null, 4780, 2140, 16));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 173, "nodef3_ship", null, 4960, 2230, 17));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 182, "nodef3", null, 5140, 2320, 14));
        }
        if (p_name == "base_EMPIRE")
        {
            list.Add(new GameStageLevel(p_name, 191, "nodef3_boss", null, 5320, 2410, 10));
        }
        if (p_name == "base_EMPIRE")
        {
            // Closing entry at 200: 5500 and 2500. A run for another name would go after this if
            // and ahead of the return, and would be tested on every call like the rest.
            list.Add(new GameStageLevel(p_name, 200, "nodef3_ship", null, 5500, 2500, 10));
        }

        // Reached on every call once all 531 tests have run; the list holds the matched run for a
        // known name or nothing otherwise, and is never null.
        return list;
    }


}
