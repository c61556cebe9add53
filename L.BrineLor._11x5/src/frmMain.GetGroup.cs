/*
 * Enumerates every ordered arrangement of five distinct numbers from 1 to 11 and scores each one
 * against the page's group conditions, keeping those whose miss count stays within the tolerance
 * passed in. GetGroup builds the arrangements with five nested loops over one shared list that
 * each level shrinks and then restores, turns each arrangement into zero-padded text, and hands
 * slices of its five numbers to the Numbers pattern tests. The form's GroupConditionList is
 * read for every arrangement; when it is empty, every arrangement is accepted. The accepted
 * count and the joined list go to the embedded page in one script, and the loading indicator is
 * closed whatever the outcome.
 */
using L.BrineLor.FilePackage;
using L.BrineLor._11x5.Classes;
using L.BrineLor._11x5.Interface;
using L.BrineLor.Runtime;
using L.BrineLor.XML;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace L.BrineLor._11x5
{
    public partial class frmMain : ProjectWebForm, IRefreshLotteryData, IRefreshConfig
    {
        /// <summary>
        /// 生成组号，按条件过滤全部号码组合
        /// </summary>
        /// <param name="maxError">允许的最大容错数</param>
        public void GetGroup(int maxError)
        {
            // Both the enumeration and the final page update sit inside this try. An exception
            // thrown by any condition test therefore ends the whole run before the script call, so
            // the page receives neither a count nor a list from this run.
            try
            {
                // The conditions are those of the page's condition list at this moment.
                GroupConditionList = ReadGroupCondition();
                // Number of accepted arrangements. It changes only in the accept branch, together
                // with the append to sb, so it always equals the number of lines in the text that
                // is sent.
                int count = 0;
                // Collects the accepted arrangements as one block of text. The block is later
                // placed inside a JavaScript string literal, so each line ends with an escaped
                // line break rather than a real one.
                StringBuilder sb = new StringBuilder();
                // Working pool of candidate numbers, kept in ascending order. Each loop level
                // removes the number it picks and later puts it back at the same index. The pool
                // is therefore in the same state at the start of every iteration of a given level,
                // and an arrangement can never use a number twice.
                List<int> numbers = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
                // First position: 11 choices. The five levels give 11 × 10 × 9 × 8 × 7 = 55,440
                // ordered arrangements. Because the pool stays sorted, they come out in
                // lexicographic order, from 01 02 03 04 05 to 11 10 09 08 07, and both 01 02 … and
                // 02 01 … are produced.
                for (int i = 0; i < numbers.Count; i++)
                {
                    // The value is read before RemoveAt, because the removal shifts every later
                    // item down by one index.
                    int n1 = numbers[i];
                    // After this removal the pool holds the 10 numbers not yet used, and the inner
                    // loops draw only from those.
                    numbers.RemoveAt(i);
                    // Second position. The pool now holds 10 numbers, so j runs from 0 to 9
                    // whichever value i took.
                    for (int j = 0; j < numbers.Count; j++)
                    {
                        int n2 = numbers[j];
                        // Leaves 9 numbers for the third position. Every level follows the same
                        // read, remove, recurse, reinsert pattern.
                        numbers.RemoveAt(j);
                        // Third position over 9 numbers. The fourth level then runs over 8 and the
                        // fifth over 7.
                        for (int k = 0; k < numbers.Count; k++)
                        {
                            int n3 = numbers[k];
                            numbers.RemoveAt(k);
                            // Fourth position. Each choice of n1, n2 and n3 gives 8 × 7 = 56
                            // completions here.
                            for (int n = 0; n < numbers.Count; n++)
                            {
                                int n4 = numbers[n];
                                numbers.RemoveAt(n);
                                // Fifth position. Seven numbers remain, so each fixed n1 to n4
                                // prefix yields exactly seven arrangements.
                                for (int m = 0; m < numbers.Count; m++)
                                {
                                    int n5 = numbers[m];
                                    // After this removal the pool holds the 6 numbers outside the
                                    // arrangement. Nothing reads the pool again before n5 is
                                    // reinserted at the end of this iteration.
                                    numbers.RemoveAt(m);

                                    // The sum of five distinct numbers from 1 to 11 ranges from 15
                                    // (1+2+3+4+5) to 45 (11+10+9+8+7). Only the ZHDX, ZHWDX and
                                    // ZHDS conditions read it. For 03 07 01 11 05 it is 27.
                                    int sum = n1 + n2 + n3 + n4 + n5;
                                    // Two-digit forms give every number the same length. A
                                    // substring test for 01 therefore does not match inside 10 or
                                    // 11, as a bare 1 would. The GW to WW keys and TUODAN compare
                                    // these padded strings.
                                    string s1 = n1.ToString().PadLeft(2, '0');
                                    string s2 = n2.ToString().PadLeft(2, '0');
                                    string s3 = n3.ToString().PadLeft(2, '0');
                                    string s4 = n4.ToString().PadLeft(2, '0');
                                    string s5 = n5.ToString().PadLeft(2, '0');
                                    // Space-separated text of the arrangement in position order.
                                    // For n1 to n5 = 3, 7, 1, 11, 5 it is 03 07 01 11 05. It
                                    // serves both as the output line and as the text searched by
                                    // the DANMA and PAICHU checks.
                                    string s = s1 + " " + s2 + " " + s3 + " " + s4 + " " + s5;
                                    // Miss count for this arrangement. It starts at 0 for each
                                    // arrangement, is compared with maxError after each condition
                                    // that has Values, and is compared once more at the accept
                                    // step.
                                    int error = 0;

                                    // Conditions are evaluated in list order, and the list is
                                    // walked again for every one of the 55,440 arrangements. Order
                                    // matters because the tolerance check can stop the walk early.
                                    for (int l = 0; l < GroupConditionList.Count; l++)
                                    {
                                        GroupCondition c = GroupConditionList[l];
                                        // A condition whose Values is null or empty is skipped
                                        // outright. It adds no miss and never reaches the
                                        // tolerance check further down.
                                        if (!string.IsNullOrEmpty(c.Values))
                                        {
                                            // Plain comma split with no trimming, so entries keep
                                            // any spaces around them, and a doubled or trailing
                                            // comma leaves an empty entry. Only DANMA and PAICHU
                                            // use this list; TUODAN and the pattern keys search
                                            // the raw Values string.
                                            List<string> values = c.Values.Split(',').ToList();

                                            // An empty Type marks the three set conditions handled
                                            // here. Any other Type sends the condition through the
                                            // pattern chain and then through the Type rule at its
                                            // end. With an empty Type and a key other than these
                                            // three, nothing is checked and no miss is counted.
                                            if (string.IsNullOrEmpty(c.Type))
                                            {
                                                // TUODAN needs at least one of the five numbers to
                                                // appear in Values. With Values 03,08, the
                                                // arrangement 01 02 04 05 06 matches neither and
                                                // gets one miss. The arrangement 08 01 02 04 05
                                                // passes.
                                                if (c.Key == "TUODAN")
                                                {
                                                    // Searches the raw Values string, not the split
                                                    // list, so matching is by substring. All five
                                                    // IndexOf results must be -1 before the single miss
                                                    // is added.
                                                    if (c.Values.IndexOf(s1) == -1 && c.Values.IndexOf(s2) == -1 && c.Values.IndexOf(s3) == -1 && c.Values.IndexOf(s4) == -1 && c.Values.IndexOf(s5) == -1)
                                                    {
                                                        error++;
                                                    }
                                                }
                                                else if (c.Key == "DANMA")
                                                {
                                                    // DANMA needs every listed value in the arrangement
                                                    // text. The first missing one adds one miss and
                                                    // stops the scan, so a DANMA condition never costs
                                                    // more than one miss. With Values 03,08, the
                                                    // arrangement 03 07 01 11 05 lacks 08 and gets one
                                                    // miss.
                                                    for (int p = 0; p < values.Count; p++)
                                                    {
                                                        // An empty entry from a doubled or trailing comma
                                                        // always counts as found here, because
                                                        // String.IndexOf with an empty string returns 0.
                                                        if (s.IndexOf(values[p]) == -1)
                                                        {
                                                            error++;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else if (c.Key == "PAICHU")
                                                {
                                                    // PAICHU is the reverse of DANMA: any listed value
                                                    // present in the arrangement text adds one miss and
                                                    // ends the scan. With Values 11,09, the arrangement
                                                    // 03 07 01 11 05 contains 11 and gets a miss, while
                                                    // 03 07 01 10 05 passes.
                                                    for (int p = 0; p < values.Count; p++)
                                                    {
                                                        if (s.IndexOf(values[p]) > -1)
                                                        {
                                                            error++;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Result of the pattern test for this key. It stays
                                                // false when no key in the chain matches, and the
                                                // Type rule after the chain then decides. In that
                                                // case a 定码 condition counts a miss and a 杀码
                                                // condition does not.
                                                bool b = false;
                                                // Single-position keys look for one two-digit number
                                                // in the raw Values string. GW uses n5, SW n4, BW
                                                // n3, QW n2 and WW n1. With Values 05,06 and the
                                                // arrangement 03 07 01 11 05, GW is true because n5
                                                // is 05.
                                                if (c.Key == "GW")
                                                {
                                                    b = c.Values.IndexOf(s5) > -1;
                                                }
                                                else if (c.Key == "SW")
                                                {
                                                    // For 03 07 01 11 05, SW tests 11, BW tests 01, QW
                                                    // tests 07 and WW tests 03. Each is a substring
                                                    // search, so Values entries must be written in the
                                                    // same two-digit form.
                                                    b = c.Values.IndexOf(s4) > -1;
                                                }
                                                else if (c.Key == "BW")
                                                {
                                                    b = c.Values.IndexOf(s3) > -1;
                                                }
                                                else if (c.Key == "QW")
                                                {
                                                    b = c.Values.IndexOf(s2) > -1;
                                                }
                                                else if (c.Key == "WW")
                                                {
                                                    b = c.Values.IndexOf(s1) > -1;
                                                }
                                                else if (c.Key == "GWDX")
                                                {
                                                    // DX keys pass the same single positions to
                                                    // Numbers.IsSize, from GWDX with n5 to WWDX with n1,
                                                    // together with the raw Values string. Each number
                                                    // passed here lies between 1 and 11.
                                                    b = Numbers.IsSize(n5, c.Values);
                                                }
                                                else if (c.Key == "SWDX")
                                                {
                                                    b = Numbers.IsSize(n4, c.Values);
                                                }
                                                else if (c.Key == "BWDX")
                                                {
                                                    b = Numbers.IsSize(n3, c.Values);
                                                }
                                                else if (c.Key == "QWDX")
                                                {
                                                    b = Numbers.IsSize(n2, c.Values);
                                                }
                                                else if (c.Key == "WWDX")
                                                {
                                                    b = Numbers.IsSize(n1, c.Values);
                                                }
                                                else if (c.Key == "ZHDX")
                                                {
                                                    // ZHDX passes the whole sum, 15 to 45, with 30 and
                                                    // true. ZHWDX below uses the other overload pattern
                                                    // with 5 and false.
                                                    b = Numbers.IsSize(sum, 30, c.Values, true);
                                                }
                                                else if (c.Key == "ZHWDX")
                                                {
                                                    // sum % 10 keeps only the last digit of the sum, 0
                                                    // to 9. For the sum 27 of 03 07 01 11 05 the value
                                                    // passed is 7.
                                                    b = Numbers.IsSize(sum % 10, 5, c.Values, false);
                                                }
                                                else if (c.Key == "GWDS")
                                                {
                                                    // Single-position DS keys call Numbers.IsMono with
                                                    // the same position mapping as GW to WW. ZHDS
                                                    // applies the same call to the whole sum instead.
                                                    b = Numbers.IsMono(n5, c.Values);
                                                }
                                                else if (c.Key == "SWDS")
                                                {
                                                    b = Numbers.IsMono(n4, c.Values);
                                                }
                                                else if (c.Key == "BWDS")
                                                {
                                                    b = Numbers.IsMono(n3, c.Values);
                                                }
                                                else if (c.Key == "QWDS")
                                                {
                                                    b = Numbers.IsMono(n2, c.Values);
                                                }
                                                else if (c.Key == "WWDS")
                                                {
                                                    b = Numbers.IsMono(n1, c.Values);
                                                }
                                                else if (c.Key == "ZHDS")
                                                {
                                                    // For 03 07 01 11 05 the value passed is 27. Any sum
                                                    // from 15 to 45 can occur here.
                                                    b = Numbers.IsMono(sum, c.Values);
                                                }
                                                else if (c.Key == "GW012L")
                                                {
                                                    // 012L keys pass one position to Numbers.Is012, from
                                                    // n5 for GW down to n1 for WW. For 03 07 01 11 05,
                                                    // GW012L passes 5 and WW012L passes 3.
                                                    b = Numbers.Is012(n5, c.Values);
                                                }
                                                else if (c.Key == "SW012L")
                                                {
                                                    b = Numbers.Is012(n4, c.Values);
                                                }
                                                else if (c.Key == "BW012L")
                                                {
                                                    b = Numbers.Is012(n3, c.Values);
                                                }
                                                else if (c.Key == "QW012L")
                                                {
                                                    b = Numbers.Is012(n2, c.Values);
                                                }
                                                else if (c.Key == "WW012L")
                                                {
                                                    b = Numbers.Is012(n1, c.Values);
                                                }
                                                else if (c.Key == "GWZH")
                                                {
                                                    // ZH keys pass one position to Numbers.IsZhiHe with
                                                    // the same mapping. For 03 07 01 11 05, SWZH passes
                                                    // 11.
                                                    b = Numbers.IsZhiHe(n5, c.Values);
                                                }
                                                else if (c.Key == "SWZH")
                                                {
                                                    b = Numbers.IsZhiHe(n4, c.Values);
                                                }
                                                else if (c.Key == "BWZH")
                                                {
                                                    b = Numbers.IsZhiHe(n3, c.Values);
                                                }
                                                else if (c.Key == "QWZH")
                                                {
                                                    b = Numbers.IsZhiHe(n2, c.Values);
                                                }
                                                else if (c.Key == "WWZH")
                                                {
                                                    b = Numbers.IsZhiHe(n1, c.Values);
                                                }
                                                else if (c.Key == "H2SZ")
                                                {
                                                    // From here on, group keys share one prefix scheme.
                                                    // H2 passes n4 and n5; Q2 passes n1 and n2; H3
                                                    // passes n3 to n5; Z3 passes n2 to n4; Q3 passes n1
                                                    // to n3; H4 passes n2 to n5; Q4 passes n1 to n4; WX
                                                    // passes all five. For 03 07 01 11 05, H3 passes 1,
                                                    // 11, 5.
                                                    b = Numbers.IsShun(c.Values, true, n4, n5);
                                                }
                                                else if (c.Key == "Q2SZ")
                                                {
                                                    b = Numbers.IsShun(c.Values, true, n1, n2);
                                                }
                                                else if (c.Key == "H3SZ")
                                                {
                                                    // Z3 is the middle three numbers. For 03 07 01 11 05
                                                    // that is 7, 1, 11, which no other three-number
                                                    // prefix covers.
                                                    b = Numbers.IsShun(c.Values, true, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3SZ")
                                                {
                                                    b = Numbers.IsShun(c.Values, true, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3SZ")
                                                {
                                                    b = Numbers.IsShun(c.Values, true, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4SZ")
                                                {
                                                    b = Numbers.IsShun(c.Values, true, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4SZ")
                                                {
                                                    b = Numbers.IsShun(c.Values, true, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXSZ")
                                                {
                                                    b = Numbers.IsShun(c.Values, true, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2DS")
                                                {
                                                    // DS group keys call the same Numbers.IsShun as the
                                                    // SZ keys, with false in place of true. One method
                                                    // serves both families, and the flag alone tells
                                                    // them apart.
                                                    b = Numbers.IsShun(c.Values, false, n4, n5);
                                                }
                                                else if (c.Key == "Q2DS")
                                                {
                                                    b = Numbers.IsShun(c.Values, false, n1, n2);
                                                }
                                                else if (c.Key == "H3DS")
                                                {
                                                    b = Numbers.IsShun(c.Values, false, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3DS")
                                                {
                                                    b = Numbers.IsShun(c.Values, false, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3DS")
                                                {
                                                    b = Numbers.IsShun(c.Values, false, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4DS")
                                                {
                                                    b = Numbers.IsShun(c.Values, false, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4DS")
                                                {
                                                    b = Numbers.IsShun(c.Values, false, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXDS")
                                                {
                                                    b = Numbers.IsShun(c.Values, false, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2ZDZ")
                                                {
                                                    // ZDZ keys pass true to Numbers.IsJiZhi. The ZXZ
                                                    // keys that follow pass false for the same eight
                                                    // groups.
                                                    b = Numbers.IsJiZhi(c.Values, true, n4, n5);
                                                }
                                                else if (c.Key == "Q2ZDZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, true, n1, n2);
                                                }
                                                else if (c.Key == "H3ZDZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, true, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3ZDZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, true, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3ZDZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, true, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4ZDZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, true, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4ZDZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, true, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXZDZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, true, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2ZXZ")
                                                {
                                                    // For 03 07 01 11 05, H2ZXZ passes 11 and 5, and
                                                    // Q2ZXZ passes 3 and 7.
                                                    b = Numbers.IsJiZhi(c.Values, false, n4, n5);
                                                }
                                                else if (c.Key == "Q2ZXZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, false, n1, n2);
                                                }
                                                else if (c.Key == "H3ZXZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, false, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3ZXZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, false, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3ZXZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, false, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4ZXZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, false, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4ZXZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, false, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXZXZ")
                                                {
                                                    b = Numbers.IsJiZhi(c.Values, false, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "LONG")
                                                {
                                                    // LONG and ZHUANGXIAN read only the first and last
                                                    // numbers, n1 and n5, in that order. For 03 07 01 11
                                                    // 05 both receive 3 and then 5.
                                                    b = Numbers.IsLong(c.Values, n1, n5);
                                                }
                                                else if (c.Key == "ZHUANGXIAN")
                                                {
                                                    b = Numbers.IsZhuangXian(c.Values, n1, n5);
                                                }
                                                else if (c.Key == "H2BTS")
                                                {
                                                    // BTS keys pass the group to Numbers.IsBTS with no
                                                    // flag, using the same prefix scheme as above.
                                                    b = Numbers.IsBTS(c.Values, n4, n5);
                                                }
                                                else if (c.Key == "Q2BTS")
                                                {
                                                    b = Numbers.IsBTS(c.Values, n1, n2);
                                                }
                                                else if (c.Key == "H3BTS")
                                                {
                                                    b = Numbers.IsBTS(c.Values, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3BTS")
                                                {
                                                    b = Numbers.IsBTS(c.Values, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3BTS")
                                                {
                                                    b = Numbers.IsBTS(c.Values, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4BTS")
                                                {
                                                    b = Numbers.IsBTS(c.Values, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4BTS")
                                                {
                                                    b = Numbers.IsBTS(c.Values, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXBTS")
                                                {
                                                    b = Numbers.IsBTS(c.Values, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2DSGS")
                                                {
                                                    // DSGS keys pass true to Numbers.IsDXGS, and the
                                                    // XSGS keys after them pass false. Despite the key
                                                    // text, these call IsDXGS, not IsDSGS.
                                                    b = Numbers.IsDXGS(c.Values, true, n4, n5);
                                                }
                                                else if (c.Key == "Q2DSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, true, n1, n2);
                                                }
                                                else if (c.Key == "H3DSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, true, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3DSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, true, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3DSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, true, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4DSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, true, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4DSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, true, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXDSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, true, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2XSGS")
                                                {
                                                    // XSGS group: the same numbers as the matching DSGS
                                                    // key, with the flag false.
                                                    b = Numbers.IsDXGS(c.Values, false, n4, n5);
                                                }
                                                else if (c.Key == "Q2XSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, false, n1, n2);
                                                }
                                                else if (c.Key == "H3XSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, false, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3XSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, false, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3XSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, false, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4XSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, false, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4XSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, false, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXXSGS")
                                                {
                                                    b = Numbers.IsDXGS(c.Values, false, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2OSGS")
                                                {
                                                    // OSGS keys pass true to Numbers.IsDSGS, and TSGS
                                                    // keys pass false. These are the keys that reach
                                                    // IsDSGS.
                                                    b = Numbers.IsDSGS(c.Values, true, n4, n5);
                                                }
                                                else if (c.Key == "Q2OSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, true, n1, n2);
                                                }
                                                else if (c.Key == "H3OSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, true, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3OSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, true, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3OSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, true, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4OSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, true, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4OSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, true, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXOSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, true, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2TSGS")
                                                {
                                                    // TSGS group: the same numbers as the matching OSGS
                                                    // key, with the flag false.
                                                    b = Numbers.IsDSGS(c.Values, false, n4, n5);
                                                }
                                                else if (c.Key == "Q2TSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, false, n1, n2);
                                                }
                                                else if (c.Key == "H3TSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, false, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3TSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, false, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3TSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, false, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4TSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, false, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4TSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, false, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXTSGS")
                                                {
                                                    b = Numbers.IsDSGS(c.Values, false, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2HW")
                                                {
                                                    // HW keys pass the group to Numbers.IsHW with no
                                                    // flag. For 03 07 01 11 05, WXHW passes all five
                                                    // numbers 3, 7, 1, 11, 5.
                                                    b = Numbers.IsHW(c.Values, n4, n5);
                                                }
                                                else if (c.Key == "Q2HW")
                                                {
                                                    b = Numbers.IsHW(c.Values, n1, n2);
                                                }
                                                else if (c.Key == "H3HW")
                                                {
                                                    b = Numbers.IsHW(c.Values, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3HW")
                                                {
                                                    b = Numbers.IsHW(c.Values, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3HW")
                                                {
                                                    b = Numbers.IsHW(c.Values, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4HW")
                                                {
                                                    b = Numbers.IsHW(c.Values, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4HW")
                                                {
                                                    b = Numbers.IsHW(c.Values, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXHW")
                                                {
                                                    b = Numbers.IsHW(c.Values, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2HZ")
                                                {
                                                    // HZ keys pass the group to Numbers.IsHZ. For 03 07
                                                    // 01 11 05, H2HZ passes 11 and 5, and Q3HZ passes 3,
                                                    // 7, 1.
                                                    b = Numbers.IsHZ(c.Values, n4, n5);
                                                }
                                                else if (c.Key == "Q2HZ")
                                                {
                                                    b = Numbers.IsHZ(c.Values, n1, n2);
                                                }
                                                else if (c.Key == "H3HZ")
                                                {
                                                    b = Numbers.IsHZ(c.Values, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3HZ")
                                                {
                                                    b = Numbers.IsHZ(c.Values, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3HZ")
                                                {
                                                    b = Numbers.IsHZ(c.Values, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4HZ")
                                                {
                                                    b = Numbers.IsHZ(c.Values, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4HZ")
                                                {
                                                    b = Numbers.IsHZ(c.Values, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXHZ")
                                                {
                                                    b = Numbers.IsHZ(c.Values, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2HZC3")
                                                {
                                                    // HZC keys end in a digit from 3 to 9, and that
                                                    // digit is passed as the second argument to
                                                    // Numbers.IsHZYS. H2HZC3 passes 3 with n4 and n5.
                                                    // Every group prefix has the full run of seven
                                                    // digits.
                                                    b = Numbers.IsHZYS(c.Values, 3, n4, n5);
                                                }
                                                else if (c.Key == "H2HZC4")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 4, n4, n5);
                                                }
                                                else if (c.Key == "H2HZC5")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 5, n4, n5);
                                                }
                                                else if (c.Key == "H2HZC6")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 6, n4, n5);
                                                }
                                                else if (c.Key == "H2HZC7")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 7, n4, n5);
                                                }
                                                else if (c.Key == "H2HZC8")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 8, n4, n5);
                                                }
                                                else if (c.Key == "H2HZC9")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 9, n4, n5);
                                                }
                                                else if (c.Key == "Q2HZC3")
                                                {
                                                    // Q2 run of HZC keys: the same seven digits with n1
                                                    // and n2. For 03 07 01 11 05, Q2HZC5 passes 5, then
                                                    // 3 and 7.
                                                    b = Numbers.IsHZYS(c.Values, 3, n1, n2);
                                                }
                                                else if (c.Key == "Q2HZC4")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 4, n1, n2);
                                                }
                                                else if (c.Key == "Q2HZC5")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 5, n1, n2);
                                                }
                                                else if (c.Key == "Q2HZC6")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 6, n1, n2);
                                                }
                                                else if (c.Key == "Q2HZC7")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 7, n1, n2);
                                                }
                                                else if (c.Key == "Q2HZC8")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 8, n1, n2);
                                                }
                                                else if (c.Key == "Q2HZC9")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 9, n1, n2);
                                                }
                                                else if (c.Key == "H3HZC3")
                                                {
                                                    // H3 run with n3, n4, n5. For 03 07 01 11 05, H3HZC4
                                                    // passes 4, then 1, 11, 5.
                                                    b = Numbers.IsHZYS(c.Values, 3, n3, n4, n5);
                                                }
                                                else if (c.Key == "H3HZC4")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 4, n3, n4, n5);
                                                }
                                                else if (c.Key == "H3HZC5")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 5, n3, n4, n5);
                                                }
                                                else if (c.Key == "H3HZC6")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 6, n3, n4, n5);
                                                }
                                                else if (c.Key == "H3HZC7")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 7, n3, n4, n5);
                                                }
                                                else if (c.Key == "H3HZC8")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 8, n3, n4, n5);
                                                }
                                                else if (c.Key == "H3HZC9")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 9, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3HZC3")
                                                {
                                                    // Z3 run with the middle three numbers n2, n3, n4.
                                                    b = Numbers.IsHZYS(c.Values, 3, n2, n3, n4);
                                                }
                                                else if (c.Key == "Z3HZC4")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 4, n2, n3, n4);
                                                }
                                                else if (c.Key == "Z3HZC5")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 5, n2, n3, n4);
                                                }
                                                else if (c.Key == "Z3HZC6")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 6, n2, n3, n4);
                                                }
                                                else if (c.Key == "Z3HZC7")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 7, n2, n3, n4);
                                                }
                                                else if (c.Key == "Z3HZC8")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 8, n2, n3, n4);
                                                }
                                                else if (c.Key == "Z3HZC9")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 9, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3HZC3")
                                                {
                                                    // Q3 run with n1, n2, n3.
                                                    b = Numbers.IsHZYS(c.Values, 3, n1, n2, n3);
                                                }
                                                else if (c.Key == "Q3HZC4")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 4, n1, n2, n3);
                                                }
                                                else if (c.Key == "Q3HZC5")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 5, n1, n2, n3);
                                                }
                                                else if (c.Key == "Q3HZC6")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 6, n1, n2, n3);
                                                }
                                                else if (c.Key == "Q3HZC7")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 7, n1, n2, n3);
                                                }
                                                else if (c.Key == "Q3HZC8")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 8, n1, n2, n3);
                                                }
                                                else if (c.Key == "Q3HZC9")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 9, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4HZC3")
                                                {
                                                    // H4 run with n2 to n5. For 03 07 01 11 05, H4HZC6
                                                    // passes 6, then 7, 1, 11, 5.
                                                    b = Numbers.IsHZYS(c.Values, 3, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H4HZC4")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 4, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H4HZC5")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 5, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H4HZC6")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 6, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H4HZC7")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 7, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H4HZC8")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 8, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H4HZC9")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 9, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4HZC3")
                                                {
                                                    // Q4 run with n1 to n4.
                                                    b = Numbers.IsHZYS(c.Values, 3, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q4HZC4")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 4, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q4HZC5")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 5, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q4HZC6")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 6, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q4HZC7")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 7, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q4HZC8")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 8, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q4HZC9")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 9, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXHZC3")
                                                {
                                                    // WX run with all five numbers. WXHZC9 passes 9 and
                                                    // then n1 to n5.
                                                    b = Numbers.IsHZYS(c.Values, 3, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "WXHZC4")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 4, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "WXHZC5")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 5, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "WXHZC6")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 6, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "WXHZC7")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 7, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "WXHZC8")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 8, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "WXHZC9")
                                                {
                                                    b = Numbers.IsHZYS(c.Values, 9, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "GWC4")
                                                {
                                                    // Single-position C keys run from 4 to 9, not from 3
                                                    // as the HZC keys do. Each passes its digit and then
                                                    // one number to Numbers.IsYS. GWC4 passes 4 and n5.
                                                    b = Numbers.IsYS(c.Values, 4, n5);
                                                }
                                                else if (c.Key == "GWC5")
                                                {
                                                    b = Numbers.IsYS(c.Values, 5, n5);
                                                }
                                                else if (c.Key == "GWC6")
                                                {
                                                    b = Numbers.IsYS(c.Values, 6, n5);
                                                }
                                                else if (c.Key == "GWC7")
                                                {
                                                    b = Numbers.IsYS(c.Values, 7, n5);
                                                }
                                                else if (c.Key == "GWC8")
                                                {
                                                    b = Numbers.IsYS(c.Values, 8, n5);
                                                }
                                                else if (c.Key == "GWC9")
                                                {
                                                    b = Numbers.IsYS(c.Values, 9, n5);
                                                }
                                                else if (c.Key == "SWC4")
                                                {
                                                    // SW run of C keys with n4. For 03 07 01 11 05, SWC7
                                                    // passes 7 and 11.
                                                    b = Numbers.IsYS(c.Values, 4, n4);
                                                }
                                                else if (c.Key == "SWC5")
                                                {
                                                    b = Numbers.IsYS(c.Values, 5, n4);
                                                }
                                                else if (c.Key == "SWC6")
                                                {
                                                    b = Numbers.IsYS(c.Values, 6, n4);
                                                }
                                                else if (c.Key == "SWC7")
                                                {
                                                    b = Numbers.IsYS(c.Values, 7, n4);
                                                }
                                                else if (c.Key == "SWC8")
                                                {
                                                    b = Numbers.IsYS(c.Values, 8, n4);
                                                }
                                                else if (c.Key == "SWC9")
                                                {
                                                    b = Numbers.IsYS(c.Values, 9, n4);
                                                }
                                                else if (c.Key == "BWC4")
                                                {
                                                    // BW run with n3.
                                                    b = Numbers.IsYS(c.Values, 4, n3);
                                                }
                                                else if (c.Key == "BWC5")
                                                {
                                                    b = Numbers.IsYS(c.Values, 5, n3);
                                                }
                                                else if (c.Key == "BWC6")
                                                {
                                                    b = Numbers.IsYS(c.Values, 6, n3);
                                                }
                                                else if (c.Key == "BWC7")
                                                {
                                                    b = Numbers.IsYS(c.Values, 7, n3);
                                                }
                                                else if (c.Key == "BWC8")
                                                {
                                                    b = Numbers.IsYS(c.Values, 8, n3);
                                                }
                                                else if (c.Key == "BWC9")
                                                {
                                                    b = Numbers.IsYS(c.Values, 9, n3);
                                                }
                                                else if (c.Key == "QWC4")
                                                {
                                                    // QW run with n2.
                                                    b = Numbers.IsYS(c.Values, 4, n2);
                                                }
                                                else if (c.Key == "QWC5")
                                                {
                                                    b = Numbers.IsYS(c.Values, 5, n2);
                                                }
                                                else if (c.Key == "QWC6")
                                                {
                                                    b = Numbers.IsYS(c.Values, 6, n2);
                                                }
                                                else if (c.Key == "QWC7")
                                                {
                                                    b = Numbers.IsYS(c.Values, 7, n2);
                                                }
                                                else if (c.Key == "QWC8")
                                                {
                                                    b = Numbers.IsYS(c.Values, 8, n2);
                                                }
                                                else if (c.Key == "QWC9")
                                                {
                                                    b = Numbers.IsYS(c.Values, 9, n2);
                                                }
                                                else if (c.Key == "WWC4")
                                                {
                                                    // WW run with n1. For 03 07 01 11 05, WWC9 passes 9
                                                    // and 3.
                                                    b = Numbers.IsYS(c.Values, 4, n1);
                                                }
                                                else if (c.Key == "WWC5")
                                                {
                                                    b = Numbers.IsYS(c.Values, 5, n1);
                                                }
                                                else if (c.Key == "WWC6")
                                                {
                                                    b = Numbers.IsYS(c.Values, 6, n1);
                                                }
                                                else if (c.Key == "WWC7")
                                                {
                                                    b = Numbers.IsYS(c.Values, 7, n1);
                                                }
                                                else if (c.Key == "WWC8")
                                                {
                                                    b = Numbers.IsYS(c.Values, 8, n1);
                                                }
                                                else if (c.Key == "WWC9")
                                                {
                                                    b = Numbers.IsYS(c.Values, 9, n1);
                                                }
                                                else if (c.Key == "H2KD")
                                                {
                                                    // KD keys pass the group to Numbers.IsKD. For 03 07
                                                    // 01 11 05, Z3KD passes 7, 1, 11.
                                                    b = Numbers.IsKD(c.Values, n4, n5);
                                                }
                                                else if (c.Key == "Q2KD")
                                                {
                                                    b = Numbers.IsKD(c.Values, n1, n2);
                                                }
                                                else if (c.Key == "H3KD")
                                                {
                                                    b = Numbers.IsKD(c.Values, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3KD")
                                                {
                                                    b = Numbers.IsKD(c.Values, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3KD")
                                                {
                                                    b = Numbers.IsKD(c.Values, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4KD")
                                                {
                                                    b = Numbers.IsKD(c.Values, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4KD")
                                                {
                                                    b = Numbers.IsKD(c.Values, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXKD")
                                                {
                                                    b = Numbers.IsKD(c.Values, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H2LHGS")
                                                {
                                                    // LHGS keys pass the group to Numbers.IsLHGS with
                                                    // the same prefix scheme.
                                                    b = Numbers.IsLHGS(c.Values, n4, n5);
                                                }
                                                else if (c.Key == "Q2LHGS")
                                                {
                                                    b = Numbers.IsLHGS(c.Values, n1, n2);
                                                }
                                                else if (c.Key == "H3LHGS")
                                                {
                                                    b = Numbers.IsLHGS(c.Values, n3, n4, n5);
                                                }
                                                else if (c.Key == "Z3LHGS")
                                                {
                                                    b = Numbers.IsLHGS(c.Values, n2, n3, n4);
                                                }
                                                else if (c.Key == "Q3LHGS")
                                                {
                                                    b = Numbers.IsLHGS(c.Values, n1, n2, n3);
                                                }
                                                else if (c.Key == "H4LHGS")
                                                {
                                                    b = Numbers.IsLHGS(c.Values, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q4LHGS")
                                                {
                                                    b = Numbers.IsLHGS(c.Values, n1, n2, n3, n4);
                                                }
                                                else if (c.Key == "WXLHGS")
                                                {
                                                    b = Numbers.IsLHGS(c.Values, n1, n2, n3, n4, n5);
                                                }
                                                else if (c.Key == "H3Z3Z6")
                                                {
                                                    // Z3Z6 keys exist only for the three-number groups
                                                    // H3, Q3 and Z3, all passed to Numbers.IsXT. The
                                                    // chain ends here, so any other key leaves b false.
                                                    b = Numbers.IsXT(c.Values, n3, n4, n5);
                                                }
                                                else if (c.Key == "Q3Z3Z6")
                                                {
                                                    b = Numbers.IsXT(c.Values, n1, n2, n3);
                                                }
                                                else if (c.Key == "Z3Z3Z6")
                                                {
                                                    b = Numbers.IsXT(c.Values, n2, n3, n4);
                                                }

                                                // The Type decides how b counts. 定码 needs the
                                                // pattern to hold and 杀码 needs it not to hold; a
                                                // miss is recorded when that need fails. A Type that
                                                // is neither string never adds a miss, whatever b
                                                // is.
                                                if ((c.Type == "定码" && !b) || (c.Type == "杀码" && b != false))
                                                {
                                                    error++;
                                                }
                                            }

                                            // && binds tighter than ||, so this reads (maxError ==
                                            // 0 and error > 0) or error > maxError, and for
                                            // maxError 0 both halves agree. With maxError 1, a
                                            // first miss from a DANMA condition lets the walk
                                            // continue and a second one stops it.
                                            if (maxError == 0 && error > 0 || error > maxError)
                                            {
                                                // Stops evaluating the remaining conditions for this
                                                // arrangement. When maxError is 0 or more, the
                                                // accept test below then rejects it, since error
                                                // already exceeds maxError.
                                                break;
                                            }
                                        }
                                    }

                                    // For maxError of 0 or more, this amounts to error <=
                                    // maxError. With maxError 1, an arrangement with one miss is
                                    // listed and one with two is not. A negative maxError still
                                    // lists arrangements with no miss.
                                    if (error == 0 || (error > 0 && error <= maxError))
                                    {
                                        count++;
                                        // The C# literal holds backslash-r-backslash-n characters,
                                        // not a real line break. Inside the single-quoted
                                        // JavaScript string built at the end they become CR LF,
                                        // and a raw line break would end that string literal.
                                        sb.Append(s + "\\r\\n");
                                    }
                                    // Puts n5 back at the index it came from before m advances,
                                    // restoring the sorted pool. Without it the pool would shrink
                                    // each iteration: after removing index 0, m = 1 would read
                                    // what was index 2 and skip a number.
                                    numbers.Insert(m, n5);
                                }
                                // Restores n4. The fifth level has already put back everything it
                                // removed, so index n again holds the number just above n4.
                                numbers.Insert(n, n4);
                            }
                            // Restores n3, returning the pool to the 9 numbers the third level
                            // started from.
                            numbers.Insert(k, n3);
                        }
                        // Restores n2, leaving the 10 numbers other than n1.
                        numbers.Insert(j, n2);
                    }
                    // After this reinsert the pool is back to 1 to 11 in order, so the next i
                    // takes the next number up as n1.
                    numbers.Insert(i, n1);
                }
                // Sends the count and the accumulated text in one jQuery script. The count becomes
                // the HTML of #bGroupCount, and the text becomes the value of #txtGroupNumber.
                // Accepted lines hold only digits, spaces and escaped line breaks, so they sit
                // inside the quotes as they are. With every arrangement accepted, 55,440 lines of
                // 18 characters add up to 997,920 characters.
                ExJs("$('#bGroupCount').html('" + count + "');$('#txtGroupNumber').val('" + sb + "');");
            }
            catch (Exception ex)
            {
                // Reports the exception message with a fixed prefix through Error. The count and
                // list are not sent by this run.
                Error("组号错误：" + ex.Message);
            }
            finally
            {
                // Runs on success and on failure alike, so CloseLoading is called once per
                // GetGroup call whatever happens inside the loops.
                CloseLoading();
            }
        }
    }
}
