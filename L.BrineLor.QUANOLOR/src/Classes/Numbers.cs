/*
 * Generates random candidate picks for a drawn set of numbers and for values derived from it, then
 * tests real numbers against those picks. GetHaveNumbers and GetNotNumbers build a range for a
 * position index, keep or drop given numbers, and fill the rest at random; the Array methods join
 * one such group per position with " - ". Each derived value (sum, sum modulo 10, distinct count,
 * count above 17, span, adjacent-pair count, odd count, maximum or minimum, remainders, last
 * digit) has a GetR method that draws distinct values from a fixed pool, a GetHave method that
 * computes the value from given numbers and includes it, a GetNot method that leaves it out, and
 * an Is method that searches a pick string for it. Every random draw goes through the shared
 * static R. Most results are sorted, zero-padded where noted and comma-joined, and the Is methods
 * depend on that text format because they match by substring.
 */
namespace L.BrineLor.QUANOLOR.Classes
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Text;

    public class Numbers
    {
        /// <summary>
        /// The one Random instance behind every random pick in the class; because it is static and
        /// shared, consecutive calls continue one sequence. System.Random instance methods are not
        /// documented as thread-safe, and nothing here locks around this instance.
        /// </summary>
        public static readonly Random R = new Random();

        #region 号码相关
        /// <summary>
        /// 获取随机号码
        /// </summary>
        /// <returns></returns>
        public static string GetNumbers(int count, int hIndex)
        {
            // Forwards with an empty params array, so nothing is forced in and all count numbers
            // are drawn from the range that hIndex selects in GetHaveNumbers; count must not
            // exceed that range's size.
            return GetHaveNumbers(count, hIndex);
        }

        /// <summary>
        /// 获取随机指定格式号码
        /// </summary>
        /// <returns></returns>
        public static string GetArrayNumbers(int count, int numberCount)
        {
            // numberCount position groups are built, one per position index, each with count
            // numbers. The groups are joined with " - ", and the trailing separator is trimmed
            // off. Two groups are the back zone, whose positions are hIndex 5 and 6.
            StringBuilder strB = new StringBuilder();
            for (int i = 0; i < numberCount; i++)
            {
                strB.Append(GetNumbers(count, numberCount == 2 ? i + 5 : i) + " - ");
            }
            // With two groups "01,05" and "03,07" the builder holds "01,05 - 03,07 - "; Trim gives
            // "01,05 - 03,07 -", TrimEnd('-') drops the last dash, and the final Trim removes the
            // space left before it. With numberCount 0 the loop never runs and the result is an
            // empty string.
            return strB.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 获取随机包含指定号码的指定格式号码
        /// </summary>
        /// <returns></returns>
        public static string GetHaveArrayNumbers(int count, params int[] number)
        {
            StringBuilder strB = new StringBuilder();
            // A null array gives an empty string. Position i uses number[i] as its included value;
            // two numbers are the back zone, whose positions are hIndex 5 and 6.
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    strB.Append(GetHaveNumbers(count, number.Length == 2 ? i + 5 : i, number[i]) + " - ");
                }
            }
            // The same trim chain as GetArrayNumbers removes the trailing " - "; an empty array
            // also gives an empty string because the loop never runs.
            return strB.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 获取随机不包含指定号码的指定格式号码
        /// </summary>
        /// <returns></returns>
        public static string GetNotArrayNumbers(int count, params int[] number)
        {
            StringBuilder strB = new StringBuilder();
            // Each position i excludes number[i] through GetNotNumbers, with the same position
            // mapping as GetHaveArrayNumbers: exactly two numbers become positions 5 and 6, any
            // other length uses positions 0, 1, 2 and so on. A null array returns an empty string.
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    strB.Append(GetNotNumbers(count, number.Length == 2 ? i + 5 : i, number[i]) + " - ");
                }
            }
            return strB.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 获取随机包含特殊号码
        /// </summary>
        /// <returns></returns>
        public static string GetHaveNumbers(int count, int hIndex, params int[] number)
        {
            #region 包含特殊号码
            // The default range is 1+hIndex through 31+hIndex, 31 values wide, so hIndex 0 gives
            // 1..31 and hIndex 4 gives 5..35; the checks below replace it for 5 (1..11), 6
            // (2..12), -1 (1..35) and -2 (1..12). Any other hIndex keeps the default.
            int start = 1 + hIndex;
            int end = 31 + hIndex;
            if (hIndex == 5)
            {
                start = 1;
                end = 11;
            }
            if (hIndex == 6)
            {
                start = 2;
                end = 12;
            }
            else if (hIndex == -1)//12+23
            {
                start = 1;
                end = 35;
            }
            else if (hIndex == -2)//11+22
            {
                start = 1;
                end = 12;
            }

            // The pool holds every integer from start to end inclusive; numbers are taken out of
            // it as they are chosen, which keeps the result free of duplicates.
            List<int> allNumber = new List<int>();
            for (int i = start; i <= end; i++)
            {
                allNumber.Add(i);
            }

            List<int> _number = new List<int>();
            // A null array skips this block, so every number is then drawn at random.
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    int temp = number[i];
                    // Only numbers still in the pool count: one outside the range is ignored, and
                    // a repeated number is ignored the second time because its first copy was
                    // already removed.
                    if (allNumber.Contains(temp))
                    {
                        allNumber.Remove(temp);

                        _number.Add(temp);

                        // Each accepted number uses up one of the count slots, so count becomes
                        // the number still to draw, and it goes negative when more numbers were
                        // given than asked for.
                        count -= 1;
                    }
                }
            }

            // Draws the remaining slots without replacement; count must not exceed the numbers
            // left in the pool, or the indexing fails once the pool is empty. Example: count 3,
            // hIndex 0 and number {5, 40} keep 5, ignore 40, then draw two more from 1..31 without
            // 5.
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    int temp = allNumber[R.Next(0, allNumber.Count)];
                    _number.Add(temp);
                    allNumber.Remove(temp);
                }
            }
            // Sorting happens before the trim below, so the entries removed there are chosen from
            // the sorted list; the final string is ascending either way.
            _number = _number.OrderBy(p => p).ToList();
            // When more numbers were given than count, -count entries are removed at random from
            // the picks; these may be given numbers, so not every given number survives. Example:
            // count 2 with {3, 8, 20} leaves count at -1 and one of the three is dropped.
            if (count < 0)
            {
                for (int i = count; i < 0; i++)
                {
                    _number.RemoveAt(R.Next(0, _number.Count));
                }
            }
            StringBuilder strB = new StringBuilder();
            for (int i = 0; i < _number.Count; i++)
            {
                // Every value is padded to two digits, so 5 becomes "05"; IsBDWHave, IsZXHave and
                // IsDWHave search for this padded form.
                strB.Append(_number[i].ToString().PadLeft(2, '0') + ",");
            }

            return strB.ToString().TrimEnd(',');
            #endregion
        }

        /// <summary>
        /// 获取随机不包含特殊号码
        /// </summary>
        /// <returns></returns>
        public static string GetNotNumbers(int count, int hIndex, params int[] number)
        {
            #region 不包含特殊号码
            // Holds the excluded numbers that fell inside the range; they are drawn only once the
            // pool has run out.
            List<int> _temp = new List<int>();
            int start = 1 + hIndex;
            int end = 31 + hIndex;
            // Same ranges per hIndex as in GetHaveNumbers.
            if (hIndex == 5)
            {
                start = 1;
                end = 11;
            }
            if (hIndex == 6)
            {
                start = 2;
                end = 12;
            }
            else if (hIndex == -1)//12+23
            {
                start = 1;
                end = 35;
            }
            else if (hIndex == -2)//11+22
            {
                start = 1;
                end = 12;
            }
            List<int> allNumber = new List<int>();
            for (int i = start; i <= end; i++)
            {
                allNumber.Add(i);
            }

            List<int> _number = new List<int>();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    // An excluded number inside the range leaves the pool and waits in _temp; one
                    // outside the range, or a repeat, changes nothing.
                    if (allNumber.Contains(number[i]))
                    {
                        allNumber.Remove(number[i]);

                        _temp.Add(number[i]);
                    }
                }
            }

            for (int i = 0; i < count; i++)
            {
                // Draws from the pool while it has numbers and only then from the excluded ones,
                // so an excluded number appears only when count exceeds what the pool holds.
                // Example: hIndex 5 gives 1..11, excluding 3 leaves 10, and count 11 takes all 10
                // and then 3. A count above the range size fails once both lists are empty.
                int temp = allNumber.Count > 0 ? allNumber[R.Next(0, allNumber.Count)] : _temp[R.Next(0, _temp.Count)];
                _number.Add(temp);
                // The same test as the line above decides which list to remove from, so the value
                // always leaves the list it came from.
                if (allNumber.Count > 0)
                {
                    allNumber.Remove(temp);
                }
                else
                {
                    _temp.Remove(temp);
                }
            }
            // Sorted ascending, then padded and joined as in GetHaveNumbers.
            _number = _number.OrderBy(p => p).ToList();

            StringBuilder strB = new StringBuilder();
            for (int i = 0; i < _number.Count; i++)
            {
                strB.Append(_number[i].ToString().PadLeft(2, '0') + ",");
            }

            return strB.ToString().TrimEnd(',');
            #endregion
        }
        #endregion

        #region 和值相关
        /// <summary>
        /// 获取随机和值
        /// </summary>
        /// <returns></returns>
        public static string GetRHZ(int count)
        {
            // Sum candidates are the integers 15 to 165, 151 values; count must not exceed that.
            List<int> alls = new List<int>();
            for (int i = 15; i <= 165; i++)
            {
                alls.Add(i);
            }

            List<int> result = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }


            // Sorting after the draws makes the output independent of draw order.
            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                // Each sum is padded to three digits, so 15 becomes "015", which is the form IsHZ
                // searches for.
                resultStr += result[i].ToString().PadLeft(3, '0') + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含和值
        /// </summary>
        /// <returns></returns>
        public static string GetHaveHZ(int count, params int[] numbers)
        {
            List<int> alls = new List<int>();
            for (int i = 15; i <= 165; i++)
            {
                alls.Add(i);
            }

            // The sum of all given numbers is the value to include; {1, 2, 3, 4, 5} gives 15. An
            // empty array gives 0.
            int hz = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hz += numbers[i];
            }

            List<int> result = new List<int>();

            // Remove takes the sum out of the pool so it cannot be drawn twice; a sum outside
            // 15..165 is not in the pool, but it is still added to the result.
            alls.Remove(hz);
            result.Add(hz);

            // One slot is used by the sum, so count - 1 values are drawn; count 0 or 1 returns
            // just the sum.
            count--;
            for (int i = 0; i < count; i++)
            {
                hz = alls[R.Next(0, alls.Count)];
                result.Add(hz);
                alls.Remove(hz);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i].ToString().PadLeft(3, '0') + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含和值
        /// </summary>
        /// <returns></returns>
        public static string GetNotHZ(int count, params int[] numbers)
        {
            List<int> alls = new List<int>();
            for (int i = 15; i <= 165; i++)
            {
                alls.Add(i);
            }

            int hz = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hz += numbers[i];
            }

            List<int> result = new List<int>();

            // Taking the sum out before drawing guarantees it never appears; a sum outside 15..165
            // leaves all 151 values in the pool.
            alls.Remove(hz);

            // count must not exceed the values left, 150 when the sum was in range.
            for (int i = 0; i < count; i++)
            {
                hz = alls[R.Next(0, alls.Count)];
                result.Add(hz);
                alls.Remove(hz);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i].ToString().PadLeft(3, '0') + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断是否和值
        /// </summary>
        /// <param name="curNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsHZ(string curNumbers, params int[] numbers)
        {
            // Sums the given numbers the same way as GetHaveHZ and GetNotHZ.
            int hz = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hz += numbers[i];
            }

            // Searches for the three-digit padded sum; in the three-digit comma format the HZ
            // pickers return, a match lines up with one whole entry.
            return curNumbers.IndexOf(hz.ToString().PadLeft(3, '0')) > -1;
        }
        #endregion
        #region 和尾相关
        /// <summary>
        /// 获取随机和尾
        /// </summary>
        /// <returns></returns>
        public static string GetRHW(int count)
        {
            // Draws digits 0..9 until count distinct ones are held, throwing away repeats; the
            // loop ends only if count is at most 10.
            List<int> alls = new List<int>();
            while (alls.Count < count)
            {
                int cur = R.Next(0, 10);
                if (alls.Contains(cur) == false)
                {
                    alls.Add(cur);
                }
            }
            // Sorted so the digits come out ascending, for example "2,5,9".
            alls = alls.OrderBy(p => p).ToList();

            string result = "";
            for (int i = 0; i < alls.Count; i++)
            {
                result += alls[i] + ",";
            }
            return result.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含和尾
        /// </summary>
        /// <returns></returns>
        public static string GetHaveHW(int count, params int[] numbers)
        {
            List<int> alls = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

            int hw = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hw += numbers[i];
            }
            // The digit to include is the last digit of the sum: {3, 8, 9} sums to 20, giving 0.
            hw %= 10;

            List<int> result = new List<int>();

            // The digit leaves the pool and enters the result first, then count - 1 others are
            // drawn from the nine left, so count must be at most 10.
            alls.Remove(hw);
            result.Add(hw);

            count--;
            for (int i = 0; i < count; i++)
            {
                hw = alls[R.Next(0, alls.Count)];
                result.Add(hw);
                alls.Remove(hw);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含和尾
        /// </summary>
        /// <returns></returns>
        public static string GetNotHW(int count, params int[] numbers)
        {
            List<int> alls = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

            int hw = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hw += numbers[i];
            }
            hw %= 10;

            List<int> result = new List<int>();

            // With the digit removed nine remain, so count must be at most 9.
            alls.Remove(hw);

            for (int i = 0; i < count; i++)
            {
                hw = alls[R.Next(0, alls.Count)];
                result.Add(hw);
                alls.Remove(hw);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断是否和尾
        /// </summary>
        /// <param name="curNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsHW(string curNumbers, params int[] numbers)
        {
            int hw = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hw += numbers[i];
            }
            hw %= 10;

            // Looks for the single digit anywhere in curNumbers; entries from the HW pickers are
            // single digits, so a hit is a whole entry.
            return curNumbers.IndexOf(hw.ToString()) > -1;
        }
        #endregion
        #region 不同号码相关
        /// <summary>
        /// 获取随机不同号码
        /// </summary>
        /// <returns></returns>
        public static string GetRBTS(int count, int numberCount)
        {
            // Candidates are 1 through numberCount; count must not exceed numberCount.
            List<int> alls = new List<int>();
            for (int i = 1; i <= numberCount; i++)
            {
                alls.Add(i);
            }

            List<int> result = new List<int>();

            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含不同号码
        /// </summary>
        /// <returns></returns>
        public static string GetHaveBTS(int count, params int[] numbers)
        {
            // alls will hold 1 through numbers.Length, the possible counts of distinct values,
            // while _numbers collects the distinct values themselves.
            List<int> alls = new List<int>();
            List<int> _numbers = new List<int>();

            // The loop runs numbers.Length + 1 times so that alls gets its top value
            // numbers.Length, while the i < numbers.Length guard keeps numbers[i] in bounds.
            // Example: {2, 2, 5} gives alls {1, 2, 3} and _numbers {2, 5}.
            for (int i = 0; i <= numbers.Length; i++)
            {
                if (i > 0)
                {
                    alls.Add(i);
                }
                if (i < numbers.Length && _numbers.Contains(numbers[i]) == false)
                {
                    _numbers.Add(numbers[i]);
                }
            }

            List<int> result = new List<int>();


            // The distinct count, 2 in the example, leaves the pool and leads the result; count -
            // 1 more follow from the numbers.Length - 1 left, so count must not exceed
            // numbers.Length.
            alls.Remove(_numbers.Count);
            result.Add(_numbers.Count);

            count--;
            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含不同号码
        /// </summary>
        /// <returns></returns>
        public static string GetNotBTS(int count, params int[] numbers)
        {
            List<int> alls = new List<int>();
            List<int> _numbers = new List<int>();

            for (int i = 0; i <= numbers.Length; i++)
            {
                if (i > 0)
                {
                    alls.Add(i);
                }
                if (i < numbers.Length && _numbers.Contains(numbers[i]) == false)
                {
                    _numbers.Add(numbers[i]);
                }
            }

            List<int> result = new List<int>();


            // For a non-empty array the distinct count always lies in 1..numbers.Length, so this
            // removal shrinks the pool by one and count must be at most numbers.Length - 1.
            alls.Remove(_numbers.Count);

            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断不同号码
        /// </summary>
        /// <param name="curNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsBTS(string curNumbers, params int[] numbers)
        {
            List<int> _numbers = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (_numbers.Contains(numbers[i]) == false)
                {
                    _numbers.Add(numbers[i]);
                }
            }
            // Searches curNumbers for the distinct count as plain text.
            return curNumbers.IndexOf(_numbers.Count.ToString()) > -1;
        }
        #endregion
        #region 大小个数相关
        /// <summary>
        /// 获取随机大小个数
        /// </summary>
        /// <returns></returns>
        public static string GetRDSGS(int count, int numberCount)
        {
            // Candidates run from 0 to numberCount inclusive, numberCount + 1 values, matching the
            // 0..numbers.Length range GetHaveDSGS builds.
            List<int> alls = new List<int>();
            for (int i = 0; i <= numberCount; i++)
            {
                alls.Add(i);
            }

            List<int> result = new List<int>();

            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含大小个数
        /// </summary>
        /// <returns></returns>
        public static string GetHaveDSGS(int count, params int[] numbers)
        {
            // max is the threshold: only values strictly above 17 are counted, so 17 itself is
            // not.
            int max = 17;
            List<int> alls = new List<int>();
            int dsgs = 0;
            // As in GetHaveBTS the loop runs one extra time so alls gets 0 through numbers.Length
            // while the guard keeps numbers[i] in bounds. Example: {3, 18, 20, 35} counts 3 values
            // above 17, with alls 0..4.
            for (int i = 0; i <= numbers.Length; i++)
            {
                alls.Add(i);
                if (i < numbers.Length && numbers[i] > max)
                {
                    dsgs += 1;
                }
            }

            List<int> result = new List<int>();


            // The count always lies in 0..numbers.Length, so it is removed from the pool and leads
            // the result; count must not exceed numbers.Length + 1.
            alls.Remove(dsgs);
            result.Add(dsgs);
            count--;
            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含大小个数
        /// </summary>
        /// <returns></returns>
        public static string GetNotDSGS(int count, params int[] numbers)
        {
            int max = 17;
            List<int> alls = new List<int>();
            int dsgs = 0;
            for (int i = 0; i <= numbers.Length; i++)
            {
                alls.Add(i);
                if (i < numbers.Length && numbers[i] > max)
                {
                    dsgs += 1;
                }
            }

            List<int> result = new List<int>();


            // Removing the actual count leaves numbers.Length values, which caps count.
            alls.Remove(dsgs);

            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断是否大小个数
        /// </summary>
        /// <param name="curNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsDSGS(string curNumbers, params int[] numbers)
        {
            // Same threshold as GetHaveDSGS and GetNotDSGS: values above 17 are counted.
            int max = 17;
            int dsgs = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (numbers[i] > max)
                {
                    dsgs += 1;
                }

            }

            return curNumbers.IndexOf(dsgs.ToString()) > -1;
        }
        #endregion
        #region 跨度相关
        /// <summary>
        /// 获取随机跨度
        /// </summary>
        /// <returns></returns>
        public static string GetRKD(int count)
        {
            // Span candidates are 4 through 34, 31 values, padded to two digits below.
            List<int> alls = new List<int>();
            for (int i = 4; i <= 34; i++)
            {
                alls.Add(i);
            }

            List<int> result = new List<int>();

            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            StringBuilder strB = new StringBuilder();
            for (int i = 0; i < result.Count; i++)
            {
                strB.Append(result[i].ToString().PadLeft(2, '0') + ",");
            }
            return strB.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含跨度
        /// </summary>
        /// <returns></returns>
        public static string GetHaveKD(int count, int[] numbers)
        {
            // -1 marks a value not set yet, so the first number seeds both min and max.
            int min = -1, max = -1;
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

            // The span is max - min: {2, 9, 30} gives 28. An empty array leaves both at -1 and
            // gives 0.
            int kd = max - min;

            List<int> alls = new List<int>();
            // Building the pool without kd has the same effect as removing it afterwards; a span
            // outside 4..34 leaves all 31 values in.
            for (int i = 4; i <= 34; i++)
            {
                if (i != kd)
                {
                    alls.Add(i);
                }
            }

            List<int> result = new List<int>();
            result.Add(kd);
            // kd is added before the draws, so count - 1 values are drawn and count 0 or 1 returns
            // only the span.
            for (int i = 0; i < count - 1; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i].ToString().PadLeft(2, '0') + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含跨度
        /// </summary>
        /// <returns></returns>
        public static string GetNotKD(int count, int[] numbers)
        {

            int min = -1, max = -1;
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

            int kd = max - min;

            List<int> alls = new List<int>();
            for (int i = 4; i <= 34; i++)
            {
                if (i != kd)
                {
                    alls.Add(i);
                }
            }

            List<int> result = new List<int>();

            // count must not exceed 30 when the span lies in 4..34, or 31 when it does not.
            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i].ToString().PadLeft(2, '0') + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断跨度
        /// </summary>
        /// <param name="curNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsKD(string curNumbers, params int[] numbers)
        {
            int min = -1, max = -1;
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

            int kd = max - min;


            // Searches for the two-digit padded span, for example "05" for a span of 5, matching
            // the format of the KD pickers.
            return curNumbers.IndexOf(kd.ToString().PadLeft(2, '0')) > -1;
        }
        #endregion
        #region 两连个数相关
        /// <summary>
        /// 获取随机两连个数
        /// </summary>
        /// <returns></returns>
        public static string GetRLHGS(int count, int numberCount)
        {
            // Candidates are 0 through numberCount - 1; unlike GetRDSGS and GetRJSGS, the top
            // value numberCount is not included.
            List<int> alls = new List<int>();
            for (int i = 0; i < numberCount; i++)
            {
                alls.Add(i);
            }

            List<int> result = new List<int>();

            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含两连个数
        /// </summary>
        /// <returns></returns>
        public static string GetHaveLHGS(int count, int[] numbers)
        {
            // Possible pair counts are 0 through numbers.Length - 1, the number of neighbouring
            // pairs an array of that length has.
            List<int> alls = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                alls.Add(i);
            }

            int n = 0;
            // Counts neighbouring pairs, in the order given, whose values differ by exactly 1 in
            // either direction. Example: {3, 4, 5, 9, 10} has pairs 3-4, 4-5 and 9-10, so n is 3;
            // {10, 9} counts 1. The array is not sorted first.
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (numbers[i] == numbers[i + 1] - 1 || numbers[i] - 1 == numbers[i + 1])
                {
                    n += 1;
                }
            }

            List<int> result = new List<int>();

            // For a non-empty array n always lies in 0..numbers.Length - 1, so it leaves the pool
            // and leads the result; count must not exceed numbers.Length.
            alls.Remove(n);
            result.Add(n);

            count--;
            for (int i = 0; i < count; i++)
            {
                n = alls[R.Next(0, alls.Count)];
                result.Add(n);
                alls.Remove(n);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含两连个数
        /// </summary>
        /// <returns></returns>
        public static string GetNotLHGS(int count, int[] numbers)
        {
            List<int> alls = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                alls.Add(i);
            }

            int n = 0;
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (numbers[i] == numbers[i + 1] - 1 || numbers[i] - 1 == numbers[i + 1])
                {
                    n += 1;
                }
            }

            List<int> result = new List<int>();

            // Removing n leaves numbers.Length - 1 values, which caps count.
            alls.Remove(n);

            for (int i = 0; i < count; i++)
            {
                n = alls[R.Next(0, alls.Count)];
                result.Add(n);
                alls.Remove(n);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断两连个数
        /// </summary>
        /// <param name="curNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsLHGS(string curNumbers, params int[] numbers)
        {
            int n = 0;
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (numbers[i] == numbers[i + 1] - 1 || numbers[i] - 1 == numbers[i + 1])
                {
                    n += 1;
                }
            }

            // Uses the same pair rule as GetHaveLHGS and searches for the count as plain text.
            return curNumbers.IndexOf(n.ToString()) > -1;
        }
        #endregion
        #region 奇偶个数相关
        /// <summary>
        /// 获取随机奇偶个数
        /// </summary>
        /// <returns></returns>
        public static string GetRJSGS(int count, int numberCount)
        {
            // Candidates are 0 through numberCount inclusive, numberCount + 1 values.
            List<int> alls = new List<int>();
            for (int i = 0; i <= numberCount; i++)
            {
                alls.Add(i);
            }

            List<int> result = new List<int>();

            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含奇偶个数
        /// </summary>
        /// <returns></returns>
        public static string GetHaveJSGS(int count, params int[] numbers)
        {
            List<int> alls = new List<int>();
            int n = 0;
            for (int i = 0; i <= numbers.Length; i++)
            {
                alls.Add(i);
                // A value counts when numbers[i] % 2 > 0. Example: {1, 4, 7, 9} gives 3, with alls
                // 0..4.
                if (i < numbers.Length && numbers[i] % 2 > 0)
                {
                    n += 1;
                }
            }

            List<int> result = new List<int>();

            // The odd count lies in 0..numbers.Length, so it always leaves the pool; count must
            // not exceed numbers.Length + 1.
            alls.Remove(n);
            result.Add(n);

            count--;
            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含奇偶个数
        /// </summary>
        /// <returns></returns>
        public static string GetNotJSGS(int count, params int[] numbers)
        {
            List<int> alls = new List<int>();
            int n = 0;
            for (int i = 0; i <= numbers.Length; i++)
            {
                alls.Add(i);
                if (i < numbers.Length && numbers[i] % 2 > 0)
                {
                    n += 1;
                }
            }

            List<int> result = new List<int>();

            // Removing the odd count leaves numbers.Length values, which caps count.
            alls.Remove(n);

            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断奇偶个数
        /// </summary>
        /// <param name="curNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsJSGS(string curNumbers, params int[] numbers)
        {
            int n = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (numbers[i] % 2 > 0)
                {
                    n += 1;
                }
            }

            // Same odd test as the pickers; the count is searched as plain text.
            return curNumbers.IndexOf(n.ToString()) > -1;
        }
        #endregion
        #region 极值相关
        /// <summary>
        /// 获取随机极值类型
        /// </summary>
        /// <param name="count">生成数量</param>
        /// <param name="isZDZ">true为最大值,false为最小值</param>
        /// <returns></returns>
        public static string GetRJiZhi(int count, bool isZDZ)
        {
            // The pool depends on isZDZ: 5..35 for maximums and 1..31 for minimums, 31 values
            // each.
            List<int> alls = new List<int>();
            if (isZDZ)
            {
                for (int i = 5; i <= 35; i++)
                {
                    alls.Add(i);
                }
            }
            else
            {
                for (int i = 1; i <= 31; i++)
                {
                    alls.Add(i);
                }
            }

            List<int> result = new List<int>();

            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i].ToString().PadLeft(2, '0') + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含极值个数
        /// </summary>
        /// <returns></returns>
        public static string GetHaveJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> alls = new List<int>();
            if (isZDZ)
            {
                for (int i = 5; i <= 35; i++)
                {
                    alls.Add(i);
                }
            }
            else
            {
                for (int i = 1; i <= 31; i++)
                {
                    alls.Add(i);
                }
            }

            // Finds the maximum when isZDZ is true and the minimum otherwise, with -1 meaning not
            // set yet. Example: {3, 12, 30} gives 30 as maximum and 3 as minimum. An empty array
            // leaves -1.
            int zdz = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (zdz < 0 || numbers[i] > zdz)
                    {
                        zdz = numbers[i];
                    }
                }
                else
                {
                    if (zdz < 0 || numbers[i] < zdz)
                    {
                        zdz = numbers[i];
                    }
                }
            }

            List<int> result = new List<int>();

            // The extreme leads the result even when it lies outside the pool; Remove is then a
            // no-op and count - 1 values are still drawn.
            result.Add(zdz);

            alls.Remove(zdz);

            count--;
            for (int i = 0; i < count; i++)
            {
                zdz = alls[R.Next(0, alls.Count)];
                result.Add(zdz);
                alls.Remove(zdz);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i].ToString().PadLeft(2, '0') + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含极值个数
        /// </summary>
        /// <returns></returns>
        public static string GetNotJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> alls = new List<int>();
            if (isZDZ)
            {
                for (int i = 5; i <= 35; i++)
                {
                    alls.Add(i);
                }
            }
            else
            {
                for (int i = 1; i <= 31; i++)
                {
                    alls.Add(i);
                }
            }

            // Same extreme search as GetHaveJiZhi.
            int zdz = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (zdz < 0 || numbers[i] > zdz)
                    {
                        zdz = numbers[i];
                    }
                }
                else
                {
                    if (zdz < 0 || numbers[i] < zdz)
                    {
                        zdz = numbers[i];
                    }
                }
            }

            List<int> result = new List<int>();

            // Removing the extreme leaves 30 values when it was in the pool, or 31 when it was
            // not, which caps count.
            alls.Remove(zdz);

            for (int i = 0; i < count; i++)
            {
                zdz = alls[R.Next(0, alls.Count)];
                result.Add(zdz);
                alls.Remove(zdz);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i].ToString().PadLeft(2, '0') + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断极值个数
        /// </summary>
        /// <param name="curNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsJiZhi(string curNumbers, bool isZDZ, params int[] numbers)
        {
            int zhi = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (zhi < 0 || numbers[i] > zhi)
                    {
                        zhi = numbers[i];
                    }
                }
                else
                {
                    if (zhi < 0 || numbers[i] < zhi)
                    {
                        zhi = numbers[i];
                    }
                }
            }

            // Searches for the two-digit padded extreme, matching the format of the JiZhi pickers.
            return curNumbers.IndexOf(zhi.ToString().PadLeft(2, '0')) > -1;
        }
        #endregion

        #region 包含相关
        /// <summary>
        /// 判断XX段是否包含
        /// </summary>
        /// <param name="sourceNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsBDWHave(int[] sourceNumbers, string numbers)
        {
            // Returns true as soon as any one source number, padded to two digits, occurs in
            // numbers; an empty source array returns false.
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
        /// 判断组选是否包含
        /// </summary>
        /// <param name="sourceNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsZXHave(int[] sourceNumbers, string numbers)
        {
            // Returns false at the first source number not found, so true needs every one of them;
            // an empty source array returns true.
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
        /// 判断单位是否包含
        /// </summary>
        /// <param name="sourceNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsDWHave(int[] sourceNumbers, string numbers)
        {
            // Splits the pick on '-' into position groups as GetArrayNumbers writes them, and
            // checks sourceNumbers[i] only against group i; numbers must have at least
            // sourceNumbers.Length groups.
            string[] temp = numbers.Split('-');
            int num = 0;
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (temp[i].Trim().IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) > -1)
                {
                    num++;
                }
            }

            // True only when every position found its own number. Example: "01,05 - 03,07" with
            // {5, 7} is true, and with {7, 5} false.
            return num == sourceNumbers.Length;
        }

        /// <summary>
        /// 判断单位是否不包含
        /// </summary>
        /// <param name="sourceNumbers"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public static bool IsDWNot(int[] sourceNumbers, string numbers)
        {
            // Uses the same position groups as IsDWHave but returns false as soon as any position
            // contains its number; true needs every position to miss.
            string[] temp = numbers.Split('-');
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (temp[i].Trim().IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) > -1)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 大小相关
        /// <summary>
        /// 获取随机大小
        /// </summary>
        /// <returns></returns>
        public static string GetRSize()
        {
            // Picks the first or second character of the two-character string with equal odds.
            return ("大小")[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 获取随机包含大小
        /// </summary>
        /// <returns></returns>
        public static string GetHaveSize(int number, int min)
        {
            // number is compared with min strictly, so a number equal to min gives "小".
            return number > min ? "大" : "小";
        }

        /// <summary>
        /// 获取随机不包含大小
        /// </summary>
        /// <returns></returns>
        public static string GetNotSize(int number, int min)
        {
            // Always the opposite label from GetHaveSize for the same inputs.
            return number > min ? "小" : "大";
        }

        /// <summary>
        /// 判断大小
        /// </summary>
        /// <returns></returns>
        public static bool IsSize(int number, int min, string size)
        {
            // True when the size text contains the label GetHaveSize would give; text holding both
            // characters always matches.
            return size.IndexOf(number > min ? "大" : "小") > -1;
        }
        #endregion
        #region 奇偶相关
        /// <summary>
        /// 获取随机奇偶
        /// </summary>
        /// <returns></returns>
        public static string GetRJO()
        {
            // Same scheme as GetRSize, on the other two-character string.
            return ("奇偶")[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 获取随机包含奇偶
        /// </summary>
        /// <returns></returns>
        public static string GetHaveJO(int number)
        {
            // number % 2 > 0 picks "奇", otherwise "偶"; 7 gives "奇" and 8 gives "偶".
            return number % 2 > 0 ? "奇" : "偶";
        }

        /// <summary>
        /// 获取随机不包含奇偶
        /// </summary>
        /// <returns></returns>
        public static string GetNotJO(int number)
        {
            // Always the opposite label from GetHaveJO for the same number.
            return number % 2 > 0 ? "偶" : "奇";
        }

        /// <summary>
        /// 判断奇偶
        /// </summary>
        /// <returns></returns>
        public static bool IsJO(int number, string ycNumbers)
        {
            // Same parity test as GetHaveJO, then a substring search in ycNumbers.
            return ycNumbers.IndexOf(number % 2 > 0 ? "奇" : "偶") > -1;
        }
        #endregion
        #region 质合相关
        /// <summary>
        /// 获取随机质合
        /// </summary>
        /// <returns></returns>
        public static string GetRZH()
        {
            // Same scheme as GetRSize and GetRJO, on a third two-character string.
            return ("质合")[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 获取随机包含质合
        /// </summary>
        /// <returns></returns>
        public static string GetHaveZH(int number)
        {
            // The number is padded to two digits and looked up in the fixed comma list by
            // substring; found gives "质", not found gives "合". Example: 7 becomes "07" and is
            // found, while 9 becomes "09" and is not.
            return "01,02,03,05,07,11,13,17,19,23,29,31".IndexOf(number.ToString().PadLeft(2, '0')) > -1 ? "质" : "合";
        }

        /// <summary>
        /// 获取随机不包含质合
        /// </summary>
        /// <returns></returns>
        public static string GetNotZH(int number)
        {
            // Same lookup with the two labels swapped.
            return "01,02,03,05,07,11,13,17,19,23,29,31".IndexOf(number.ToString().PadLeft(2, '0')) > -1 ? "合" : "质";
        }

        /// <summary>
        /// 判断质合
        /// </summary>
        /// <returns></returns>
        public static bool IsZH(int number, string ycNumbers)
        {
            // Same lookup as GetHaveZH, then searches ycNumbers for the resulting label.
            return ycNumbers.IndexOf("01,02,03,05,07,11,13,17,19,23,29,31".IndexOf(number.ToString().PadLeft(2, '0')) > -1 ? "质" : "合") > -1;
        }
        #endregion

        #region 除3余0,1,2
        /// <summary>
        /// 获取随机除3余数
        /// </summary>
        /// <returns></returns>
        public static string GetR012(int count)
        {
            // Draws remainders 0..2 until count distinct ones are held, discarding repeats; the
            // loop ends only if count is at most 3.
            List<int> alls = new List<int> { 0, 1, 2 };
            List<int> result = new List<int>();
            while (result.Count < count)
            {
                int cur = alls[R.Next(0, alls.Count)];
                if (result.Contains(cur) == false)
                {
                    result.Add(cur);
                }
            }

            // Unlike most pickers the result is not sorted, so the remainders are listed in the
            // order drawn.
            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含除3余数
        /// </summary>
        /// <returns></returns>
        public static string GetHave012(int count, int number)
        {
            List<int> alls = new List<int> { 0, 1, 2 };
            // Reduced to its remainder first, so 7 becomes 1.
            number %= 3;
            // count 0 or 1 returns just the remainder.
            if (count <= 1)
            {
                return number.ToString();
            }
            else
            {
                alls.Remove(number);
                // For any count of 2 or more exactly two entries come back, one other remainder at
                // random and then the given one, such as "2,1" for number 7; the pair is not
                // sorted.
                return alls[R.Next(0, alls.Count)] + "," + number;
            }
        }

        /// <summary>
        /// 获取随机不包含除3余数
        /// </summary>
        /// <returns></returns>
        public static string GetNot012(int count, int number)
        {
            List<int> alls = new List<int> { 0, 1, 2 };
            number %= 3;
            // The remainder is removed so only the other two can be drawn; count must be at most
            // 2, and the output keeps draw order.
            alls.Remove(number);
            string result = "";
            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result += cur + ",";
                alls.Remove(cur);
            }

            return result.TrimEnd(',');
        }

        /// <summary>
        /// 判断除3余数
        /// </summary>
        /// <returns></returns>
        public static bool Is012(int number, string _012)
        {
            // Searches the text for the single remainder digit.
            return _012.IndexOf((number % 3).ToString()) > -1;
        }
        #endregion
        #region 除余系
        /// <summary>
        /// 获取随机号码除余系
        /// </summary>
        /// <returns></returns>
        public static string GetRYS(int count, int cs)
        {
            // Remainders run 0 through cs - 1; cs must be positive, and count must not exceed cs.
            List<int> alls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                alls.Add(i);
            }
            List<int> result = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含除余系
        /// </summary>
        /// <returns></returns>
        public static string GetHaveYS(int count, int cs, int number)
        {
            List<int> alls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                alls.Add(i);
            }

            // The number's remainder is included first; cs 5 with number 23 gives 3. A cs of 0
            // makes % throw DivideByZeroException.
            int ys = number % cs;
            List<int> result = new List<int>();

            // For a non-negative number the remainder lies in 0..cs - 1, so it leaves the pool and
            // count - 1 others are drawn from the cs - 1 left.
            alls.Remove(ys);
            result.Add(ys);

            count--;
            for (int i = 0; i < count; i++)
            {
                ys = alls[R.Next(0, alls.Count)];
                result.Add(ys);
                alls.Remove(ys);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含除余系
        /// </summary>
        /// <returns></returns>
        public static string GetNotYS(int count, int cs, int number)
        {
            List<int> alls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                alls.Add(i);
            }

            int ys = number % cs;
            List<int> result = new List<int>();

            // Removing the remainder leaves cs - 1 values, which caps count.
            alls.Remove(ys);

            for (int i = 0; i < count; i++)
            {
                ys = alls[R.Next(0, alls.Count)];
                result.Add(ys);
                alls.Remove(ys);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断除余系
        /// </summary>
        /// <param name="curNumbers">当前数字</param>
        /// <param name="cs">除数</param>
        /// <param name="number">被除数</param>
        /// <returns></returns>
        public static bool IsYS(string curNumbers, int cs, int number)
        {
            // The remainder is matched as a whole comma-separated entry, so with cs above 10 a
            // one-digit remainder is not found inside a two-digit one.
            int ys = number % cs;

            return ("," + curNumbers + ",").IndexOf("," + ys + ",") > -1;
        }
        #endregion

        #region 和值除余相关
        /// <summary>
        /// 获取随机和值除余
        /// </summary>
        /// <returns></returns>
        public static string GetRHZYS(int count, int cs)
        {
            // Same pool as GetRYS, 0 through cs - 1; count must not exceed cs.
            List<int> alls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                alls.Add(i);
            }
            List<int> result = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含和值除余
        /// </summary>
        /// <returns></returns>
        public static string GetHaveHZYS(int count, int cs, int[] numbers)
        {
            List<int> alls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                alls.Add(i);
            }

            int ys = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                ys += numbers[i];
            }
            // The remainder of the sum of all given numbers: {1, 2, 3, 10} with cs 4 sums to 16
            // and gives 0.
            ys %= cs;

            List<int> result = new List<int>();

            alls.Remove(ys);
            // The remainder leads the result and count - 1 others follow from the cs - 1 left.
            result.Add(ys);

            count--;
            for (int i = 0; i < count; i++)
            {
                ys = alls[R.Next(0, alls.Count)];
                result.Add(ys);
                alls.Remove(ys);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含和值除余
        /// </summary>
        /// <returns></returns>
        public static string GetNotHZYS(int count, int cs, int[] numbers)
        {
            List<int> alls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                alls.Add(i);
            }

            int ys = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                ys += numbers[i];
            }
            ys %= cs;

            List<int> result = new List<int>();

            // Removing the remainder leaves cs - 1 values to draw from, which caps count.
            alls.Remove(ys);

            for (int i = 0; i < count; i++)
            {
                ys = alls[R.Next(0, alls.Count)];
                result.Add(ys);
                alls.Remove(ys);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断和值除余
        /// </summary>
        /// <param name="curNumbers">当前数字</param>
        /// <param name="cs">除数</param>
        /// <param name="numbers">号码</param>
        /// <returns></returns>
        public static bool IsHZYS(string curNumbers, int cs, int[] numbers)
        {
            int ys = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                ys += numbers[i];
            }
            ys %= cs;

            // This uses the same sum and divisor as the HZYS pickers, and matches a whole entry.
            return ("," + curNumbers + ",").IndexOf("," + ys + ",") > -1;
        }
        #endregion

        #region 尾数相关
        /// <summary>
        /// 获取随机尾数
        /// </summary>
        /// <returns></returns>
        public static string GetRWS(int count)
        {
            // Last-digit candidates are 0..9, so count must be at most 10.
            List<int> alls = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

            List<int> result = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int cur = alls[R.Next(0, alls.Count)];
                result.Add(cur);
                alls.Remove(cur);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机包含尾数
        /// </summary>
        /// <returns></returns>
        public static string GetHaveWS(int count, int number)
        {
            List<int> alls = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

            // The last digit to include, 7 for 27; it leads the result and count - 1 others follow
            // from the nine left.
            int ws = number % 10;
            List<int> result = new List<int>();

            alls.Remove(ws);
            result.Add(ws);

            count--;
            for (int i = 0; i < count; i++)
            {
                ws = alls[R.Next(0, alls.Count)];
                result.Add(ws);
                alls.Remove(ws);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 获取随机不包含尾数
        /// </summary>
        /// <returns></returns>
        public static string GetNotWS(int count, int number)
        {
            List<int> alls = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

            int ws = number % 10;
            List<int> result = new List<int>();

            // Removing the digit leaves nine, so count must be at most 9.
            alls.Remove(ws);

            for (int i = 0; i < count; i++)
            {
                ws = alls[R.Next(0, alls.Count)];
                result.Add(ws);
                alls.Remove(ws);
            }

            result = result.OrderBy(p => p).ToList();

            string resultStr = "";
            for (int i = 0; i < result.Count; i++)
            {
                resultStr += result[i] + ",";
            }
            return resultStr.TrimEnd(',');
        }

        /// <summary>
        /// 判断尾数
        /// </summary>
        /// <param name="curNumbers">当前数字</param>
        /// <param name="number">号码</param>
        /// <returns></returns>
        public static bool IsWS(string curNumbers, int number)
        {
            int ws = number % 10;

            // Searches curNumbers for the single digit; entries from the WS pickers are single
            // digits, so a hit is a whole entry.
            return curNumbers.IndexOf(ws.ToString()) > -1;
        }
        #endregion
    }
}
