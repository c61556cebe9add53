/*
 * Builds every ordered pick of five different numbers from 1 to 11 and keeps those whose count of
 * failed user conditions stays within a tolerance read from the page. StartGroupNumber first
 * checks authorization and reads that tolerance, then shows a waiting tip and hands the rest of
 * the work to ExThread. Inside, five nested loops take numbers out of one shared pool and put them
 * back, so each pick is built exactly once and in lexicographic order. Each pick is scored against
 * GroupConditionList: untyped conditions are tested inline by substring search, and typed ones go
 * to Numbers helpers. The kept picks and their count are written into the page in one script call,
 * and the waiting tip is closed on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using L.BrineLor.Controls;
using L.BrineLor._11x5.Classes;
using L.BrineLor.XML;
using Newtonsoft.Json;
using Interface = L.BrineLor._11x5.Interface;

namespace L.BrineLor._11x5
{
  public partial class frmMain : ProjectWebForm, Interface.IRefreshLotteryData, Interface.IRefreshConfig
  {
    /// <summary>
    /// Needs an authorized Session and a populated GroupConditionList. The result reaches the page
    /// only through the ExJs call at the end of the work passed to ExThread. The tolerance maxError
    /// is how many failed conditions a pick may have and still be kept: 0 keeps only picks that
    /// fail nothing, and 2 keeps picks with up to two failures.
    /// </summary>
    public void StartGroupNumber()
    {
      // An unauthorized session leaves before the loading tip is opened, so this path needs no
      // CloseLoading.
      if (!Session.IsAuthorize)
      {
        // Only the warning is shown here. No page field is touched, so any earlier result stays on
        // screen.
        Warning("未授权！");
        return;
      }
      // Reads the tolerance from the page input with a jQuery expression and converts it with
      // Convert.ToInt32. A null result converts to 0, which tolerates no failures. This runs
      // before the tip is shown and outside the worker's try blocks, so anything thrown here is
      // not reported through Error.
      int maxError = Convert.ToInt32(ExJs("$('#txtGLTJRC').val();"));
      // The conditions are those of the page's condition list at this moment.
      GroupConditionList = ReadGroupCondition();
      // The tip opened here is closed only by the CloseLoading in the worker's finally block,
      // which keeps the two paired.
      ShowTipLoading("正在组号，请稍后");
      // All enumeration, filtering and page updating happens inside this delegate. maxError is not
      // reassigned after it is read, so the delegate uses the value read above for the whole run.
      ExThread(
          () =>
          {
            // The outer try exists only for its finally block, which guarantees CloseLoading even
            // if the catch below throws.
            try
            {
              // The inner try turns any exception from enumeration, the helpers or the page update
              // into one error message.
              try
              {
                // Counts kept picks. It always equals the number of lines appended to sb, and it
                // is shown as the count on the page.
                int groupCount = 0;
                // Collects every kept pick as one text block, which is later embedded in a
                // JavaScript string literal.
                StringBuilder sb = new StringBuilder();
                // Shared pool of the eleven numbers in ascending order. Each loop level removes
                // the number it picks and reinserts it at the same index afterwards. Deeper levels
                // therefore see only unused numbers, and the pool is back to this exact order
                // after every iteration.
                List<int> tempGroupNums = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
                // Five levels of take-out and put-back give 11 × 10 × 9 × 8 × 7 = 55,440 ordered
                // picks with no repeated number. Because the pool stays sorted, picks come out in
                // lexicographic order: 01 02 03 04 05 first, then 01 02 03 04 06, and 11 10 09 08
                // 07 last.
                for (int e = 0; e < tempGroupNums.Count; e++)
                {
                  int num1 = tempGroupNums[e];
                  // Removing the first number shrinks Count to 10, which bounds loop f and keeps
                  // num1 out of the later positions.
                  tempGroupNums.RemoveAt(e);
                  // The pool now lacks num1. With num1 = 3 it is 1, 2, 4, …, 11, so f = 0 picks 1
                  // and f = 1 picks 2.
                  for (int f = 0; f < tempGroupNums.Count; f++)
                  {
                    int num2 = tempGroupNums[f];
                    // Nine numbers remain after this removal for the third position.
                    tempGroupNums.RemoveAt(f);
                    for (int g = 0; g < tempGroupNums.Count; g++)
                    {
                      int num3 = tempGroupNums[g];
                      // Eight numbers remain after this removal for the fourth position.
                      tempGroupNums.RemoveAt(g);
                      for (int h = 0; h < tempGroupNums.Count; h++)
                      {
                        int num4 = tempGroupNums[h];
                        // Seven numbers remain for the fifth position. After picking 1, 2, 3 and
                        // 4, the pool is 5 to 11 and i walks through them in order.
                        tempGroupNums.RemoveAt(h);
                        for (int i = 0; i < tempGroupNums.Count; i++)
                        {
                          int num5 = tempGroupNums[i];
                          // num5 is also removed so that the reinsert after the checks mirrors the
                          // other levels. Nothing between here and that reinsert reads the pool.
                          tempGroupNums.RemoveAt(i);
                          // Sum of the five numbers, which ranges from 15 (1+2+3+4+5) to 45
                          // (7+8+9+10+11). It feeds the ZHDX, ZHWDX and ZHDS conditions.
                          int sum = num1 + num2 + num3 + num4 + num5;
                          // Each number is padded to two digits, so 3 becomes "03" and 11 stays
                          // "11". All substring checks below compare these padded forms.
                          string strNum1 = num1.ToString().PadLeft(2, '0');
                          string strNum2 = num2.ToString().PadLeft(2, '0');
                          string strNum3 = num3.ToString().PadLeft(2, '0');
                          string strNum4 = num4.ToString().PadLeft(2, '0');
                          string strNum5 = num5.ToString().PadLeft(2, '0');
                          // Space-separated text of the pick in draw order, such as "01 05 03 11
                          // 07". It is both the output line and the text searched by DANMA and
                          // PAICHU.
                          string strNum = strNum1 + " " + strNum2 + " " + strNum3 + " " + strNum4 + " " + strNum5;
                          // Failures are counted per pick and start from zero for every pick.
                          int errorCount = 0;
                          // Conditions are checked in list order and evaluation can stop early.
                          // The order of GroupConditionList therefore decides which conditions are
                          // reached once a pick starts failing.
                          for (int j = 0; j < GroupConditionList.Count; j++)
                          {
                            GroupCondition condition = GroupConditionList[j];
                            // A condition with null or empty Values is skipped whatever its key or
                            // type, and never counts as a failure.
                            if (string.IsNullOrEmpty(condition.Values))
                            {
                              continue;
                            }
                            // Splits Values on commas without trimming, so any spaces around a
                            // comma stay part of the item and take part in the substring search.
                            IList<string> list = condition.Values.Split(',').ToList();
                            // An empty Type marks the three set-based keys handled inline here.
                            // Any other Type goes to the typed branch, where the Type decides how
                            // the check result counts.
                            if (string.IsNullOrEmpty(condition.Type))
                            {
                              // TUODAN fails when none of the five padded numbers occurs anywhere
                              // in the raw Values text; the split list is not used. With Values
                              // "03,07", the pick 01 02 03 04 05 passes because "03" is found,
                              // while 01 02 04 05 06 adds one failure.
                              if (condition.Key == "TUODAN")
                              {
                                if (condition.Values.IndexOf(strNum1) == -1 && condition.Values.IndexOf(strNum2) == -1 && condition.Values.IndexOf(strNum3) == -1 && condition.Values.IndexOf(strNum4) == -1 && condition.Values.IndexOf(strNum5) == -1)
                                {
                                  errorCount++;
                                }
                              }
                              else if (condition.Key == "DANMA")
                              {
                                // DANMA needs every listed item to appear in the pick text. The
                                // first missing item adds one failure and stops the scan, so this
                                // key adds at most one failure. With Values "03,07", 01 03 05 07
                                // 09 passes and 01 03 05 08 09 fails.
                                for (int k = 0; k < list.Count; k++)
                                {
                                  if (strNum.IndexOf(list[k]) == -1)
                                  {
                                    errorCount++;
                                    // This break leaves only the item loop, and the condition loop
                                    // moves on to the next condition.
                                    break;
                                  }
                                }
                              }
                              else if (condition.Key == "PAICHU")
                              {
                                // PAICHU fails when any listed item appears in the pick text, and
                                // one hit ends the scan with a single failure. With Values "11",
                                // every pick containing 11 gets exactly one failure from this
                                // condition.
                                for (int k = 0; k < list.Count; k++)
                                {
                                  if (strNum.IndexOf(list[k]) > -1)
                                  {
                                    errorCount++;
                                    break;
                                  }
                                }
                              }
                            }
                            else
                            {
                              // check starts false, so a key that matches no branch below counts
                              // as unsatisfied. That counts as a failure under the first Type
                              // value and not under the second.
                              bool check = false;
                              // Single-position keys test one padded number against the raw Values
                              // text by substring. GW uses the fifth number, SW the fourth, BW the
                              // third, QW the second and WW the first. With Values "01,02", a pick
                              // ending in 02 satisfies GW.
                              if (condition.Key == "GW")
                              {
                                check = condition.Values.IndexOf(strNum5) > -1;
                              }
                              else if (condition.Key == "SW")
                              {
                                // The fourth number, num4, is the one tested here, in the padded
                                // form.
                                check = condition.Values.IndexOf(strNum4) > -1;
                              }
                              else if (condition.Key == "BW")
                              {
                                check = condition.Values.IndexOf(strNum3) > -1;
                              }
                              else if (condition.Key == "QW")
                              {
                                // The second number is tested here; note that WW, not QW, is the
                                // key for the first number.
                                check = condition.Values.IndexOf(strNum2) > -1;
                              }
                              else if (condition.Key == "WW")
                              {
                                check = condition.Values.IndexOf(strNum1) > -1;
                              }
                              else if (condition.Key == "GWDX")
                              {
                                // The DX keys pass one position's raw number and the Values text
                                // to Numbers.IsSize. They use the same position mapping as the
                                // plain keys, from GW (fifth) to WW (first).
                                check = Numbers.IsSize(num5, condition.Values);
                              }
                              else if (condition.Key == "SWDX")
                              {
                                check = Numbers.IsSize(num4, condition.Values);
                              }
                              else if (condition.Key == "BWDX")
                              {
                                check = Numbers.IsSize(num3, condition.Values);
                              }
                              else if (condition.Key == "QWDX")
                              {
                                check = Numbers.IsSize(num2, condition.Values);
                              }
                              else if (condition.Key == "WWDX")
                              {
                                check = Numbers.IsSize(num1, condition.Values);
                              }
                              else if (condition.Key == "ZHDX")
                              {
                                // For the sum, the overload with a threshold and a flag is used.
                                // ZHDX passes the whole sum with 30 and true.
                                check = Numbers.IsSize(sum, 30, condition.Values, true);
                              }
                              else if (condition.Key == "ZHWDX")
                              {
                                // ZHWDX passes the last digit of the sum with 5 and false. For the
                                // pick 03 08 09 10 07 the sum is 37, so 7 is passed here.
                                check = Numbers.IsSize(sum % 10, 5, condition.Values, false);
                              }
                              else if (condition.Key == "GWDS")
                              {
                                // The DS keys pass one position's number to Numbers.IsMono, using
                                // the same position mapping.
                                check = Numbers.IsMono(num5, condition.Values);
                              }
                              else if (condition.Key == "SWDS")
                              {
                                check = Numbers.IsMono(num4, condition.Values);
                              }
                              else if (condition.Key == "BWDS")
                              {
                                check = Numbers.IsMono(num3, condition.Values);
                              }
                              else if (condition.Key == "QWDS")
                              {
                                check = Numbers.IsMono(num2, condition.Values);
                              }
                              else if (condition.Key == "WWDS")
                              {
                                check = Numbers.IsMono(num1, condition.Values);
                              }
                              else if (condition.Key == "ZHDS")
                              {
                                // ZHDS passes the whole sum, from 15 to 45, to the same IsMono
                                // helper used for single positions.
                                check = Numbers.IsMono(sum, condition.Values);
                              }
                              else if (condition.Key == "GW012L")
                              {
                                // The 012L keys pass one position's number to Numbers.Is012, using
                                // the same position mapping.
                                check = Numbers.Is012(num5, condition.Values);
                              }
                              else if (condition.Key == "SW012L")
                              {
                                check = Numbers.Is012(num4, condition.Values);
                              }
                              else if (condition.Key == "BW012L")
                              {
                                check = Numbers.Is012(num3, condition.Values);
                              }
                              else if (condition.Key == "QW012L")
                              {
                                check = Numbers.Is012(num2, condition.Values);
                              }
                              else if (condition.Key == "WW012L")
                              {
                                check = Numbers.Is012(num1, condition.Values);
                              }
                              else if (condition.Key == "GWZH")
                              {
                                // The ZH keys pass one position's number to Numbers.IsZhiHe, using
                                // the same position mapping.
                                check = Numbers.IsZhiHe(num5, condition.Values);
                              }
                              else if (condition.Key == "SWZH")
                              {
                                check = Numbers.IsZhiHe(num4, condition.Values);
                              }
                              else if (condition.Key == "BWZH")
                              {
                                check = Numbers.IsZhiHe(num3, condition.Values);
                              }
                              else if (condition.Key == "QWZH")
                              {
                                check = Numbers.IsZhiHe(num2, condition.Values);
                              }
                              else if (condition.Key == "WWZH")
                              {
                                check = Numbers.IsZhiHe(num1, condition.Values);
                              }
                              else if (condition.Key == "H2SZ")
                              {
                                // Multi-number keys start with a prefix naming a group of
                                // positions. H2 is the fourth and fifth numbers and Q2 the first
                                // two. H3 is the last three, Z3 the second to fourth, and Q3 the
                                // first three. H4 is the last four, Q4 the first four, and WX all
                                // five. Numbers are passed in draw order. SZ keys call
                                // Numbers.IsShun with true.
                                check = Numbers.IsShun(condition.Values, true, num4, num5);
                              }
                              else if (condition.Key == "Q2SZ")
                              {
                                check = Numbers.IsShun(condition.Values, true, num1, num2);
                              }
                              else if (condition.Key == "H3SZ")
                              {
                                check = Numbers.IsShun(condition.Values, true, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3SZ")
                              {
                                check = Numbers.IsShun(condition.Values, true, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3SZ")
                              {
                                check = Numbers.IsShun(condition.Values, true, num1, num2, num3);
                              }
                              else if (condition.Key == "H4SZ")
                              {
                                check = Numbers.IsShun(condition.Values, true, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4SZ")
                              {
                                check = Numbers.IsShun(condition.Values, true, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXSZ")
                              {
                                check = Numbers.IsShun(condition.Values, true, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2DS")
                              {
                                // DS keys with a group prefix call the same IsShun helper with
                                // false, over the same groups as the SZ keys.
                                check = Numbers.IsShun(condition.Values, false, num4, num5);
                              }
                              else if (condition.Key == "Q2DS")
                              {
                                check = Numbers.IsShun(condition.Values, false, num1, num2);
                              }
                              else if (condition.Key == "H3DS")
                              {
                                check = Numbers.IsShun(condition.Values, false, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3DS")
                              {
                                check = Numbers.IsShun(condition.Values, false, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3DS")
                              {
                                check = Numbers.IsShun(condition.Values, false, num1, num2, num3);
                              }
                              else if (condition.Key == "H4DS")
                              {
                                check = Numbers.IsShun(condition.Values, false, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4DS")
                              {
                                check = Numbers.IsShun(condition.Values, false, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXDS")
                              {
                                check = Numbers.IsShun(condition.Values, false, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2ZDZ")
                              {
                                // ZDZ keys call Numbers.IsJiZhi with true over the usual position
                                // groups.
                                check = Numbers.IsJiZhi(condition.Values, true, num4, num5);
                              }
                              else if (condition.Key == "Q2ZDZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, true, num1, num2);
                              }
                              else if (condition.Key == "H3ZDZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, true, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3ZDZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, true, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3ZDZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, true, num1, num2, num3);
                              }
                              else if (condition.Key == "H4ZDZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, true, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4ZDZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, true, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXZDZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, true, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2ZXZ")
                              {
                                // ZXZ keys call the same IsJiZhi helper with false, over the same
                                // groups as the ZDZ keys.
                                check = Numbers.IsJiZhi(condition.Values, false, num4, num5);
                              }
                              else if (condition.Key == "Q2ZXZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, false, num1, num2);
                              }
                              else if (condition.Key == "H3ZXZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, false, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3ZXZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, false, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3ZXZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, false, num1, num2, num3);
                              }
                              else if (condition.Key == "H4ZXZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, false, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4ZXZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, false, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXZXZ")
                              {
                                check = Numbers.IsJiZhi(condition.Values, false, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "LONG")
                              {
                                // LONG looks only at the first and fifth numbers, passed in that
                                // order.
                                check = Numbers.IsLong(condition.Values, num1, num5);
                              }
                              else if (condition.Key == "ZHUANGXIAN")
                              {
                                // ZHUANGXIAN also looks only at the first and fifth numbers,
                                // passed to its own helper.
                                check = Numbers.IsZhuangXian(condition.Values, num1, num5);
                              }
                              else if (condition.Key == "H2BTS")
                              {
                                // BTS keys pass the grouped numbers to Numbers.IsBTS, which takes
                                // no flag argument.
                                check = Numbers.IsBTS(condition.Values, num4, num5);
                              }
                              else if (condition.Key == "Q2BTS")
                              {
                                check = Numbers.IsBTS(condition.Values, num1, num2);
                              }
                              else if (condition.Key == "H3BTS")
                              {
                                check = Numbers.IsBTS(condition.Values, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3BTS")
                              {
                                check = Numbers.IsBTS(condition.Values, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3BTS")
                              {
                                check = Numbers.IsBTS(condition.Values, num1, num2, num3);
                              }
                              else if (condition.Key == "H4BTS")
                              {
                                check = Numbers.IsBTS(condition.Values, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4BTS")
                              {
                                check = Numbers.IsBTS(condition.Values, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXBTS")
                              {
                                check = Numbers.IsBTS(condition.Values, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2DSGS")
                              {
                                // DSGS keys call Numbers.IsDXGS with true over the usual position
                                // groups.
                                check = Numbers.IsDXGS(condition.Values, true, num4, num5);
                              }
                              else if (condition.Key == "Q2DSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, true, num1, num2);
                              }
                              else if (condition.Key == "H3DSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, true, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3DSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, true, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3DSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, true, num1, num2, num3);
                              }
                              else if (condition.Key == "H4DSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, true, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4DSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, true, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXDSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, true, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2XSGS")
                              {
                                // XSGS keys share IsDXGS with the DSGS keys but pass false.
                                check = Numbers.IsDXGS(condition.Values, false, num4, num5);
                              }
                              else if (condition.Key == "Q2XSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, false, num1, num2);
                              }
                              else if (condition.Key == "H3XSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, false, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3XSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, false, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3XSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, false, num1, num2, num3);
                              }
                              else if (condition.Key == "H4XSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, false, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4XSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, false, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXXSGS")
                              {
                                check = Numbers.IsDXGS(condition.Values, false, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2OSGS")
                              {
                                // OSGS keys call Numbers.IsDSGS with true over the usual position
                                // groups.
                                check = Numbers.IsDSGS(condition.Values, true, num4, num5);
                              }
                              else if (condition.Key == "Q2OSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, true, num1, num2);
                              }
                              else if (condition.Key == "H3OSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, true, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3OSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, true, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3OSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, true, num1, num2, num3);
                              }
                              else if (condition.Key == "H4OSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, true, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4OSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, true, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXOSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, true, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2TSGS")
                              {
                                // TSGS keys share IsDSGS with the OSGS keys but pass false.
                                check = Numbers.IsDSGS(condition.Values, false, num4, num5);
                              }
                              else if (condition.Key == "Q2TSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, false, num1, num2);
                              }
                              else if (condition.Key == "H3TSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, false, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3TSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, false, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3TSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, false, num1, num2, num3);
                              }
                              else if (condition.Key == "H4TSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, false, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4TSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, false, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXTSGS")
                              {
                                check = Numbers.IsDSGS(condition.Values, false, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2HW")
                              {
                                // HW keys pass the grouped numbers to Numbers.IsHW with no extra
                                // argument.
                                check = Numbers.IsHW(condition.Values, num4, num5);
                              }
                              else if (condition.Key == "Q2HW")
                              {
                                check = Numbers.IsHW(condition.Values, num1, num2);
                              }
                              else if (condition.Key == "H3HW")
                              {
                                check = Numbers.IsHW(condition.Values, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3HW")
                              {
                                check = Numbers.IsHW(condition.Values, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3HW")
                              {
                                check = Numbers.IsHW(condition.Values, num1, num2, num3);
                              }
                              else if (condition.Key == "H4HW")
                              {
                                check = Numbers.IsHW(condition.Values, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4HW")
                              {
                                check = Numbers.IsHW(condition.Values, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXHW")
                              {
                                check = Numbers.IsHW(condition.Values, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2HZ")
                              {
                                // HZ keys pass the grouped numbers to Numbers.IsHZ with no extra
                                // argument.
                                check = Numbers.IsHZ(condition.Values, num4, num5);
                              }
                              else if (condition.Key == "Q2HZ")
                              {
                                check = Numbers.IsHZ(condition.Values, num1, num2);
                              }
                              else if (condition.Key == "H3HZ")
                              {
                                check = Numbers.IsHZ(condition.Values, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3HZ")
                              {
                                check = Numbers.IsHZ(condition.Values, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3HZ")
                              {
                                check = Numbers.IsHZ(condition.Values, num1, num2, num3);
                              }
                              else if (condition.Key == "H4HZ")
                              {
                                check = Numbers.IsHZ(condition.Values, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4HZ")
                              {
                                check = Numbers.IsHZ(condition.Values, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXHZ")
                              {
                                check = Numbers.IsHZ(condition.Values, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2HZC3")
                              {
                                // HZC keys pass the key's trailing digit, 3 to 9, as the second
                                // argument to Numbers.IsHZYS. H2HZC5, for example, passes 5 with
                                // the fourth and fifth numbers. Each group prefix has one key for
                                // every digit from 3 to 9.
                                check = Numbers.IsHZYS(condition.Values, 3, num4, num5);
                              }
                              else if (condition.Key == "H2HZC4")
                              {
                                check = Numbers.IsHZYS(condition.Values, 4, num4, num5);
                              }
                              else if (condition.Key == "H2HZC5")
                              {
                                check = Numbers.IsHZYS(condition.Values, 5, num4, num5);
                              }
                              else if (condition.Key == "H2HZC6")
                              {
                                check = Numbers.IsHZYS(condition.Values, 6, num4, num5);
                              }
                              else if (condition.Key == "H2HZC7")
                              {
                                check = Numbers.IsHZYS(condition.Values, 7, num4, num5);
                              }
                              else if (condition.Key == "H2HZC8")
                              {
                                check = Numbers.IsHZYS(condition.Values, 8, num4, num5);
                              }
                              else if (condition.Key == "H2HZC9")
                              {
                                check = Numbers.IsHZYS(condition.Values, 9, num4, num5);
                              }
                              else if (condition.Key == "Q2HZC3")
                              {
                                // The Q2HZC keys repeat the digit series for the first two
                                // numbers.
                                check = Numbers.IsHZYS(condition.Values, 3, num1, num2);
                              }
                              else if (condition.Key == "Q2HZC4")
                              {
                                check = Numbers.IsHZYS(condition.Values, 4, num1, num2);
                              }
                              else if (condition.Key == "Q2HZC5")
                              {
                                check = Numbers.IsHZYS(condition.Values, 5, num1, num2);
                              }
                              else if (condition.Key == "Q2HZC6")
                              {
                                check = Numbers.IsHZYS(condition.Values, 6, num1, num2);
                              }
                              else if (condition.Key == "Q2HZC7")
                              {
                                check = Numbers.IsHZYS(condition.Values, 7, num1, num2);
                              }
                              else if (condition.Key == "Q2HZC8")
                              {
                                check = Numbers.IsHZYS(condition.Values, 8, num1, num2);
                              }
                              else if (condition.Key == "Q2HZC9")
                              {
                                check = Numbers.IsHZYS(condition.Values, 9, num1, num2);
                              }
                              else if (condition.Key == "H3HZC3")
                              {
                                // The H3HZC keys repeat the digit series for the last three
                                // numbers.
                                check = Numbers.IsHZYS(condition.Values, 3, num3, num4, num5);
                              }
                              else if (condition.Key == "H3HZC4")
                              {
                                check = Numbers.IsHZYS(condition.Values, 4, num3, num4, num5);
                              }
                              else if (condition.Key == "H3HZC5")
                              {
                                check = Numbers.IsHZYS(condition.Values, 5, num3, num4, num5);
                              }
                              else if (condition.Key == "H3HZC6")
                              {
                                check = Numbers.IsHZYS(condition.Values, 6, num3, num4, num5);
                              }
                              else if (condition.Key == "H3HZC7")
                              {
                                check = Numbers.IsHZYS(condition.Values, 7, num3, num4, num5);
                              }
                              else if (condition.Key == "H3HZC8")
                              {
                                check = Numbers.IsHZYS(condition.Values, 8, num3, num4, num5);
                              }
                              else if (condition.Key == "H3HZC9")
                              {
                                check = Numbers.IsHZYS(condition.Values, 9, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3HZC3")
                              {
                                // The Z3HZC keys repeat the digit series for the second to fourth
                                // numbers.
                                check = Numbers.IsHZYS(condition.Values, 3, num2, num3, num4);
                              }
                              else if (condition.Key == "Z3HZC4")
                              {
                                check = Numbers.IsHZYS(condition.Values, 4, num2, num3, num4);
                              }
                              else if (condition.Key == "Z3HZC5")
                              {
                                check = Numbers.IsHZYS(condition.Values, 5, num2, num3, num4);
                              }
                              else if (condition.Key == "Z3HZC6")
                              {
                                check = Numbers.IsHZYS(condition.Values, 6, num2, num3, num4);
                              }
                              else if (condition.Key == "Z3HZC7")
                              {
                                check = Numbers.IsHZYS(condition.Values, 7, num2, num3, num4);
                              }
                              else if (condition.Key == "Z3HZC8")
                              {
                                check = Numbers.IsHZYS(condition.Values, 8, num2, num3, num4);
                              }
                              else if (condition.Key == "Z3HZC9")
                              {
                                check = Numbers.IsHZYS(condition.Values, 9, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3HZC3")
                              {
                                // The Q3HZC keys repeat the digit series for the first three
                                // numbers.
                                check = Numbers.IsHZYS(condition.Values, 3, num1, num2, num3);
                              }
                              else if (condition.Key == "Q3HZC4")
                              {
                                check = Numbers.IsHZYS(condition.Values, 4, num1, num2, num3);
                              }
                              else if (condition.Key == "Q3HZC5")
                              {
                                check = Numbers.IsHZYS(condition.Values, 5, num1, num2, num3);
                              }
                              else if (condition.Key == "Q3HZC6")
                              {
                                check = Numbers.IsHZYS(condition.Values, 6, num1, num2, num3);
                              }
                              else if (condition.Key == "Q3HZC7")
                              {
                                check = Numbers.IsHZYS(condition.Values, 7, num1, num2, num3);
                              }
                              else if (condition.Key == "Q3HZC8")
                              {
                                check = Numbers.IsHZYS(condition.Values, 8, num1, num2, num3);
                              }
                              else if (condition.Key == "Q3HZC9")
                              {
                                check = Numbers.IsHZYS(condition.Values, 9, num1, num2, num3);
                              }
                              else if (condition.Key == "H4HZC3")
                              {
                                // The H4HZC keys repeat the digit series for the last four
                                // numbers.
                                check = Numbers.IsHZYS(condition.Values, 3, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H4HZC4")
                              {
                                check = Numbers.IsHZYS(condition.Values, 4, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H4HZC5")
                              {
                                check = Numbers.IsHZYS(condition.Values, 5, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H4HZC6")
                              {
                                check = Numbers.IsHZYS(condition.Values, 6, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H4HZC7")
                              {
                                check = Numbers.IsHZYS(condition.Values, 7, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H4HZC8")
                              {
                                check = Numbers.IsHZYS(condition.Values, 8, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H4HZC9")
                              {
                                check = Numbers.IsHZYS(condition.Values, 9, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4HZC3")
                              {
                                // The Q4HZC keys repeat the digit series for the first four
                                // numbers.
                                check = Numbers.IsHZYS(condition.Values, 3, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "Q4HZC4")
                              {
                                check = Numbers.IsHZYS(condition.Values, 4, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "Q4HZC5")
                              {
                                check = Numbers.IsHZYS(condition.Values, 5, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "Q4HZC6")
                              {
                                check = Numbers.IsHZYS(condition.Values, 6, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "Q4HZC7")
                              {
                                check = Numbers.IsHZYS(condition.Values, 7, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "Q4HZC8")
                              {
                                check = Numbers.IsHZYS(condition.Values, 8, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "Q4HZC9")
                              {
                                check = Numbers.IsHZYS(condition.Values, 9, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXHZC3")
                              {
                                // The WXHZC keys repeat the digit series for all five numbers.
                                check = Numbers.IsHZYS(condition.Values, 3, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "WXHZC4")
                              {
                                check = Numbers.IsHZYS(condition.Values, 4, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "WXHZC5")
                              {
                                check = Numbers.IsHZYS(condition.Values, 5, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "WXHZC6")
                              {
                                check = Numbers.IsHZYS(condition.Values, 6, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "WXHZC7")
                              {
                                check = Numbers.IsHZYS(condition.Values, 7, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "WXHZC8")
                              {
                                check = Numbers.IsHZYS(condition.Values, 8, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "WXHZC9")
                              {
                                check = Numbers.IsHZYS(condition.Values, 9, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "GWC4")
                              {
                                // Single-position C keys pass the key's trailing digit, 4 to 9
                                // with no 3 in this family, and one number to Numbers.IsYS. GWC7,
                                // for example, passes 7 with the fifth number.
                                check = Numbers.IsYS(condition.Values, 4, num5);
                              }
                              else if (condition.Key == "GWC5")
                              {
                                check = Numbers.IsYS(condition.Values, 5, num5);
                              }
                              else if (condition.Key == "GWC6")
                              {
                                check = Numbers.IsYS(condition.Values, 6, num5);
                              }
                              else if (condition.Key == "GWC7")
                              {
                                check = Numbers.IsYS(condition.Values, 7, num5);
                              }
                              else if (condition.Key == "GWC8")
                              {
                                check = Numbers.IsYS(condition.Values, 8, num5);
                              }
                              else if (condition.Key == "GWC9")
                              {
                                check = Numbers.IsYS(condition.Values, 9, num5);
                              }
                              else if (condition.Key == "SWC4")
                              {
                                // The SWC keys apply the same digit series to the fourth number.
                                check = Numbers.IsYS(condition.Values, 4, num4);
                              }
                              else if (condition.Key == "SWC5")
                              {
                                check = Numbers.IsYS(condition.Values, 5, num4);
                              }
                              else if (condition.Key == "SWC6")
                              {
                                check = Numbers.IsYS(condition.Values, 6, num4);
                              }
                              else if (condition.Key == "SWC7")
                              {
                                check = Numbers.IsYS(condition.Values, 7, num4);
                              }
                              else if (condition.Key == "SWC8")
                              {
                                check = Numbers.IsYS(condition.Values, 8, num4);
                              }
                              else if (condition.Key == "SWC9")
                              {
                                check = Numbers.IsYS(condition.Values, 9, num4);
                              }
                              else if (condition.Key == "BWC4")
                              {
                                // The BWC keys apply the same digit series to the third number.
                                check = Numbers.IsYS(condition.Values, 4, num3);
                              }
                              else if (condition.Key == "BWC5")
                              {
                                check = Numbers.IsYS(condition.Values, 5, num3);
                              }
                              else if (condition.Key == "BWC6")
                              {
                                check = Numbers.IsYS(condition.Values, 6, num3);
                              }
                              else if (condition.Key == "BWC7")
                              {
                                check = Numbers.IsYS(condition.Values, 7, num3);
                              }
                              else if (condition.Key == "BWC8")
                              {
                                check = Numbers.IsYS(condition.Values, 8, num3);
                              }
                              else if (condition.Key == "BWC9")
                              {
                                check = Numbers.IsYS(condition.Values, 9, num3);
                              }
                              else if (condition.Key == "QWC4")
                              {
                                // The QWC keys apply the same digit series to the second number.
                                check = Numbers.IsYS(condition.Values, 4, num2);
                              }
                              else if (condition.Key == "QWC5")
                              {
                                check = Numbers.IsYS(condition.Values, 5, num2);
                              }
                              else if (condition.Key == "QWC6")
                              {
                                check = Numbers.IsYS(condition.Values, 6, num2);
                              }
                              else if (condition.Key == "QWC7")
                              {
                                check = Numbers.IsYS(condition.Values, 7, num2);
                              }
                              else if (condition.Key == "QWC8")
                              {
                                check = Numbers.IsYS(condition.Values, 8, num2);
                              }
                              else if (condition.Key == "QWC9")
                              {
                                check = Numbers.IsYS(condition.Values, 9, num2);
                              }
                              else if (condition.Key == "WWC4")
                              {
                                // The WWC keys apply the same digit series to the first number.
                                check = Numbers.IsYS(condition.Values, 4, num1);
                              }
                              else if (condition.Key == "WWC5")
                              {
                                check = Numbers.IsYS(condition.Values, 5, num1);
                              }
                              else if (condition.Key == "WWC6")
                              {
                                check = Numbers.IsYS(condition.Values, 6, num1);
                              }
                              else if (condition.Key == "WWC7")
                              {
                                check = Numbers.IsYS(condition.Values, 7, num1);
                              }
                              else if (condition.Key == "WWC8")
                              {
                                check = Numbers.IsYS(condition.Values, 8, num1);
                              }
                              else if (condition.Key == "WWC9")
                              {
                                check = Numbers.IsYS(condition.Values, 9, num1);
                              }
                              else if (condition.Key == "H2KD")
                              {
                                // KD keys pass the grouped numbers to Numbers.IsKD, over all eight
                                // position groups.
                                check = Numbers.IsKD(condition.Values, num4, num5);
                              }
                              else if (condition.Key == "Q2KD")
                              {
                                check = Numbers.IsKD(condition.Values, num1, num2);
                              }
                              else if (condition.Key == "H3KD")
                              {
                                check = Numbers.IsKD(condition.Values, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3KD")
                              {
                                check = Numbers.IsKD(condition.Values, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3KD")
                              {
                                check = Numbers.IsKD(condition.Values, num1, num2, num3);
                              }
                              else if (condition.Key == "H4KD")
                              {
                                check = Numbers.IsKD(condition.Values, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4KD")
                              {
                                check = Numbers.IsKD(condition.Values, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXKD")
                              {
                                check = Numbers.IsKD(condition.Values, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H2LHGS")
                              {
                                // LHGS keys pass the grouped numbers to Numbers.IsLHGS, over all
                                // eight position groups.
                                check = Numbers.IsLHGS(condition.Values, num4, num5);
                              }
                              else if (condition.Key == "Q2LHGS")
                              {
                                check = Numbers.IsLHGS(condition.Values, num1, num2);
                              }
                              else if (condition.Key == "H3LHGS")
                              {
                                check = Numbers.IsLHGS(condition.Values, num3, num4, num5);
                              }
                              else if (condition.Key == "Z3LHGS")
                              {
                                check = Numbers.IsLHGS(condition.Values, num2, num3, num4);
                              }
                              else if (condition.Key == "Q3LHGS")
                              {
                                check = Numbers.IsLHGS(condition.Values, num1, num2, num3);
                              }
                              else if (condition.Key == "H4LHGS")
                              {
                                check = Numbers.IsLHGS(condition.Values, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "Q4LHGS")
                              {
                                check = Numbers.IsLHGS(condition.Values, num1, num2, num3, num4);
                              }
                              else if (condition.Key == "WXLHGS")
                              {
                                check = Numbers.IsLHGS(condition.Values, num1, num2, num3, num4, num5);
                              }
                              else if (condition.Key == "H3Z3Z6")
                              {
                                // Z3Z6 keys exist only for three-number groups and go to
                                // Numbers.IsXT. H3 passes the last three numbers, Q3 the first
                                // three and Z3 the middle three.
                                check = Numbers.IsXT(condition.Values, num3, num4, num5);
                              }
                              else if (condition.Key == "Q3Z3Z6")
                              {
                                check = Numbers.IsXT(condition.Values, num1, num2, num3);
                              }
                              else if (condition.Key == "Z3Z3Z6")
                              {
                                check = Numbers.IsXT(condition.Values, num2, num3, num4);
                              }
                              // Under the first Type value the check must hold, and under the
                              // second it must not; any other Type never counts. A failure counts
                              // once, and the tolerance test below decides whether to go on.
                              if ((condition.Type == "定码" && !check) || (condition.Type == "杀码" && check))
                              {
                                errorCount++;
                              }
                            }
                            // Stops checking once the pick can no longer be kept, which saves work
                            // across 55,440 picks. For a tolerance of zero or more, the first
                            // clause is covered by the second: with maxError 0, one failure
                            // already stops the loop.
                            if ((maxError == 0 && errorCount > 0) || errorCount > maxError)
                            {
                              // This leaves only the condition loop. For a tolerance of zero or
                              // more, the keep test below then rejects the pick.
                              break;
                            }
                          }
                          // A pick is kept while its failures stay within the tolerance. With
                          // maxError 2, picks with 0, 1 or 2 failures are kept and picks with 3
                          // are dropped. For a tolerance of zero or more, this equals errorCount
                          // <= maxError.
                          if (errorCount == 0 || (errorCount > 0 && errorCount <= maxError))
                          {
                            groupCount++;
                            // The C# literal "\\r\\n" appends a backslash, r, backslash, n rather
                            // than a real line break. They become a line break only when read
                            // inside the JavaScript string literal in the ExJs call below. Every
                            // kept line ends this way, including the last.
                            sb.Append(strNum + "\\r\\n");
                          }
                          // Putting num5 back at index i restores the pool, so i + 1 reaches the
                          // next larger remaining number. Without it the pool would keep shrinking
                          // and numbers would be skipped. The reinserts below undo the other
                          // removals in reverse order.
                          tempGroupNums.Insert(i, num5);
                        }
                        // Restores num4 so the fourth-position loop continues with the next
                        // remaining number.
                        tempGroupNums.Insert(h, num4);
                      }
                      // Restores num3 for the third-position loop.
                      tempGroupNums.Insert(g, num3);
                    }
                    // Restores num2 for the second-position loop.
                    tempGroupNums.Insert(f, num2);
                  }
                  // After this reinsert the pool is again 1 to 11 in order, so the next e picks
                  // the next first number.
                  tempGroupNums.Insert(e, num1);
                }
                // Count and list are written in one script call only after the whole enumeration,
                // so the page never shows a partial result. The pick text holds only digits,
                // spaces and the escaped line breaks, so it sits inside the single-quoted literal
                // without further escaping.
                ExJs("$('#bGroupCount').html('" + groupCount + "');$('#txtGroupNumber').val('" + sb.ToString() + "');");
              }
              catch (Exception ex)
              {
                // Reports any exception with its message. An exception thrown before the ExJs call
                // above leaves the page count and list as they were.
                Error("组号错误：" + ex.Message);
              }
            }
            finally
            {
              // Runs after success, after a reported error and after an exception from Error
              // itself, so the tip opened by ShowTipLoading is always closed once the work ends.
              CloseLoading();
            }
          }
       );
    }
  }
}
