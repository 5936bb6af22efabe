/*
 * Scores a dressed-up outfit as a float capped at 100 by comparing the item picked in each
 * category against tiered lists of item indices. There are three entry points. The special-event
 * path reads per-category base points and tier lists from the special event data of the current
 * contest. The online and offline paths take base points from the matching event node in the
 * loaded XML, look up tiers in the OnlineScoring or OffScore tables and scale by a per-level
 * multiplier. The online path can score the bot's outfit and damp the bot's result. Every path
 * writes myScores before walking InGameScript.instance.ItemCategory, so the base points must line
 * up by position with that category list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using MyGame;
using System;

public class ScoreCalculator : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; if more than one instance wakes up, the last one to run Awake
    /// replaces the earlier ones.
    /// </summary>
    public static ScoreCalculator instance;
    /// <summary>
    /// Base points per category, in the same order as InGameScript.instance.ItemCategory; each
    /// calculate method overwrites this list before reading it.
    /// </summary>
    public List<int> myScores;
    public List<Category> myCats;
    /// <summary>
    /// Stays 1 until calculateOnlineScore or calculateofflineScore loads the per-level value;
    /// calculateSpecialScore multiplies by a literal 1 instead of using this field.
    /// </summary>
    public float scoreMultiplier = 1;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    /// <summary>
    /// Base points come from the contest's "Score" string, and tier lists come from
    /// "Scoring"[category][tier] with the tier keys "10" down to "1". IsBotScore picks whose outfit
    /// is read (botEvent or myEvent); the scoring rules are the same either way.
    /// </summary>
    public float calculateSpecialScore(bool IsBotScore = false)
    {
        float myHairPoints = 0;
        float myOtherPoints = 0;
        List<int> items = new List<int>();
        // If the contest has no "Score" entry, items stays empty, and myScores[j] below then
        // throws as soon as any category is processed.
        if (GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Score"] != null)
        {
            string specialScores = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Score"];
            // A value such as "20|15|x|10" becomes [20, 15, 10]. The "x" is printed and dropped,
            // so every later score moves one position earlier relative to the categories.
            string[] strArray = specialScores.Split(new char[] { '|' });
            for (int i = 0; i < strArray.Length; i++)
                try
                {
                    items.Add(int.Parse(strArray[i]));
                    continue;
                }
                catch (Exception exception)
                {
                    print(exception.Message + " : " + strArray[i]);
                    continue;
                }
        }
        myScores = items;
        // Each category position j uses myScores[j] as its base points, so the score list needs at
        // least ItemCategory.Count entries.
        for (int j = 0; j < InGameScript.instance.ItemCategory.Count; j++)
        {
            int myDress;
            if (IsBotScore)
                myDress = InGameScript.instance.botEvent.getDressIndex(InGameScript.instance.ItemCategory[j]);
            else
                myDress = InGameScript.instance.myEvent.getDressIndex(InGameScript.instance.ItemCategory[j]);

            int individualScore = myScores[j];
            Category cat = InGameScript.instance.ItemCategory[j];
            // Lowercased enum name used as the key into the "Scoring" table, so the data keys must
            // be lowercase category names.
            string category = cat.ToString().ToLower();
            // A dress index of -1 means nothing is worn in this category; the category adds no
            // points and skips the tier lookups.
            if (myDress.Equals(-1))
                goto jump;
            else
            {
                // Hair is matched by its enum name and never reaches the tier tables, so it adds
                // nothing to myOtherPoints.
                if (InGameScript.instance.ItemCategory[j].ToString().Equals("Hair"))
                    myHairPoints += individualScore;
                else
                {
                    // Tier entries are compared as text against the dress index written in
                    // decimal, with no trimming, so "7" matches index 7 but " 7" does not. Every
                    // matching entry in this tier adds the full base points.
                    string scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["10"];
                    string[] x = scoreString.Split(',');
                    string[] y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    for (int i = 0; i < y.Length; i++)
                    {
                        if (y[i] == myDress.ToString())
                        {
                            myOtherPoints += individualScore;
                        }
                    }

                    // From tier "9" down to tier "2", the first match adds a share of the base
                    // points and jumps to the end of the category. The share is computed in
                    // integer arithmetic before it is added to the float: base 15 at 90% gives
                    // 1350/100 = 13.
                    scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["9"];
                    x = scoreString.Split(',');
                    y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    for (int i = 0; i < y.Length; i++)
                    {
                        if (y[i] == myDress.ToString())
                        {
                            myOtherPoints += individualScore * (90) / 100;
                            goto jump;
                        }
                    }
                    // Tier "8" gives 80%; for example, base 25 gives 2000/100 = 20.
                    scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["8"];
                    x = scoreString.Split(',');
                    y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    for (int i = 0; i < y.Length; i++)
                    {
                        if (y[i] == myDress.ToString())
                        {
                            myOtherPoints += individualScore * (80) / 100;
                            goto jump;
                        }
                    }
                    scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["7"];
                    x = scoreString.Split(',');
                    y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    for (int i = 0; i < y.Length; i++)
                    {
                        if (y[i] == myDress.ToString())
                        {
                            myOtherPoints += individualScore * (70) / 100;
                            goto jump;
                        }
                    }
                    // Tier "6" gives 60%. With base points under 2, integer division yields 0
                    // here.
                    scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["6"];
                    x = scoreString.Split(',');
                    y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    for (int i = 0; i < y.Length; i++)
                    {
                        if (y[i] == myDress.ToString())
                        {
                            myOtherPoints += individualScore * (60) / 100;
                            goto jump;
                        }
                    }
                    scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["5"];
                    x = scoreString.Split(',');
                    y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    for (int i = 0; i < y.Length; i++)
                    {
                        if (y[i] == myDress.ToString())
                        {
                            myOtherPoints += individualScore * (50) / 100;
                            goto jump;
                        }
                    }
                    scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["4"];
                    x = scoreString.Split(',');
                    y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    for (int i = 0; i < y.Length; i++)
                    {
                        if (y[i] == myDress.ToString())
                        {
                            myOtherPoints += individualScore * (40) / 100;
                            goto jump;
                        }
                    }
                    scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["3"];
                    x = scoreString.Split(',');
                    y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    for (int i = 0; i < y.Length; i++)
                    {
                        if (y[i] == myDress.ToString())
                        {
                            myOtherPoints += individualScore * (30) / 100;
                            goto jump;
                        }
                    }
                    scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["2"];
                    x = scoreString.Split(',');
                    y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    for (int i = 0; i < y.Length; i++)
                    {
                        if (y[i] == myDress.ToString())
                        {
                            myOtherPoints += individualScore * (20) / 100;
                            goto jump;
                        }
                    }
                    // Only tier "1" drops empty entries. An empty string therefore gives a
                    // zero-length array, which sends the category to the fallback branch below
                    // instead of to a failed search.
                    scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][category]["1"];
                    x = scoreString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    y = new string[x.Length];
                    for (int i = 0; i < x.Length; ++i)
                    {
                        y[i] = x[i];
                    }
                    if (y.Length > 0)
                    {
                        for (int i = 0; i < y.Length; i++)
                        {
                            if (y[i] == myDress.ToString())
                            {
                                myOtherPoints += individualScore * (10) / 100;
                                goto jump;
                            }
                        }
                    }
                    else
                    {
                        // Only the first 8 flags of otherCategoryItemApplied are checked, so that
                        // array must hold at least 8 entries.
                        bool haveOtherCategory = false;
                        for (int i = 0; i < 8; i++)
                        {
                            if (InGameScript.instance.otherCategoryItemApplied[i] == true)
                            {
                                haveOtherCategory = true;
                                break;
                            }
                        }
                        // With base 20, the fallback adds 20*30/100 = 6 if any of those flags is
                        // set, and 20*10/100 = 2 if none is.
                        if (haveOtherCategory == true)
                            myOtherPoints += individualScore * (30) / 100;
                        else
                            myOtherPoints += individualScore * (10) / 100;
                        // Goes straight to the next category, so the fallback is never combined
                        // with the zero-total top-up below.
                        continue;
                    }
                    // Reached when tier "1" is non-empty but holds no match. The test is on the
                    // running total across all categories, so this 10% top-up applies only while
                    // no earlier category has added points.
                    if (myOtherPoints <= 0)
                    {
                        myOtherPoints += individualScore * (10) / 100;
                    }
                }
            }
            // Target of every goto in the loop; each one ends work on the current category and
            // moves to the next.
            jump:;
        }
        // The total is capped at 100: totals of 104 and 100 both return 100.
        float score_ = myOtherPoints * (1);
        if (score_ >= 100)
            score_ = 100;
        return score_;
    }
    /// <summary>
    /// Online scoring reads tiers from OnlineScoring.instance.ScoreArray, with tier 9 worth 100%
    /// down to tier 0 worth 10% plus the same empty-list fallback. The per-level multiplier is
    /// applied, the result is capped at 100, and a bot result is damped as well.
    /// </summary>
    public float calculateOnlineScore(bool IsBotScore = false)
    {
        // The level key is the parsed EventCount plus one. A non-numeric EventCount makes
        // int.Parse throw before any scoring happens.
        int levels = int.Parse(GameDatas.instance.EventCount) + 1;
        // The multiplier entry is read as an integer, so the online path applies only whole-number
        // multipliers.
        scoreMultiplier = GameDatas.instance.multiplayerScoreMultiplier[levels.ToString()]["score_multiplier_per_level"].AsInt;
        float myHairPoints = 0;
        float myOtherPoints = 0;
        // Base points for the event given by GameDatas.instance.SinglePlayerEventID, taken from
        // the XML event list.
        myScores = getScoreFromXml();
        for (int i = 0; i < InGameScript.instance.ItemCategory.Count; i++)
        {
            int myDress;
            if (IsBotScore)
                myDress = InGameScript.instance.botEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);
            else
                myDress = InGameScript.instance.myEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);

            int individualScore = myScores[i];
            Debug.Log("individualScore:::::" + individualScore + "::::myDress::::" + InGameScript.instance.ItemCategory[i] + ":::::" + myDress + "::::" + GameDatas.instance.SinglePlayerEventID);
            // Index -1 means the category is empty and earns nothing, as in the special-event
            // path.
            if (myDress.Equals(-1))
                goto jump;
            else
            {
                if (InGameScript.instance.ItemCategory[i].ToString().Equals("Hair"))
                    myHairPoints += individualScore;
                else
                {

                    // The table is indexed [event id][category position i][tier]. The category
                    // position must match ItemCategory order, and the first tier with a match wins
                    // because each match jumps to the label.
                    foreach (int Single_category_itemIndex in OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][9])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            Debug.Log("SCORE 100::::::::::" + individualScore);
                            myOtherPoints += individualScore;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][8])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            Debug.Log("SCORE 90::::::::::" + individualScore);
                            // A 90% match with base 15 adds 1350/100 = 13; the integer division
                            // drops the remainder before the float sum.
                            myOtherPoints += individualScore * (90) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][7])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            Debug.Log("SCORE 80::::::::::" + individualScore);
                            myOtherPoints += individualScore * (80) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][6])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            Debug.Log("SCORE 70::::::::::" + individualScore);
                            myOtherPoints += individualScore * (70) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][5])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            Debug.Log("SCORE 60::::::::::" + individualScore);
                            myOtherPoints += individualScore * (60) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][4])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            Debug.Log("SCORE 50::::::::::" + individualScore);
                            myOtherPoints += individualScore * (50) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][3])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            Debug.Log("SCORE 40::::::::::" + individualScore);
                            myOtherPoints += individualScore * (40) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][2])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            Debug.Log("SCORE 30::::::::::" + individualScore);
                            myOtherPoints += individualScore * (30) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][1])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            Debug.Log("SCORE 20::::::::::" + individualScore);
                            myOtherPoints += individualScore * (20) / 100;
                            goto jump;
                        }
                    }
                    // Tier 0 is the lowest list. If it is empty, the branch below awards 30% or
                    // 10% depending on whether any of the first 8 otherCategoryItemApplied flags
                    // is set.
                    int[] SCORE = OnlineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][0];
                    if (SCORE.Length > 0)
                    {
                        for (int j = 0; j < SCORE.Length; j++)
                        {
                            if (SCORE[j] == myDress)
                            {
                                Debug.Log("SCORE 10::::::::::" + individualScore);
                                myOtherPoints += individualScore * (10) / 100;
                                goto jump;
                            }
                        }
                    }
                    else
                    {
                        bool haveOtherCategory = false;
                        for (int j = 0; j < 8; j++)
                        {
                            if (InGameScript.instance.otherCategoryItemApplied[j] == true)
                            {
                                haveOtherCategory = true;
                                break;
                            }
                        }
                        if (haveOtherCategory == true)
                        {
                            Debug.Log("changeScore SCORE 30::::::::::" + individualScore);
                            // Base 20 adds 6 here, or 2 in the else branch.
                            myOtherPoints += individualScore * (30) / 100;
                        }
                        else
                        {
                            Debug.Log("changeScore SCORE 10::::::::::" + individualScore);
                            myOtherPoints += individualScore * (10) / 100;
                        }
                        // Skips the zero-total top-up for this category.
                        continue;
                    }
                    // Reached when tier 0 is non-empty but holds no match. Because the test is on
                    // the running total, the 10% top-up applies only if every earlier category
                    // added nothing.
                    if (myOtherPoints <= 0)
                    {
                        Debug.Log("changeScore SCORE Zero::::::::::" + individualScore);
                        myOtherPoints += individualScore * (10) / 100;
                    }
                }
            }
        jump:;
        }
        // A zero multiplier, for example from an entry that is missing or reads as 0, is treated
        // as 1 so the score is not wiped out.
        if (scoreMultiplier == 0)
        {
            scoreMultiplier = 1;
        }
        // The multiplier is applied before the cap: a total of 60 with multiplier 2 gives 120,
        // which the cap lowers to 100.
        float score_ = myOtherPoints * scoreMultiplier;
        if (score_ >= 100)
            score_ = 100;

        if (IsBotScore)
        {
            // The bot score controller is keyed by the same level number as the multiplier.
            float scoreController = GameDatas.instance.bot_score_controller[levels.ToString()]["bot_score_controller"].AsFloat;
            Debug.Log("scoreController"+scoreController);
            Debug.Log("Mutiplayer"+GameDatas.instance.MultiplayerIndex);
            // Only a value strictly between 0 and 1 damps the bot; anything else becomes 1. A
            // capped score of 100 with controller 0.75 returns 75, and with controller 1.5 it
            // returns 100.
            if (scoreController <= 0 || scoreController >= 1)
            {
                scoreController = 1;
            }
            return score_ * (scoreController);
        }

       // A player score returns here with no controller applied.
       return score_;
    }
    /// <summary>
    /// Offline scoring always uses the player's outfit. It follows the same tier rules as the
    /// online path, but the tiers come from the OffScore table and the level key comes from
    /// contestId.
    /// </summary>
    public float calculateofflineScore()
    {
        // The level key here is contestId plus one, not EventCount as in the online path.
        int levels = GameDatas.instance.contestId + 1;
        // Unlike the online path, this multiplier is read as a float, so fractional values apply.
        scoreMultiplier = GameDatas.instance.scoreMultiplier[levels.ToString()]["score_multiplier_per_level"].AsFloat;
        float myHairPoints = 0;
        float myOtherPoints = 0;
        myScores = getScoreFromXml();
        for (int i = 0; i < InGameScript.instance.ItemCategory.Count; i++)
        {
            int myDress;
            // There is no bot option here; the player's event is always the one scored.
            myDress = InGameScript.instance.myEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);

            int individualScore = myScores[i];
            if (myDress.Equals(-1))
                goto jump;
            else
            {
                if (InGameScript.instance.ItemCategory[i].ToString().Equals("Hair"))
                    myHairPoints += individualScore;
                else
                {

                    // OffScore.ScoreArray has the same [event][category][tier] layout as the
                    // online table, with tier 9 the highest.
                    foreach (int Single_category_itemIndex in OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][9])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            myOtherPoints += individualScore;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][8])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            // For example, base 10 at 90% adds 900/100 = 9.
                            myOtherPoints += individualScore * (90) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][7])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            myOtherPoints += individualScore * (80) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][6])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            myOtherPoints += individualScore * (70) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][5])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            myOtherPoints += individualScore * (60) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][4])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            myOtherPoints += individualScore * (50) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][3])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            myOtherPoints += individualScore * (40) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][2])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            myOtherPoints += individualScore * (30) / 100;
                            goto jump;
                        }
                    }
                    foreach (int Single_category_itemIndex in OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][1])
                    {
                        if (Single_category_itemIndex == myDress)
                        {
                            myOtherPoints += individualScore * (20) / 100;
                            goto jump;
                        }
                    }
                    // The bottom tier uses the same fallback as the online path when its list is
                    // empty.
                    int[] SCORE = OffScore.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][0];
                    if (SCORE.Length > 0)
                    {
                        for (int j = 0; j < SCORE.Length; j++)
                        {
                            if (SCORE[j] == myDress)
                            {
                                myOtherPoints += individualScore * (10) / 100;
                                goto jump;
                            }
                        }
                    }
                    else
                    {
                        bool haveOtherCategory = false;
                        for (int j = 0; j < 8; j++)
                        {
                            if (InGameScript.instance.otherCategoryItemApplied[j] == true)
                            {
                                haveOtherCategory = true;
                                break;
                            }
                        }
                        // Base 30 adds 9 if any of the first 8 other-category flags is set, and 3
                        // if none is.
                        if (haveOtherCategory == true)
                            myOtherPoints += individualScore * (30) / 100;
                        else
                            myOtherPoints += individualScore * (10) / 100;

                        continue;
                    }
                    // This runs only when the bottom tier is non-empty and holds no match; the 10%
                    // is added only while the running total is still zero or less.
                    if (myOtherPoints <= 0)
                    {
                        myOtherPoints += individualScore * (10) / 100;
                    }
                }
            }
        jump:;
        }
        // A zero multiplier is replaced by 1, as in the online path.
        if (scoreMultiplier == 0)
        {
            scoreMultiplier = 1;

        }
        // The multiplier is applied before the cap: 70 points with multiplier 1.5 gives 105, which
        // is then lowered to 100.
        float score_ = myOtherPoints * scoreMultiplier;

        if (score_ >= 100)
            score_ = 100;

        return score_;
    }
    /// <summary>
    /// Builds the base-point list for GameDatas.instance.SinglePlayerEventID. It scans every node
    /// of GameDatas.instance.xmls; child 0 holds the event id and child 9 holds the '|'-separated
    /// points.
    /// </summary>
    List<int> getScoreFromXml()
    {
        List<int> scores = new List<int>();
        XmlNodeList developmentLevelNodeList = GameDatas.instance.xmls;
        developmentLevelNodeList = GameDatas.instance.xmls;

        // All nodes are scanned and the loop does not stop after a match, so two nodes with the
        // same id would append both of their score lists in order.
        for (int i = 0; i < developmentLevelNodeList.Count; i++)
        {
            // Every node's id is parsed with int.Parse, so a non-numeric id in any node throws,
            // even if that node is not the one being looked for.
            string eventId = developmentLevelNodeList[i].ChildNodes.Item(0).InnerText.Trim();
            if (GameDatas.instance.SinglePlayerEventID == int.Parse(eventId))
            {
                // The points node must be the tenth child; a node with fewer children makes
                // Item(9) return nothing to read.
                string str = developmentLevelNodeList[i].ChildNodes.Item(9).InnerText.Trim();
                // A value such as "30|25|20" gives [30, 25, 20]. Entries that fail to parse are
                // printed and dropped, which moves the following scores one position earlier.
                string[] strArray = str.Split(new char[] { '|' });
                for (int j = 0; j < strArray.Length; j++)
                    try
                    {
                        scores.Add(int.Parse(strArray[j]));
                        continue;
                    }
                    catch (Exception exception)
                    {
                        print(exception.Message + " : " + strArray[j]);
                        continue;
                    }
            }
        }
        // The list is empty when no node matches, and the callers then throw on their first
        // myScores[i] lookup.
        return scores;
    }
}
