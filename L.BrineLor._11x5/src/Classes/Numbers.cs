using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// 选号类
    /// </summary>
    public class Numbers
    {
        /// <summary>
        /// 选号随机数
        /// </summary>
        public static readonly Random R = new Random();

        /// <summary>
        /// 选号
        /// </summary>
        /// <param name="count">个数</param>
        /// <returns>号码</returns>
        public static string GetNumbers(int count)
        {
            // Passes an empty must-include array, so all count numbers come from the random draw
            // over 1 to 11. A count above 11 empties the pool, and indexing the empty list throws.
            return GetHaveNumbers(count, new int[] { });
        }

        /// <summary>
        /// 获取多组号码
        /// </summary>
        /// <param name="count">个数</param>
        /// <param name="numberCount">组数</param>
        /// <returns></returns>
        public static string GetArrayNumbers(int count, int numberCount)
        {
            // Each pass makes an independent pick, so the same number can appear in different
            // groups but never twice inside one group.
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < numberCount; i++)
            {
                // Every group is followed by " - ". With numberCount 0 the builder stays empty and
                // the result is an empty string.
                strNumbers.Append(GetNumbers(count) + " - ");
            }
            // Strips the trailing separator in three steps. For example, "01,02 - 03,04 - "
            // becomes "01,02 - 03,04 -" after Trim, then loses the dash through TrimEnd('-'), and
            // the last Trim removes the space left before it.
            return strNumbers.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 选含号
        /// </summary>
        /// <param name="count">个数</param>
        /// <param name="number">选号</param>
        /// <returns>合号</returns>
        public static string GetHaveNumbers(int count, params int[] number)
        {
            // The pool holds the remaining candidates 1 to 11. Every number taken, forced or
            // random, is removed from it, so the result never holds a duplicate.
            List<int> sourceNumbers = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            List<int> resNumbers = new List<int>();
            if (number != null)//判断选号
            {
                // Only a forced number still in the pool counts against count. A value outside 1
                // to 11, or one given twice, is skipped. For example, count 5 with {3, 3, 12}
                // forces 3, leaves count at 4 and ignores the rest.
                for (int i = 0; i < number.Length; i++)
                {
                    int n = number[i];
                    if (sourceNumbers.Contains(n))
                    {
                        sourceNumbers.Remove(n);
                        resNumbers.Add(n);
                        count--;
                    }
                }
            }
            if (count > 0)
            {
                // Fills the remaining slots from what is left of the pool. If count exceeds the
                // numbers left, the pool runs dry and the indexing throws.
                for (int i = 0; i < count; i++)
                {
                    int n = sourceNumbers[R.Next(0, sourceNumbers.Count)];
                    resNumbers.Add(n);
                    sourceNumbers.Remove(n);
                }
            }
            // Sorting happens before any trimming, so the output is ascending whichever path ran.
            resNumbers = resNumbers.OrderBy(p => p).ToList();
            // A negative count means more valid numbers were forced than asked for. The loop
            // removes -count random entries, so some forced numbers are dropped. For example,
            // count 2 with {1, 4, 7} gives count -1, and one of the three is removed at random.
            if (count < 0)
            {
                for (int i = count; i < 0; i++)
                {
                    resNumbers.RemoveAt(R.Next(0, resNumbers.Count));
                }
            }
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < resNumbers.Count; i++)
            {
                // Each number is padded to two digits and followed by a comma, for example
                // "01,04,09". The Is* checkers search for this padded form.
                strNumbers.Append(resNumbers[i].ToString().PadLeft(2, '0') + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 选杀号
        /// </summary>
        /// <param name="count">个数</param>
        /// <param name="number">杀号</param>
        /// <returns>杀号</returns>
        public static string GetNotNumbers(int count, params int[] number)
        {
            // The given numbers are taken out of the pool first, so the random draw can never
            // return them. The result is a pick that avoids every number passed in.
            List<int> sourceNumbers = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };//所有号
            List<int> notNumbers = new List<int>();//杀号
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)//去除不杀的号码
                {
                    // Values outside 1 to 11, or given twice, are not in the pool, so they change
                    // nothing.
                    if (sourceNumbers.Contains(number[i]))
                    {
                        sourceNumbers.Remove(number[i]);
                    }
                }
            }
            // Draws count distinct numbers from what remains. For example, excluding {5} leaves
            // ten candidates. A count larger than the numbers left makes R.Next(0, 0) return 0,
            // and indexing the empty list throws.
            for (int i = 0; i < count; i++)
            {
                int num = sourceNumbers[R.Next(0, sourceNumbers.Count)];
                notNumbers.Add(num);
                sourceNumbers.Remove(num);
            }
            // Sorted ascending and joined as comma-separated two-digit numbers, the same format
            // GetHaveNumbers uses.
            notNumbers = notNumbers.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < notNumbers.Count; i++)
            {
                strNumbers.Append(notNumbers[i].ToString().PadLeft(2, '0') + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 判断号码包含什么号
        /// </summary>
        /// <param name="sourceNumbers">所要判断的数组</param>
        /// <param name="numbers">源数据</param>
        /// <returns>是否包含</returns>
        public static bool IsBDWHave(int[] sourceNumbers, string numbers)
        {
            // Returns true at the first source number whose two-digit form occurs anywhere in
            // numbers. The test is a plain substring search, not a match on whole entries. An
            // empty sourceNumbers array returns false.
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (numbers.IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) > -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 用最少的号码组合包含某些号
        /// </summary>
        /// <param name="count">号码的个数</param>
        /// <param name="rxCount">几个号必中（最大值为5，如果大于5取５）</param>
        /// <param name="number">选择的号码</param>
        /// <returns>组合好的号码</returns>
        public static string GetHaveRX(int count, int rxCount, int[] number)
        {
            // selectIndex records positions in number that were already used, so the same array
            // slot is never taken twice. Equal values stored in different slots can still both be
            // chosen.
            List<int> newNumbers = new List<int>();
            List<int> selectIndex = new List<int>();
            // Works as a single clamp: any rxCount above 5 becomes 5 after one pass.
            while (rxCount > 5)
            {
                rxCount = 5;
            }

            // Picks rxCount of the given numbers at random positions. number must have at least
            // rxCount entries, or this loop never ends.
            while (newNumbers.Count < rxCount)
            {
                int id = R.Next(0, number.Length);
                if (!selectIndex.Contains(id))
                {
                    newNumbers.Add(number[id]);
                    selectIndex.Add(id);
                }
            }
            // Pads the pick with random values 1 to 11 (R.Next's upper bound of 12 is exclusive)
            // that are not already present. If count is below rxCount, this loop does nothing and
            // the pick keeps all rxCount forced numbers.
            while (newNumbers.Count < count)
            {
                int nu = R.Next(1, 12);
                if (!newNumbers.Contains(nu))
                {
                    newNumbers.Add(nu);
                }
            }

            // For example, count 5, rxCount 2 and number {3, 8, 9} might give "03,07,09,10,11":
            // two of the three forced, three random.
            newNumbers = newNumbers.OrderBy(p => p).ToList();
            string res = "";
            for (int i = 0; i < newNumbers.Count; i++)
            {
                res += newNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return res.TrimEnd(',');
        }

        /// <summary>
        /// 用最少的号码组合杀掉选择的号，如果要杀的数量大于5，则按5执行
        /// </summary>
        /// <param name="count">号码的个数</param>
        /// <param name="rxCount">几个号必杀（最大值为5，如果大于5取５）</param>
        /// <param name="number">选择的号码</param>
        /// <returns>组合好的号码</returns>
        public static string GetNotRX(int count, int rxCount, int[] number)
        {
            List<int> newNumbers = new List<int>();
            // numbers holds the given values not yet placed in the pick. So number.Length -
            // numbers.Count is how many of them are already in it.
            List<int> numbers = number.ToList();
            while (rxCount > 5)
            {
                rxCount = 5;
            }
            // Draws random values 1 to 11 until the pick holds count distinct numbers. A drawn
            // value already in the pick is ignored.
            while (newNumbers.Count < count)
            {
                int nu = R.Next(1, 12);
                if (!newNumbers.Contains(nu))
                {
                    if (numbers.Contains(nu))
                    {
                        // Once rxCount - 1 of the given values are in the pick, any further one is
                        // rejected and redrawn, so the pick holds at most rxCount - 1 of them. For
                        // example, rxCount 2 with {1, 2, 3} lets in only one of the three. rxCount
                        // 1 lets in none.
                        if (number.Length - numbers.Count >= rxCount - 1)
                        {
                            // Rejected draws are retried. There must be enough other numbers to
                            // reach count, or the loop never ends.
                            continue;
                        }
                        else
                        {
                            // Taking the value out of numbers increases the placed count used by
                            // the test above.
                            numbers.Remove(nu);
                        }
                    }
                    newNumbers.Add(nu);
                }
            }

            newNumbers = newNumbers.OrderBy(p => p).ToList();
            string res = "";
            for (int i = 0; i < newNumbers.Count; i++)
            {
                res += newNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return res.TrimEnd(',');
        }

        /// <summary>
        /// 判断指定的数是否必中（或杀）rxCount个号
        /// </summary>
        /// <param name="rxCount">几个号（最大值为5，如果大于5取５）</param>
        /// <param name="number">号</param>
        /// <param name="numbers">指定的数</param>
        /// <returns>是否符合</returns>
        public static bool IsRX(int rxCount, int[] number, string numbers)
        {
            // Works on a copy so rxCount can be counted down without touching the caller's array.
            List<int> num = number.ToList();
            while (rxCount > 5)
            {
                rxCount = 5;
            }
            // Each given number whose two-digit form occurs in numbers lowers rxCount by one, and
            // the scan stops when it reaches zero. For example, rxCount 2, number {3, 7, 9} and
            // numbers "01,03,07,10,11": 03 gives 1, 07 gives 0, so the result is true.
            for (int i = 0; i < num.Count; i++)
            {
                if (numbers.IndexOf(num[i].ToString().PadLeft(2, '0')) > -1)
                {
                    rxCount--;
                    if (rxCount <= 0)
                    {
                        break;
                    }
                }
            }
            // An rxCount of zero or below on entry returns true even when nothing matches.
            return rxCount <= 0;
        }

        /// <summary>
        /// 选含号（独立玩法，如：5码单独包1、2）
        /// </summary>
        /// <param name="count">个数</param>
        /// <param name="number">选号</param>
        /// <returns>合号</returns>
        public static string GetHaveArrayNumbers(int count, params int[] number)
        {
            // Builds one group per given number, each forced to contain only that number. For
            // example, count 5 with {1, 2} gives a group containing 01 and a separate group
            // containing 02.
            StringBuilder strNumbers = new StringBuilder();
            if (number != null)//判断选号
            {
                for (int i = 0; i < number.Length; i++)
                {
                    // Each call gets a single forced number, so GetHaveNumbers fills the other
                    // count - 1 slots at random.
                    strNumbers.Append(GetHaveNumbers(count, number[i]) + " - ");
                }
            }

            // A null or empty number array yields an empty string. Otherwise the trailing " - " is
            // stripped as in GetArrayNumbers.
            return strNumbers.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 选杀号（独立玩法，如：5码单独杀1、2）
        /// </summary>
        /// <param name="count">个数</param>
        /// <param name="number">杀号</param>
        /// <returns>杀号</returns>
        public static string GetNotArrayNumbers(int count, params int[] number)
        {
            // Builds one group per given number, each group avoiding only that one number. The
            // groups are joined with " - ".
            StringBuilder strNumbers = new StringBuilder();
            if (number != null)//判断选号
            {
                for (int i = 0; i < number.Length; i++)
                {
                    // Each group excludes only its own number, so other given numbers may still
                    // appear in it.
                    strNumbers.Append(GetNotNumbers(count, number[i]) + " - ");
                }
            }

            return strNumbers.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 判断单位玩法是否符合含注
        /// </summary>
        /// <param name="sourceNumbers">原始号码</param>
        /// <param name="numbers">你购买的号码</param>
        public static bool IsDWHave(int[] sourceNumbers, string numbers)
        {
            // Splits the bet into per-position segments. Segment i must exist for every index of
            // sourceNumbers, or nums[i] throws.
            string[] nums = numbers.Split('-');
            int count = 0;
            // Counts the positions whose drawn number occurs, in two-digit form, inside that
            // position's own segment. For example, source {3, 8} against "01,03 - 05,08" matches
            // both and returns true.
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (nums[i].Trim().IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) > -1)
                {
                    count++;
                }
            }
            return count == sourceNumbers.Length;
        }

        /// <summary>
        /// 判断单位玩法是否符合杀注
        /// </summary>
        /// <param name="sourceNumbers">原始号码</param>
        /// <param name="numbers">你购买的号码</param>
        public static bool IsDWNot(int[] sourceNumbers, string numbers)
        {
            // Position i is checked only against segment i. The first hit returns false, so true
            // means no position's number appears in its own segment.
            string[] nums = numbers.Split('-');
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (nums[i].Trim().IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) > -1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断前二直选是否符合
        /// </summary>
        /// <param name="sourceNumbers">所要判断的数组</param>
        /// <param name="numbers">源数据</param>
        /// <returns>是否包含</returns>
        public static bool IsZXHave(int[] sourceNumbers, string numbers)
        {
            // Every source number must occur somewhere in numbers as a two-digit substring. Order
            // and position are not checked. An empty source returns true.
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (numbers.IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) == -1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断前二组合是否符合
        /// </summary>
        /// <param name="sourceNumbers">所要判断的数组</param>
        /// <param name="numbers">源数据</param>
        /// <returns>是否包含</returns>
        public static bool IsZ2Z6Have(int[] sourceNumbers, string numbers)
        {
            // The added comma makes the last entry end in a comma like the others, so the Replace
            // pattern further down can find it.
            numbers += ",";
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                // Returns false at the first source number whose two-digit form is missing.
                if (numbers.IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) == -1)
                {
                    return false;
                }
                numbers = numbers.Replace(sourceNumbers[i].ToString().PadLeft(2, '0') + ",", "");
            }
            return true;
        }

        /// <summary>
        /// 查询前二、后二组合是否中奖（是否有重复号码）
        /// </summary>
        /// <param name="key">玩法英文名</param>
        /// <param name="ld">开奖数据</param>
        /// <returns>-1中奖，0不中奖</returns>
        public static int IsSearchZ2Z6(string key, LotteryData ld)
        {
            // Maps the bet key to 0-based positions in the five drawn numbers, for example Q2Z2 to
            // positions 0 and 1. Any other key leaves indexs null, and the loop throws.
            List<int> indexs = null;
            if (key == "H2Z2")
            {
                indexs = new List<int>() { 3, 4 };
            }
            else if (key == "H3Z6")
            {
                indexs = new List<int>() { 2, 3, 4 };
            }
            else if (key == "Q2Z2")
            {
                indexs = new List<int>() { 0, 1 };
            }
            else if (key == "Q3Z6")
            {
                indexs = new List<int>() { 0, 1, 2 };
            }
            else if (key == "Z3Z6")
            {
                indexs = new List<int>() { 1, 2, 3 };
            }
            // OpenCode is split on commas, and each selected entry is parsed with Convert.ToInt32.
            string[] nums = ld.OpenCode.Split(',');//开奖记录
            List<int> seen = new List<int>();
            // Returns 0 at the first repeated value among the selected positions, otherwise -1.
            // For example, "03,07,03,01,09" with Q3Z6 reads 3, 7, 3 and returns 0.
            for (int i = 0; i < indexs.Count; i++)
            {
                int n = Convert.ToInt32(nums[indexs[i]]);
                if (seen.Contains(n))
                {
                    return 0;
                }
                seen.Add(n);
            }
            return -1;
        }

        /// <summary>
        /// 随机选大小
        /// </summary>
        /// <returns>大小</returns>
        public static string GetRSize()
        {
            // Indexes one character of the two-character string, so the result is "大" or "小" with
            // equal chance.
            return "大小"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 选含大小
        /// </summary>
        /// <param name="number">号码</param>
        /// <returns>大小</returns>
        public static string GetHaveSize(int number)
        {
            // 6 is the dividing point: below it is 小 and above it is 大. Exactly 6 falls to the
            // random choice below.
            if (number < 6)
            {
                return "小";
            }
            else if (number > 6)
            {
                return "大";
            }
            else
            {
                int r = R.Next(0, 2);
                if (r != 0)
                {
                    return "大";
                }
                else
                {
                    return "小";
                }
            }
        }

        /// <summary>
        /// 选杀大小
        /// </summary>
        /// <param name="number">号码</param>
        /// <returns>大小</returns>
        public static string GetNotSize(int number)
        {
            // Returns the opposite of GetHaveSize. For 6 there is no opposite, so a side is chosen
            // at random.
            if (number < 6)
            {
                return "大";
            }
            else if (number > 6)
            {
                return "小";
            }
            else
            {
                int r = R.Next(0, 2);
                if (r != 0)
                {
                    return "大";
                }
                else
                {
                    return "小";
                }
            }
        }

        /// <summary>
        /// 判断大小是否符合
        /// </summary>
        /// <param name="number">实际大小的号码</param>
        /// <param name="size">下注的大小</param>
        /// <returns>true符合,false不符合</returns>
        public static bool IsSize(int number, string size)
        {
            // Uses 6 as the midpoint with he true, so a number equal to 6 counts as "和" and
            // matches only a bet that contains 和.
            return IsSize(number, 6, size, true);
        }

        /// <summary>
        /// 判断大小是否符合
        /// </summary>
        /// <param name="number">实际大小的号码</param>
        /// <param name="min">对比的数</param>
        /// <param name="size">下注的大小</param>
        /// <param name="he">true包含和为大,false和为小</param>
        /// <returns>true符合,false不符合</returns>
        public static bool IsSize(int number, int min, string size, bool he)
        {
            // numStr defaults to "和" and changes only in the branches below.
            string numStr = "和";
            if (number < min)
            {
                numStr = "小";
            }
            else if (he && number > min)
            {
                numStr = "大";
            }
            else if (!he && number >= min)
            {
                numStr = "大";
            }
            // The bet text only has to contain the classification. A bet such as "大小" therefore
            // matches every number except a tie.
            return numStr != "" && size.IndexOf(numStr) > -1;
        }

        /// <summary>
        /// 查询大小玩法是否中奖（个位、十位、百位、千位、万位）
        /// </summary>
        /// <param name="key">玩法英文名</param>
        /// <param name="ld">开奖数据</param>
        /// <returns>-1中奖，0不中奖</returns>
        public static int IsSerarchSize(string key, LotteryData ld)
        {
            int number = 0;
            // The key picks a position in the draw: GW uses the fifth entry, SW the fourth, BW the
            // third, QW the second and WW the first. The DM and SM variants share a position.
            if (key == "GWDXDM" || key == "GWDXSM")
            {
                number = Convert.ToInt32(ld.OpenCode.Split(',')[4]);
            }
            else if (key == "SWDXDM" || key == "SWDXSM")
            {
                number = Convert.ToInt32(ld.OpenCode.Split(',')[3]);
            }
            else if (key == "BWDXDM" || key == "BWDXSM")
            {
                number = Convert.ToInt32(ld.OpenCode.Split(',')[2]);
            }
            else if (key == "QWDXDM" || key == "QWDXSM")
            {
                number = Convert.ToInt32(ld.OpenCode.Split(',')[1]);
            }
            else if (key == "WWDXDM" || key == "WWDXSM")
            {
                number = Convert.ToInt32(ld.OpenCode.Split(',')[0]);
            }
            // Returns 0 only when the selected number is 6. An unknown key leaves number at 0 and
            // returns -1. For example, "02,06,11,04,09" with QWDXDM reads 6 and returns 0.
            if (number == 6)
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// 随机选单双
        /// </summary>
        /// <returns>单双</returns>
        public static string GetRMono()
        {
            // Picks one of the two characters at random, giving "单" or "双".
            return "单双"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 选含单双
        /// </summary>
        /// <param name="number">号码</param>
        /// <returns>单双</returns>
        public static string GetHaveMono(int number)
        {
            // An odd number gives 单 and an even one gives 双. For example, 7 gives 单.
            if (number % 2 == 1)
            {
                return "单";
            }
            else
            {
                return "双";
            }
        }

        /// <summary>
        /// 选杀单双
        /// </summary>
        /// <param name="number">号码</param>
        /// <returns>单双</returns>
        public static string GetNotMono(int number)
        {
            // Returns the opposite of GetHaveMono, so the pick avoids the given number's parity.
            if (number % 2 == 1)
            {
                return "双";
            }
            else
            {
                return "单";
            }
        }

        /// <summary>
        /// 判断单双是否符合
        /// </summary>
        /// <param name="number">实际的号码</param>
        /// <param name="mono">下注的单双</param>
        /// <returns>true符合,false不符合</returns>
        public static bool IsMono(int number, string mono)
        {
            // Matches when the bet text contains the number's parity character. A bet of "单双"
            // matches every number.
            string numStr = number % 2 == 1 ? "单" : "双";
            return mono.IndexOf(numStr) > -1;
        }

        #region 012
        /// <summary>
        /// 随机012
        /// </summary>
        /// <param name="count">个数</param>
        /// <returns>012</returns>
        public static string GetR012(int count)
        {
            List<int> numbers = new List<int>() { 0, 1, 2 };
            List<int> res = new List<int>();

            // Draws until count distinct remainders are collected. Draws that repeat are
            // discarded. A count above 3 never finishes.
            while (res.Count < count)
            {
                int n = numbers[R.Next(0, numbers.Count)];
                if (!res.Contains(n))
                {
                    res.Add(n);
                }
            }
            // Unlike most generators here, the result keeps draw order and is not sorted, for
            // example "2,0".
            string resnu = "";
            for (int i = 0; i < res.Count; i++)
            {
                resnu += res[i] + ",";
            }
            return resnu.TrimEnd(',');
        }

        /// <summary>
        /// 选含012
        /// </summary>
        /// <param name="count">个数</param>
        /// <param name="number">号码</param>
        /// <returns>012</returns>
        public static string GetHave012(int count, int number)
        {
            List<int> numbers = new List<int>() { 0, 1, 2 };
            // Reduces the number to its remainder mod 3. For example, 7 becomes 1.
            number = number % 3;
            // For count 1 or less, only the actual remainder is returned.
            if (count <= 1)
            {
                return number.ToString();
            }
            else
            {
                // For any larger count, the result is one other random remainder followed by the
                // actual one, so it never holds more than two values. For example, 7 gives "0,1"
                // or "2,1".
                numbers.Remove(number);
                return numbers[R.Next(0, numbers.Count)] + "," + number;
            }
        }

        /// <summary>
        /// 选杀012
        /// </summary>
        /// <param name="count">个数</param>
        /// <param name="number">号码</param>
        /// <returns>012</returns>
        public static string GetNot012(int count, int number)
        {
            List<int> numbers = new List<int>() { 0, 1, 2 };
            number = number % 3;
            // The actual remainder is removed, so only the other two can be drawn. For example, 8
            // (remainder 2) leaves 0 and 1. A count above 2 empties the list, and indexing it
            // throws.
            numbers.Remove(number);
            string resnu = "";
            for (int i = 0; i < count; i++)
            {
                int n = numbers[R.Next(0, numbers.Count)];
                resnu += n + ",";
                numbers.Remove(n);
            }
            return resnu.TrimEnd(',');
        }

        /// <summary>
        /// 判断012是否符合
        /// </summary>
        /// <param name="number">实际的号码</param>
        /// <param name="_012">下注的</param>
        /// <returns>true符合,false不符合</returns>
        public static bool Is012(int number, string _012)
        {
            // Searches the bet text for the remainder digit. For example, 10 has remainder 1, so
            // "1,2" matches.
            return _012.IndexOf((number % 3).ToString()) > -1;
        }
        #endregion

        /// <summary>
        /// 随机选质合
        /// </summary>
        /// <returns>质合</returns>
        public static string GetRZhiHe()
        {
            // Picks "质" or "合" at random.
            return "质合"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 选含质合
        /// </summary>
        /// <param name="number">号码</param>
        /// <returns>质合</returns>
        public static string GetHaveZhiHe(int number)
        {
            // The commas wrap a fixed list in which 01, 02, 03, 05, 07 and 11 count as 质 and every
            // other number counts as 合. The padded number is searched as a substring of this list.
            string zh = ",01,02,03,05,07,11,";
            if (zh.IndexOf(number.ToString().PadLeft(2, '0')) > -1)
            {
                return "质";
            }
            else
            {
                return "合";
            }
        }

        /// <summary>
        /// 选杀质合
        /// </summary>
        /// <param name="number">号码</param>
        /// <returns>质合</returns>
        public static string GetNotZhiHe(int number)
        {
            // Same list as GetHaveZhiHe, but the answer is swapped so the pick excludes the given
            // number's class.
            string zh = ",01,02,03,05,07,11,";
            if (zh.IndexOf(number.ToString().PadLeft(2, '0')) > -1)
            {
                return "合";
            }
            else
            {
                return "质";
            }
        }

        /// <summary>
        /// 判断质合是否符合
        /// </summary>
        /// <param name="number">实际的号码</param>
        /// <param name="zh">下注的质合</param>
        /// <returns>true符合,false不符合</returns>
        public static bool IsZhiHe(int number, string zh)
        {
            // The same fixed list classifies the actual number. The bet matches when it contains
            // that class character.
            string zs = ",01,02,03,05,07,11,".IndexOf(number.ToString().PadLeft(2, '0')) > -1 ? "质" : "合";
            return zh.IndexOf(zs) > -1;
        }

        #region 单选
        /// <summary>
        /// 随机选单选（X码单选）
        /// </summary>
        /// <param name="count">注数</param>
        /// <param name="numberCount">单选的个数</param>
        /// <returns></returns>
        public static string GetRDanXuan(int count, int numberCount)
        {
            List<string> nums = new List<string>();
            // Each bet joins numberCount random two-digit numbers with no separator, for example
            // "0311". Numbers may repeat within a bet, but a whole bet is never repeated. If count
            // exceeds the possible bets, the loop never ends.
            while (nums.Count < count)
            {
                string n = "";
                for (int i = 0; i < numberCount; i++)
                {
                    n += R.Next(1, 12).ToString().PadLeft(2, '0');
                }
                if (!nums.Contains(n))
                {
                    nums.Add(n);
                }
            }

            // Every bet has the same width, so ordering the strings also orders them numerically.
            // The bets are then joined with commas, for example "0311,0805".
            nums = nums.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < nums.Count; i++)
            {
                strNumbers.Append(nums[i] + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 选含单选（X码单选）
        /// </summary>
        /// <param name="count">注数</param>
        /// <param name="numbers">包含的号码</param>
        /// <returns></returns>
        public static string GetHaveDanXuan(int count, params int[] numbers)
        {
            List<string> nums = new List<string>();
            string number = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                // The given numbers are concatenated in the order given, for example {5, 2}
                // becomes "0502". This bet is always the first entry in the list.
                number += numbers[i].ToString().PadLeft(2, '0');
            }
            nums.Add(number);
            // Random bets have the same length as the given one. A count of 1 or less returns just
            // the given bet.
            while (nums.Count < count)
            {
                string n = "";
                for (int i = 0; i < numbers.Length; i++)
                {
                    n += R.Next(1, 12).ToString().PadLeft(2, '0');
                }
                if (!nums.Contains(n))
                {
                    nums.Add(n);
                }
            }

            nums = nums.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < nums.Count; i++)
            {
                strNumbers.Append(nums[i] + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 选杀单选（X码单选）
        /// </summary>
        /// <param name="count">注数</param>
        /// <param name="numbers">杀的号码</param>
        /// <returns></returns>
        public static string GetNotDanXuan(int count, params int[] numbers)
        {
            List<string> nums = new List<string>();
            string number = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                // The given numbers form the one bet that must never appear in the result.
                number += numbers[i].ToString().PadLeft(2, '0');
            }
            while (nums.Count < count)
            {
                string n = "";
                for (int i = 0; i < numbers.Length; i++)
                {
                    n += R.Next(1, 12).ToString().PadLeft(2, '0');
                }
                // A random bet is kept only if it is new and differs from the excluded bet.
                if (!nums.Contains(n) && n != number)
                {
                    nums.Add(n);
                }
            }

            nums = nums.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < nums.Count; i++)
            {
                strNumbers.Append(nums[i] + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 判断单选是否符合
        /// </summary>
        /// <param name="dx">原来的单选</param>
        /// <param name="numbers">现开出的号码</param>
        /// <returns>true符合,false不符合</returns>
        public static bool IsDanXuan(string dx, params int[] numbers)
        {
            string numStr = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                numStr += numbers[i].ToString().PadLeft(2, '0');
            }
            // Wrapping both sides in commas forces a whole-entry match. For example, numbers {8,
            // 5} form ",0805," and are found in ",0311,0805,", while "0305" would not match part
            // of a longer entry.
            return ("," + dx + ",").IndexOf("," + numStr + ",") > -1;
        }
        #endregion

        /// <summary>
        /// 随机选龙虎
        /// </summary>
        /// <returns>龙虎</returns>
        public static string GetRLong()
        {
            // Picks "龙" or "虎" at random.
            return "龙虎"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 选含龙虎
        /// </summary>
        /// <param name="numbers">号码</param>
        /// <returns>龙虎</returns>
        public static string GetHaveLong(params int[] numbers)
        {
            // Compares only the first two numbers: the first larger gives 龙, otherwise 虎. Equal
            // numbers give 虎.
            if (numbers[0] > numbers[1])
            {
                return "龙";
            }
            else
            {
                return "虎";
            }
        }

        /// <summary>
        /// 选杀龙虎
        /// </summary>
        /// <param name="numbers">号码</param>
        /// <returns>龙虎</returns>
        public static string GetNotLong(params int[] numbers)
        {
            // Returns the opposite of GetHaveLong, so equal numbers give 龙.
            if (numbers[0] > numbers[1])
            {
                return "虎";
            }
            else
            {
                return "龙";
            }
        }

        /// <summary>
        /// 判断龙虎是否符合
        /// </summary>
        /// <param name="l">下注的龙虎</param>
        /// <param name="numbers">实际的号码</param>
        /// <returns>true符合,false不符合</returns>
        public static bool IsLong(string l, params int[] numbers)
        {
            // Equal first and second numbers leave "和". A bet matches only if its text contains
            // the resulting character.
            string numStr = "和";
            if (numbers[0] > numbers[1])
            {
                numStr = "龙";
            }
            else if (numbers[0] < numbers[1])
            {
                numStr = "虎";
            }
            return l.IndexOf(numStr) > -1;
        }

        /// <summary>
        /// 查询龙虎是否中奖（首尾号码是否相同）
        /// </summary>
        /// <param name="ld">开奖数据</param>
        /// <returns>-1中奖，0不中奖</returns>
        public static int IsSerarchLong(LotteryData ld)
        {
            string[] nums = ld.OpenCode.Split(',');//开奖记录
            // Compares the first and fifth entries as text. Equal entries give 0 and any
            // difference gives -1. The comparison is textual, so differently padded forms of the
            // same number count as different.
            return nums[0] == nums[4] ? 0 : -1;
        }

        /// <summary>
        /// 随机选庄闲
        /// </summary>
        /// <returns>庄闲</returns>
        public static string GetRZhuangXian()
        {
            // Picks "庄" or "闲" at random.
            return "庄闲"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 选含庄闲
        /// </summary>
        /// <param name="numbers">号码</param>
        /// <returns>庄闲</returns>
        public static string GetHaveZhuangXian(params int[] numbers)
        {
            // Same comparison as GetHaveLong: the first of two numbers larger gives 庄, otherwise
            // 闲. Equal numbers give 闲.
            if (numbers[0] > numbers[1])
            {
                return "庄";
            }
            else
            {
                return "闲";
            }
        }

        /// <summary>
        /// 选杀庄闲
        /// </summary>
        /// <param name="numbers">号码</param>
        /// <returns>庄闲</returns>
        public static string GetNotZhuangXian(params int[] numbers)
        {
            // Returns the opposite of GetHaveZhuangXian, so equal numbers give 庄.
            if (numbers[0] > numbers[1])
            {
                return "闲";
            }
            else
            {
                return "庄";
            }
        }

        /// <summary>
        /// 判断庄闲是否符合
        /// </summary>
        /// <param name="l">下注的庄闲</param>
        /// <param name="numbers">实际的号码</param>
        /// <returns>true符合,false不符合</returns>
        public static bool IsZhuangXian(string l, params int[] numbers)
        {
            // A tie between the first two numbers leaves "和" for the containment test.
            string numStr = "和";
            if (numbers[0] > numbers[1])
            {
                numStr = "庄";
            }
            else if (numbers[0] < numbers[1])
            {
                numStr = "闲";
            }
            return l.IndexOf(numStr) > -1;
        }

        /// <summary>
        /// 查询庄闲是否中奖（首尾号码是否相同）
        /// </summary>
        /// <param name="ld">开奖数据</param>
        /// <returns>-1中奖，0不中奖</returns>
        public static int IsSerarchZhuangXian(LotteryData ld)
        {
            string[] nums = ld.OpenCode.Split(',');//开奖记录
            // Returns 0 when the first and fifth entries are the same text, otherwise -1.
            return nums[0] == nums[4] ? 0 : -1;
        }

        /// <summary>
        /// 选顺子
        /// </summary>
        /// <param name="count">选顺子的数</param>
        /// <param name="numberCount">数字个数</param>
        /// <returns></returns>
        public static string GetRShun(int count, int numberCount)
        {
            List<int> numbers = new List<int>();
            // Candidates are step counts 0 to numberCount - 1. Among numberCount numbers there are
            // at most numberCount - 1 adjacent pairs.
            for (int i = 0; i < numberCount; i++)
            {
                numbers.Add(i);
            }
            List<int> res = new List<int>();
            // Draws count distinct counts. A count above numberCount empties the list, and
            // indexing it throws.
            for (int i = 0; i < count; i++)
            {
                int n = numbers[R.Next(0, numbers.Count)];
                res.Add(n);
                numbers.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选包含顺子的号码
        /// </summary>
        /// <param name="count">选顺子的数</param>
        /// <param name="isSz">true顺子，false逆顺子</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static string GetHaveShun(int count, bool isSz, params int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                // Candidate step counts run from 0 to numbers.Length - 1.
                all.Add(i);
            }
            int shunCount = 0;
            // Counts adjacent pairs that rise by exactly 1 (isSz) or fall by exactly 1. For
            // example, {3, 4, 5, 9, 1} with isSz has 3→4 and 4→5, so shunCount is 2.
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (isSz)
                {
                    if (numbers[i] == numbers[i + 1] - 1)
                    {
                        shunCount++;
                    }
                }
                else
                {
                    if (numbers[i] - 1 == numbers[i + 1])
                    {
                        shunCount++;
                    }
                }
            }
            List<int> res = new List<int>();
            // The actual count is forced in and taken out of the candidates, so the count - 1
            // random extras cannot duplicate it.
            res.Add(shunCount);
            all.Remove(shunCount);
            count--;
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选包含杀顺子的号码
        /// </summary>
        /// <param name="count">选顺子的数</param>
        /// <param name="isSz">true顺子，false逆顺子</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static string GetNotShun(int count, bool isSz, params int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                all.Add(i);
            }
            // Uses the same adjacent-step count as GetHaveShun.
            int shunCount = 0;
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (isSz)
                {
                    if (numbers[i] == numbers[i + 1] - 1)
                    {
                        shunCount++;
                    }
                }
                else
                {
                    if (numbers[i] - 1 == numbers[i + 1])
                    {
                        shunCount++;
                    }
                }
            }
            List<int> res = new List<int>();
            // The actual count is removed before drawing, so the pick never contains it. A count
            // larger than the candidates left makes the draw throw.
            all.Remove(shunCount);
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 判断顺子是否符合
        /// </summary>
        /// <param name="curNumbers">当前选号</param>
        /// <param name="isSz">true顺子，false逆顺子</param>
        /// <param name="numbers">号码数组</param>
        public static bool IsShun(string curNumbers, bool isSz, params int[] numbers)
        {
            int count = 0;
            // Counts rising or falling steps the same way as the generators. Convert.ToInt32 on an
            // int leaves the value unchanged.
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (isSz)
                {
                    if (Convert.ToInt32(numbers[i]) == Convert.ToInt32(numbers[i + 1]) - 1)
                    {
                        count++;
                    }
                }
                else
                {
                    if (Convert.ToInt32(numbers[i]) - 1 == Convert.ToInt32(numbers[i + 1]))
                    {
                        count++;
                    }
                }
            }
            // Looks for the count's digit as a substring of the bet text. For example, count 2
            // matches "0,2,3".
            return curNumbers.IndexOf(count.ToString()) > -1;
        }

        #region 极值
        /// <summary>
        /// 选包含极值的号码
        /// </summary>
        /// <param name="count">选号的个数</param>
        /// <param name="isZDZ">true最大值，false最小值</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static string GetHaveJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> all = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            // js starts at -1 to mean no value yet. The first number always replaces it, and later
            // ones replace it only if larger (isZDZ) or smaller. With an empty array, js stays -1
            // and ends up in the result.
            int js = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (js < 0 || numbers[i] > js)
                    {
                        js = numbers[i];
                    }
                }
                else
                {
                    if (js < 0 || numbers[i] < js)
                    {
                        js = numbers[i];
                    }
                }
            }
            List<int> res = new List<int>();
            // The extreme is forced in and removed from 1 to 11, so the random extras differ from
            // it. For example, {3, 9, 5} with isZDZ forces 9 and adds count - 1 others.
            res.Add(js);
            all.Remove(js);
            count--;
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                // Padded to two digits so IsJiZhi can find the value in this output.
                number += res[i].ToString().PadLeft(2, '0') + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选杀极值的号码
        /// </summary>
        /// <param name="count">选号的个数</param>
        /// <param name="isZDZ">true最大值，false最小值</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static string GetNotJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> all = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            int js = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (js < 0 || numbers[i] > js)
                    {
                        js = numbers[i];
                    }
                }
                else
                {
                    if (js < 0 || numbers[i] < js)
                    {
                        js = numbers[i];
                    }
                }
            }
            List<int> res = new List<int>();
            // The extreme is removed from 1 to 11 before drawing, so the pick never holds it. A
            // count above 10 runs the list dry, and the draw throws.
            all.Remove(js);
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i].ToString().PadLeft(2, '0') + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 判断极值是否符合
        /// </summary>
        /// <param name="curNumbers">下注的极值</param>
        /// <param name="isZDZ">true最大值，false最小值</param>
        /// <param name="numbers">实际的号码</param>
        /// <returns>true符合,false不符合</returns>
        public static bool IsJiZhi(string curNumbers, bool isZDZ, params int[] numbers)
        {
            // Finds the maximum or minimum in the same way as the generators, with -1 meaning
            // unset.
            int js = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (js < 0 || numbers[i] > js)
                    {
                        js = numbers[i];
                    }
                }
                else
                {
                    if (js < 0 || numbers[i] < js)
                    {
                        js = numbers[i];
                    }
                }
            }
            // Searches the comma-wrapped bet for the padded extreme. For example, 7 becomes "07"
            // and is found in ",03,07,".
            return ("," + curNumbers + ",").IndexOf(js.ToString().PadLeft(2, '0')) > -1;
        }
        #endregion

        #region 趴趴兔
        /// <summary>
        /// 选趴兔
        /// </summary>
        /// <param name="count">选趴兔的数</param>
        /// <param name="numberCount">数字个数</param>
        /// <returns></returns>
        public static string GetRBTS(int count, int numberCount)
        {
            List<int> numbers = new List<int>();
            // Candidates are distinct-value counts 1 to numberCount. There is no 0, since a
            // non-empty set has at least one distinct value.
            for (int i = 1; i <= numberCount; i++)
            {
                numbers.Add(i);
            }
            List<int> res = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int n = numbers[R.Next(0, numbers.Count)];
                res.Add(n);
                numbers.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选包含趴兔的号码
        /// </summary>
        /// <param name="count">选的数</param>
        /// <param name="numbers">包含的趴兔数</param>
        /// <returns></returns>
        public static string GetHaveBTS(int count, params int[] numbers)
        {
            List<int> all = new List<int>();
            List<int> have = new List<int>();
            // The loop runs to numbers.Length inclusive so that it also fills all with 1 to
            // numbers.Length. Meanwhile, have collects each distinct value once.
            for (int i = 0; i <= numbers.Length; i++)
            {
                if (i > 0)
                {
                    all.Add(i);
                }
                if (i < numbers.Length && !have.Contains(numbers[i]))
                {
                    have.Add(numbers[i]);
                }
            }
            List<int> res = new List<int>();
            // The number of distinct values is forced in. For example, {2, 5, 2, 7, 5} has 3
            // distinct values, so 3 is included with count - 1 others from 1 to 5.
            all.Remove(have.Count);
            res.Add(have.Count);
            count--;
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选包含杀趴兔的号码
        /// </summary>
        /// <param name="count">选杀的数</param>
        /// <param name="numbers">包含的杀趴兔数</param>
        /// <returns></returns>
        public static string GetNotBTS(int count, params int[] numbers)
        {
            List<int> all = new List<int>();
            List<int> have = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                if (i > 0)
                {
                    all.Add(i);
                }
                if (i < numbers.Length && !have.Contains(numbers[i]))
                {
                    have.Add(numbers[i]);
                }
            }
            List<int> res = new List<int>();
            // The actual distinct count is removed first, so the drawn counts exclude it.
            all.Remove(have.Count);
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 判断趴兔是否符合
        /// </summary>
        /// <param name="curNumbers">当前趴兔的数量</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static bool IsBTS(string curNumbers, params int[] numbers)
        {
            // Collects distinct values. The bet matches when its text contains the count's digit.
            List<int> all = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!all.Contains(numbers[i]))
                {
                    all.Add(numbers[i]);
                }
            }
            return curNumbers.IndexOf(all.Count.ToString()) > -1;
        }
        #endregion

        #region 单双大小
        /// <summary>
        /// 随机选大小个数
        /// </summary>
        /// <param name="count">选大小个数的数</param>
        /// <param name="numberCount">数字个数</param>
        /// <returns></returns>
        public static string GetRDXGS(int count, int numberCount)
        {
            List<int> numbers = new List<int>();
            // Candidates run from 0 to numberCount inclusive, because anywhere from none to all of
            // the numbers may qualify.
            for (int i = 0; i <= numberCount; i++)
            {
                numbers.Add(i);
            }
            List<int> res = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int n = numbers[R.Next(0, numbers.Count)];
                res.Add(n);
                numbers.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 包含大小个数的号码
        /// </summary>
        /// <param name="count">选的数</param>
        /// <param name="isDSGS">true大号个数，false小号个数</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static string GetHaveDXGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                all.Add(i);
            }
            int index = 0;
            // 6 counts as neither big nor small: only numbers above 6 are big and only numbers
            // below 6 are small. For example, {2, 6, 8, 11, 4} has 2 big and 2 small.
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] > 6)
                    {
                        index++;
                    }
                }
                else
                {
                    if (numbers[i] < 6)
                    {
                        index++;
                    }
                }
            }
            List<int> res = new List<int>();
            // The actual count is forced in and removed from 0 to numbers.Length before the count
            // - 1 random extras are drawn.
            res.Add(index);
            all.Remove(index);
            count--;
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 不包含大小个数的号码
        /// </summary>
        /// <param name="count">选的数</param>
        /// <param name="isDSGS">true大号个数，false小号个数</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static string GetNotDXGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                all.Add(i);
            }
            int index = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] > 6)
                    {
                        index++;
                    }
                }
                else
                {
                    if (numbers[i] < 6)
                    {
                        index++;
                    }
                }
            }
            List<int> res = new List<int>();
            // The actual big or small count is removed first, so none of the drawn counts equals
            // it.
            all.Remove(index);
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 判断符合大小个数的号码
        /// </summary>
        /// <param name="curNumbers">当前的大小</param>
        /// <param name="isDSGS">true大号个数，false小号个数</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static bool IsDXGS(string curNumbers, bool isDSGS, params int[] numbers)
        {
            // Counts big or small numbers with 6 excluded, then looks for that count's digit in
            // the bet text.
            int index = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] > 6)
                    {
                        index++;
                    }
                }
                else
                {
                    if (numbers[i] < 6)
                    {
                        index++;
                    }
                }
            }
            return curNumbers.IndexOf(index.ToString()) > -1;
        }

        /// <summary>
        /// 随机选单双
        /// </summary>
        /// <param name="count">选单双的数</param>
        /// <param name="numberCount">数字个数</param>
        /// <returns></returns>
        public static string GetRDSGS(int count, int numberCount)
        {
            List<int> numbers = new List<int>();
            // Candidate counts run from 0 to numberCount inclusive.
            for (int i = 0; i <= numberCount; i++)
            {
                numbers.Add(i);
            }
            List<int> res = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int n = numbers[R.Next(0, numbers.Count)];
                res.Add(n);
                numbers.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选含单双的号码
        /// </summary>
        /// <param name="count">选的数</param>
        /// <param name="isDSGS">true单号个数，false双号个数</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static string GetHaveDSGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                all.Add(i);
            }
            int index = 0;
            // Counts odd numbers when isDSGS is true, even numbers otherwise. For example, {1, 4,
            // 7, 10, 11} has 3 odd and 2 even.
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] % 2 == 1)
                    {
                        index++;
                    }
                }
                else
                {
                    if (numbers[i] % 2 == 0)
                    {
                        index++;
                    }
                }
            }
            List<int> res = new List<int>();
            // The actual parity count is forced in, and the extras come from the rest of 0 to
            // numbers.Length.
            res.Add(index);
            all.Remove(index);
            count--;
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 不包含单双的号码
        /// </summary>
        /// <param name="count">选的数</param>
        /// <param name="isDSGS">true单号个数，false双号个数</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static string GetNotDSGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                all.Add(i);
            }
            int index = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] % 2 == 1)
                    {
                        index++;
                    }
                }
                else
                {
                    if (numbers[i] % 2 == 0)
                    {
                        index++;
                    }
                }
            }
            List<int> res = new List<int>();
            // The actual parity count is excluded before drawing.
            all.Remove(index);
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 判断符合单双的号码
        /// </summary>
        /// <param name="curNumbers">当前的单双</param>
        /// <param name="isDSGS">true单号个数，false双号个数</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static bool IsDSGS(string curNumbers, bool isDSGS, params int[] numbers)
        {
            int index = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] % 2 == 1)
                    {
                        index++;
                    }
                }
                else
                {
                    if (numbers[i] % 2 == 0)
                    {
                        index++;
                    }
                }
            }
            // Matches when the bet text contains the count's digit.
            return curNumbers.IndexOf(index.ToString()) > -1;
        }
        #endregion

        #region 尾数
        /// <summary>
        /// 随机尾数
        /// </summary>
        /// <param name="count">尾数的个数</param>
        /// <returns></returns>
        public static string GetRHW(int count)
        {
            List<int> res = new List<int>();
            // Draws distinct digits 0 to 9. Repeats are discarded, so a count above 10 never
            // finishes.
            while (res.Count < count)
            {
                int n = R.Next(0, 10);
                if (!res.Contains(n))
                {
                    res.Add(n);
                }
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选包含尾号的号码
        /// </summary>
        /// <param name="count">包含尾数的个数</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static string GetHaveHW(int count, params int[] numbers)
        {
            List<int> all = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            int sum = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                sum += numbers[i];
            }
            // The last digit of the sum. For example, {3, 7, 8, 11, 2} sums to 31, so the digit is
            // 1.
            sum = sum % 10;
            List<int> res = new List<int>();
            // The actual last digit is forced in, and the count - 1 extras come from the other
            // nine digits.
            all.Remove(sum);
            res.Add(sum);
            count--;
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选包含杀尾号的号码
        /// </summary>
        /// <param name="count">选杀尾数的个数</param>
        /// <param name="numbers">包含的杀尾号</param>
        /// <returns></returns>
        public static string GetNotHW(int count, params int[] numbers)
        {
            List<int> all = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            int sum = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                sum += numbers[i];
            }
            sum = sum % 10;
            List<int> res = new List<int>();
            // The sum's last digit is removed, so a count above 9 empties the list and the draw
            // throws.
            all.Remove(sum);
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 判断符合尾号的号码
        /// </summary>
        /// <param name="curNumbers">当前的号码</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static bool IsHW(string curNumbers, params int[] numbers)
        {
            int sum = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                sum += numbers[i];
            }
            sum = sum % 10;
            // Searches the bet text for the sum's last digit.
            return curNumbers.IndexOf(sum.ToString()) > -1;
        }
        #endregion

        #region 和值
        /// <summary>
        /// 随机和值
        /// </summary>
        /// <param name="count">和值数</param>
        /// <param name="numberCount">数字个数</param>
        /// <returns></returns>
        public static string GetRHZ(int count, int numberCount)
        {
            List<int> all = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            int max = 0;
            // max is the sum of the numberCount largest values in 1 to 11. For example,
            // numberCount 3 gives 11 + 10 + 9 = 30. A numberCount above 11 indexes below zero and
            // throws.
            for (int i = all.Count - 1, j = 0; j < numberCount; i--, j++)
            {
                max += all[i];
            }
            List<int> res = new List<int>();
            // i advances only when a new sum is added, so the loop keeps drawing until count
            // distinct sums from 3 to max are collected. The lower bound is fixed at 3 whatever
            // numberCount is.
            for (int i = 0; i < count; )
            {
                int n = R.Next(3, max + 1);
                if (!res.Contains(n))
                {
                    res.Add(n);
                    i++;
                }
            }
            res = res.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < res.Count; i++)
            {
                // Padded to two digits so IsHZ's ",NN," search matches these entries.
                strNumbers.Append(res[i].ToString().PadLeft(2, '0') + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 选包含和值的号码
        /// </summary>
        /// <param name="count">包含和值的个数</param>
        /// <param name="numbers">包含的和值数</param>
        /// <returns></returns>
        public static string GetHaveHZ(int count, params int[] numbers)
        {
            List<int> all = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            int max = 0;
            // The upper bound of the range depends on how many numbers were given, not on their
            // values.
            for (int i = all.Count - 1, j = 0; j < numbers.Length; i--, j++)
            {
                max += all[i];
            }
            int he = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                he += numbers[i];
            }
            // The actual sum goes in first. For example, {2, 5, 9} gives 16 with max 30. The
            // random draws below skip values already present, so 16 appears only once.
            List<int> res = new List<int>() { he };
            count--;
            for (int i = 0; i < count; )
            {
                int n = R.Next(3, max + 1);
                if (!res.Contains(n))
                {
                    res.Add(n);
                    i++;
                }
            }
            res = res.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < res.Count; i++)
            {
                strNumbers.Append(res[i].ToString().PadLeft(2, '0') + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 选杀和值的号码
        /// </summary>
        /// <param name="count">杀和值的个数</param>
        /// <param name="numbers">杀的和值数</param>
        /// <returns></returns>
        public static string GetNotHZ(int count, params int[] numbers)
        {
            List<int> all = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            int max = 0;
            for (int i = all.Count - 1, j = 0; j < numbers.Length; i--, j++)
            {
                max += all[i];
            }
            int he = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                he += numbers[i];
            }
            List<int> res = new List<int>();
            for (int i = 0; i < count; )
            {
                int n = R.Next(3, max + 1);
                // Draws distinct sums from 3 to max and rejects the actual one, so the pick never
                // contains it. A count larger than the sums available never finishes.
                if (!res.Contains(n) && n != he)
                {
                    res.Add(n);
                    i++;
                }
            }
            res = res.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < res.Count; i++)
            {
                strNumbers.Append(res[i].ToString().PadLeft(2, '0') + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 判断符合和值的号码
        /// </summary>
        /// <param name="curNumbers">当前的和值</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static bool IsHZ(string curNumbers, params int[] numbers)
        {
            int he = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                he += numbers[i];
            }
            // Both sides are wrapped in commas and the sum is padded, so only a whole entry
            // matches. For example, sum 8 searches for ",08," and does not match ",18,".
            return ("," + curNumbers + ",").IndexOf("," + he.ToString().PadLeft(2, '0') + ",") > -1;
        }
        #endregion

        #region 和值余数
        /// <summary>
        /// 随机和值余数
        /// </summary>
        /// <param name="count">和值数</param>
        /// <param name="cs">余几</param>
        /// <returns></returns>
        public static string GetRHZYS(int count, int cs)
        {
            List<int> all = new List<int>();
            // Candidate remainders are 0 to cs - 1.
            for (int i = 0; i < cs; i++)
            {
                all.Add(i);
            }
            List<int> res = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选包含和值余数的号码
        /// </summary>
        /// <param name="count">包含和值余数的个数</param>
        /// <param name="cs">余几</param>
        /// <param name="numbers">包含的和值数</param>
        /// <returns></returns>
        public static string GetHaveHZYS(int count, int cs, int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                all.Add(i);
            }
            int he = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                he += numbers[i];
            }
            // The sum is taken mod cs. For example, {4, 7, 9} sums to 20, and with cs 3 the
            // remainder is 2. A cs of 0 makes the % throw.
            he = he % cs;
            List<int> res = new List<int>();
            all.Remove(he);
            res.Add(he);
            count--;
            for (int i = 0; i < count; i++)
            {
                // he is reused to hold each random extra. The actual remainder is already stored
                // in res.
                he = all[R.Next(0, all.Count)];
                res.Add(he);
                all.Remove(he);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选杀和值余数的号码
        /// </summary>
        /// <param name="count">包含和值余数的个数</param>
        /// <param name="cs">余几</param>
        /// <param name="numbers">包含杀和值余数的值数</param>
        /// <returns></returns>
        public static string GetNotHZYS(int count, int cs, int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                all.Add(i);
            }
            int he = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                he += numbers[i];
            }
            he = he % cs;
            List<int> res = new List<int>();
            // The actual remainder is removed, so the draws exclude it. A count of cs or more runs
            // the list dry, and the draw throws.
            all.Remove(he);
            for (int i = 0; i < count; i++)
            {
                he = all[R.Next(0, all.Count)];
                res.Add(he);
                all.Remove(he);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 判断符合和值余数的号码
        /// </summary>
        /// <param name="curNumbers">当前的值</param>
        /// <param name="cs">余几</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static bool IsHZYS(string curNumbers, int cs, params int[] numbers)
        {
            int he = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                he += numbers[i];
            }
            he = he % cs;
            // Looks for the remainder's digits as a substring of the bet text.
            return curNumbers.IndexOf(he.ToString()) > -1;
        }
        #endregion

        #region  余数
        /// <summary>
        /// 随机余数
        /// </summary>
        /// <param name="count">余数</param>
        /// <param name="cs">余几</param>
        /// <returns></returns>
        public static string GetRYS(int count, int cs)
        {
            List<int> all = new List<int>();
            // Candidates are remainders 0 to cs - 1. The draw removes each one taken, so the
            // results are distinct.
            for (int i = 0; i < cs; i++)
            {
                all.Add(i);
            }
            List<int> res = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选包含余数的号码
        /// </summary>
        /// <param name="count">余数个数</param>
        /// <param name="cs">余几</param>
        /// <param name="number">包含的号码</param>
        /// <returns></returns>
        public static string GetHaveYS(int count, int cs, int number)
        {
            List<int> all = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                all.Add(i);
            }
            // A single number's remainder is forced in. For example, 11 with cs 4 gives 3.
            number = number % cs;
            List<int> res = new List<int>();
            all.Remove(number);
            res.Add(number);
            count--;
            for (int i = 0; i < count; i++)
            {
                number = all[R.Next(0, all.Count)];
                res.Add(number);
                all.Remove(number);
            }
            res = res.OrderBy(p => p).ToList();
            string numbers = "";
            for (int i = 0; i < res.Count; i++)
            {
                numbers += res[i] + ",";
            }
            return numbers.TrimEnd(',');
        }

        /// <summary>
        /// 选杀余数的号码
        /// </summary>
        /// <param name="count">杀余数个数</param>
        /// <param name="cs">余几</param>
        /// <param name="number">杀余数的数</param>
        /// <returns></returns>
        public static string GetNotYS(int count, int cs, int number)
        {
            List<int> all = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                all.Add(i);
            }
            // The number's remainder is removed, so the pick never contains it.
            number = number % cs;
            List<int> res = new List<int>();
            all.Remove(number);
            for (int i = 0; i < count; i++)
            {
                number = all[R.Next(0, all.Count)];
                res.Add(number);
                all.Remove(number);
            }
            res = res.OrderBy(p => p).ToList();
            string numbers = "";
            for (int i = 0; i < res.Count; i++)
            {
                numbers += res[i] + ",";
            }
            return numbers.TrimEnd(',');
        }

        /// <summary>
        /// 判断余数是否符合
        /// </summary>
        /// <param name="curNumbers">当前的余数</param>
        /// <param name="cs">余几</param>
        /// <param name="number">号码</param>
        /// <returns></returns>
        public static bool IsYS(string curNumbers, int cs, int number)
        {
            // Matches when the bet text contains the remainder's digits.
            number = number % cs;
            return curNumbers.IndexOf(number.ToString()) > -1;
        }
        #endregion

        #region 跨度
        /// <summary>
        /// 随机跨度
        /// </summary>
        /// <param name="count">跨度数</param>
        /// <param name="numberCount">数字个数</param>
        /// <returns></returns>
        public static string GetRKD(int count, int numberCount)
        {
            List<int> all = new List<int>();
            // Candidate spans run from numberCount - 1 to 10, the largest span within 1 to 11. For
            // example, numberCount 3 gives 2 to 10.
            int start = numberCount - 1;
            for (int i = start; i <= 10; i++)
            {
                all.Add(i);
            }
            List<int> res = new List<int>();
            for (int i = 0; i < count; )
            {
                // Each chosen span is also removed from all, so the Contains test always passes. A
                // count larger than the candidates makes R.Next(0, 0) index an empty list and
                // throw.
                int n = all[R.Next(0, all.Count)];
                if (!res.Contains(n))
                {
                    res.Add(n);
                    all.Remove(n);
                    i++;
                }
            }
            res = res.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < res.Count; i++)
            {
                // Spans are written without padding, which is the form IsKD searches for.
                strNumbers.Append(res[i].ToString() + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 选包含跨度的号码
        /// </summary>
        /// <param name="count">包含跨度的个数</param>
        /// <param name="numbers">包含的跨度</param>
        /// <returns></returns>
        public static string GetHaveKD(int count, int[] numbers)
        {
            // min and max start at -1 to mean unset. The first number fills both.
            int min = -1;
            int max = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (min < 0 || min > numbers[i])
                {
                    min = numbers[i];
                }
                if (max < 0 || max < numbers[i])
                {
                    max = numbers[i];
                }
            }
            // For example, {2, 9, 5} gives a span of 9 - 2 = 7.
            int dis = max - min;

            List<int> selKD = new List<int>();
            int start = numbers.Length - 1;
            // Candidate spans exclude the actual one. For example, three numbers give candidates 2
            // to 10 without 7.
            for (int i = start; i <= 10; i++)
            {
                if (i != dis)
                {
                    selKD.Add(i);
                }
            }

            List<int> res = new List<int>();
            // The actual span is added directly, even if it lies outside the candidate range. The
            // count - 1 extras are drawn from the candidates.
            res.Add(dis);
            for (int i = 0; i < count - 1; i++)
            {
                int n = selKD[R.Next(0, selKD.Count)];
                res.Add(n);
                selKD.Remove(n);
            }

            res = res.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < res.Count; i++)
            {
                strNumbers.Append(res[i].ToString() + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 选杀跨度的号码
        /// </summary>
        /// <param name="count">杀跨度的个数</param>
        /// <param name="numbers">杀的跨度</param>
        /// <returns></returns>
        public static string GetNotKD(int count, int[] numbers)
        {
            int min = -1;
            int max = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (min < 0 || min > numbers[i])
                {
                    min = numbers[i];
                }
                if (max < 0 || max < numbers[i])
                {
                    max = numbers[i];
                }
            }
            int dis = max - min;
            // The actual span is left out of the candidates, so the pick never contains it.
            List<int> selKD = new List<int>();
            int start = numbers.Length - 1;
            for (int i = start; i <= 10; i++)
            {
                if (i != dis)
                {
                    selKD.Add(i);
                }
            }

            List<int> res = new List<int>();
            // Draws count distinct spans. A count above the candidate total empties selKD, and the
            // draw throws.
            for (int i = 0; i < count; i++)
            {
                int n = selKD[R.Next(0, selKD.Count)];
                res.Add(n);
                selKD.Remove(n);
            }

            res = res.OrderBy(p => p).ToList();
            StringBuilder strNumbers = new StringBuilder();
            for (int i = 0; i < res.Count; i++)
            {
                strNumbers.Append(res[i].ToString() + ",");
            }
            return strNumbers.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 判断跨度是否符合
        /// </summary>
        /// <param name="curNumbers">当前的跨度</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static bool IsKD(string curNumbers, params int[] numbers)
        {
            int min = -1;
            int max = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (min < 0 || min > numbers[i])
                {
                    min = numbers[i];
                }
                if (max < 0 || max < numbers[i])
                {
                    max = numbers[i];
                }
            }
            int dis = max - min;
            // An unpadded, comma-wrapped whole-entry match, the same format as the span
            // generators. For example, a span of 7 matches ",2,7,10," but not ",10,".
            return ("," + curNumbers + ",").IndexOf("," + dis + ",") > -1;
        }
        #endregion

        #region 龙虎过山
        /// <summary>
        /// 随机龙虎过山
        /// </summary>
        /// <param name="count">龙虎过山数</param>
        /// <param name="numberCount">数字个数</param>
        /// <returns></returns>
        public static string GetRLHGS(int count, int numberCount)
        {
            List<int> numbers = new List<int>();
            // Candidates are counts 0 to numberCount - 1, the possible number of adjacent pairs.
            for (int i = 0; i < numberCount; i++)
            {
                numbers.Add(i);
            }
            List<int> res = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int n = numbers[R.Next(0, numbers.Count)];
                res.Add(n);
                numbers.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选含龙虎过山的号码
        /// </summary>
        /// <param name="count">包含的个数</param>
        /// <param name="numbers">包含龙虎过山的数</param>
        /// <returns></returns>
        public static string GetHaveLHGS(int count, int[] numbers)
        {
            List<int> all = new List<int>();
            // Candidate counts run from 0 to numbers.Length - 1.
            for (int i = 0; i < numbers.Length; i++)
            {
                all.Add(i);
            }
            int index = 0;
            // Counts adjacent pairs that differ by exactly 1 in either direction. For example, {4,
            // 5, 3, 2, 9} has 4-5 and 3-2, giving 2.
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (numbers[i] == numbers[i + 1] - 1 || numbers[i] - 1 == numbers[i + 1])
                {
                    index++;
                }
            }
            List<int> res = new List<int>();
            // The actual count is forced in, and the count - 1 extras come from the remaining
            // candidates.
            all.Remove(index);
            res.Add(index);
            count--;
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 选不含龙虎过山的号码
        /// </summary>
        /// <param name="count">杀的个数</param>
        /// <param name="numbers">杀龙虎过山的数</param>
        /// <returns></returns>
        public static string GetNotLHGS(int count, int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                all.Add(i);
            }
            int index = 0;
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (numbers[i] == numbers[i + 1] - 1 || numbers[i] - 1 == numbers[i + 1])
                {
                    index++;
                }
            }
            List<int> res = new List<int>();
            // The actual count is removed first, so the pick excludes it.
            all.Remove(index);
            for (int i = 0; i < count; i++)
            {
                int n = all[R.Next(0, all.Count)];
                res.Add(n);
                all.Remove(n);
            }
            res = res.OrderBy(p => p).ToList();
            string number = "";
            for (int i = 0; i < res.Count; i++)
            {
                number += res[i] + ",";
            }
            return number.TrimEnd(',');
        }

        /// <summary>
        /// 判断龙虎过山是否符合
        /// </summary>
        /// <param name="curNumbers">当前的龙虎过山</param>
        /// <param name="numbers">号码数组</param>
        /// <returns></returns>
        public static bool IsLHGS(string curNumbers, params int[] numbers)
        {
            int index = 0;
            // Counts up-or-down steps of 1 as the generators do, then looks for the count's digit
            // in the bet text.
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (numbers[i] == numbers[i + 1] - 1 || numbers[i] - 1 == numbers[i + 1])
                {
                    index++;
                }
            }
            return curNumbers.IndexOf(index.ToString()) > -1;
        }
        #endregion

        /// <summary>
        /// 随机选形态
        /// </summary>
        /// <returns></returns>
        public static string GetRXT()
        {
            // Returns "组三" or "组六" with equal chance.
            int r = R.Next(0, 2);
            return r == 0 ? "组三" : "组六";
        }

        /// <summary>
        /// 选含形态
        /// </summary>
        /// <param name="numbers">已开奖的3个数</param>
        /// <returns></returns>
        public static string GetHaveXT(int[] numbers)
        {
            List<int> nums = new List<int>();
            // Collects the distinct values.
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!nums.Contains(numbers[i]))
                {
                    nums.Add(numbers[i]);
                }
            }
            // Two distinct values give 组三 and three give 组六. For example, {4, 4, 9} is 组三. One
            // distinct value, or an array whose length gives any other count, falls to a random
            // choice.
            if (nums.Count == 2)
            {
                return "组三";
            }
            else if (nums.Count == 3)
            {
                return "组六";
            }
            else
            {
                int r = R.Next(0, 2);
                return r == 0 ? "组三" : "组六";
            }
        }

        /// <summary>
        /// 选杀形态
        /// </summary>
        /// <param name="numbers">已开奖的3个数</param>
        /// <returns></returns>
        public static string GetNotXT(int[] numbers)
        {
            List<int> nums = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!nums.Contains(numbers[i]))
                {
                    nums.Add(numbers[i]);
                }
            }
            // The answer is swapped relative to GetHaveXT. Any other distinct count gives a random
            // pick.
            if (nums.Count == 2)
            {
                return "组六";
            }
            else if (nums.Count == 3)
            {
                return "组三";
            }
            else
            {
                int r = R.Next(0, 2);
                return r == 0 ? "组三" : "组六";
            }
        }

        /// <summary>
        /// 判断形态是否符合
        /// </summary>
        /// <param name="zt">下注的形态</param>
        /// <param name="numbers">实际的形态数</param>
        /// <returns></returns>
        public static bool IsXT(string zt, params int[] numbers)
        {
            List<int> nums = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!nums.Contains(numbers[i]))
                {
                    nums.Add(numbers[i]);
                }
            }
            // One distinct value leaves "豹子", so a bet naming only 组三 or 组六 does not match it.
            string num = "豹子";
            if (nums.Count == 2)
            {
                num = "组三";
            }
            else if (nums.Count == 3)
            {
                num = "组六";
            }
            return zt.IndexOf(num) > -1;
        }

        /// <summary>
        /// 查询形态玩法是否中奖（前三、中三、后三）
        /// </summary>
        /// <param name="key">玩法英文名</param>
        /// <param name="ld">开奖数据</param>
        /// <returns>-1中奖，0不中奖</returns>
        public static int IsSearchXT(string key, LotteryData ld)
        {
            // Maps the key to three 0-based draw positions, for example Q3Z3Z6DM to the first
            // three. Any other key leaves indexs null, and the loop throws.
            List<int> indexs = null;
            if (key == "H3Z3Z6DM")
            {
                indexs = new List<int>() { 2, 3, 4 };
            }
            else if (key == "Q3Z3Z6DM")
            {
                indexs = new List<int>() { 0, 1, 2 };
            }
            else if (key == "Z3Z3Z6DM")
            {
                indexs = new List<int>() { 1, 2, 3 };
            }
            // Each selected OpenCode entry is parsed with Convert.ToInt32, and the list keeps each value
            // once, so it holds one value only when the three positions are all the same.
            string[] nums = ld.OpenCode.Split(',');//开奖记录
            List<int> he = new List<int>();
            for (int i = 0; i < indexs.Count; i++)
            {
                int n = Convert.ToInt32(nums[indexs[i]]);
                if (!he.Contains(n))
                {
                    he.Add(n);
                }
            }
            if (he.Count == 1)
            {
                return 0;
            }
            return -1;
        }
    }
}
