using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace L.BrineLor.K3.Classes
{
    /// <summary>
    /// Holds no instance state: every member is static, and the field R is the only thing that
    /// calls share.
    /// </summary>
    public class Numbers
    {
        /// <summary>
        /// The single source of randomness for every method. R.Next(a, b) returns a value from a to
        /// b − 1, so R.Next(0, list.Count) is a valid index into any non-empty list and R.Next(1,
        /// 7) yields a face from 1 to 6. Because the instance is shared, what one call draws
        /// depends on how many draws earlier calls made.
        /// </summary>
        public static readonly Random R = new Random();

        /// <summary>
        /// 获得数字
        /// </summary>
        /// <param name="count">个数</param>
        public static string GetNumbers(int count)
        {
            // Passing no extra arguments gives GetHaveNumbers an empty params array, not null, so
            // no value is forced and all count faces are drawn at random. A count above 6 empties
            // the pool, and the next draw throws.
            return GetHaveNumbers(count);
        }

        /// <summary>
        /// 获得以空格、空格、短横、空格隔开的特定个数的数字
        /// </summary>
        /// <param name="count">数字个数：如2个数字则传2</param>
        /// <param name="numberCount">组数</param>
        public static string GetArrayNumbers(int count, int numberCount)
        {
            StringBuilder sb = new StringBuilder();
            // Each group is drawn independently, so the same face can appear in several groups but
            // never twice within one group.
            for (int i = 0; i < numberCount; i++)
            {
                sb.Append(GetNumbers(count) + " - ");
            }
            // The trailing separator is stripped in three steps: Trim drops the final space,
            // TrimEnd('-') drops the dash, and the second Trim drops the space before it. For
            // example "1,3 - 2,5 - " becomes "1,3 - 2,5". With numberCount 0 the result is empty.
            return sb.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 获得包含数字的
        /// </summary>
        /// <param name="count">数字个数：传入包含的数字，则包含的数字算入个数中</param>
        /// <param name="number">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveNumbers(int count, params int[] number)
        {
            // The pool of faces still free. Each forced or drawn value is removed from it, which
            // keeps the result free of repeats.
            List<int> source = new List<int>() { 1, 2, 3, 4, 5, 6 };
            List<int> rs = new List<int>();
            // An explicit null for the params array skips the forced values, and the method then
            // behaves like GetNumbers.
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    int t = number[i];
                    // A value is kept and counted against count only if it is a face not already
                    // taken. A repeated or out-of-range value is ignored, so {4,4} forces just one
                    // 4.
                    if (source.Contains(t))
                    {
                        source.Remove(t);
                        rs.Add(t);
                        count--;
                    }
                }
            }
            // Fills the rest of the list from what remains in the pool. When count is larger than
            // the pool, source[0] is read on an empty list and throws ArgumentOutOfRangeException.
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    int t = source[R.Next(0, source.Count)];
                    rs.Add(t);
                    source.Remove(t);
                }
            }
            rs = rs.OrderBy(p => p).ToList();
            // A negative count means more values were forced than asked for. The surplus is
            // removed at random from the sorted list, so forced values themselves can be dropped.
            // For example, count 1 with number {2,5} leaves count at −1 and returns either "2" or
            // "5".
            if (count < 0)
            {
                for (int i = count; i < 0; i++)
                {
                    rs.RemoveAt(R.Next(0, rs.Count));
                }
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rs.Count; i++)
            {
                sb.Append(rs[i].ToString() + ",");
            }
            // Values are joined by commas without spaces, and an empty list gives an empty string.
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获得不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需加入个数</param>
        /// <param name="number">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotNumbers(int count, params int[] number)
        {
            // Holds the excluded faces that were actually in range. They become the fallback pool
            // once every allowed face has been used.
            List<int> ns = new List<int>();
            List<int> source = new List<int>() { 1, 2, 3, 4, 5, 6 };
            List<int> rs = new List<int>();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    if (source.Contains(number[i]))
                    {
                        source.Remove(number[i]);
                        ns.Add(number[i]);
                    }
                }
            }
            for (int i = 0; i < count; i++)
            {
                // While allowed faces remain, only they are drawn; after that the excluded faces
                // are reused. Excluding {1,2} with count 5 gives 3,4,5,6 plus one of 1 or 2, so
                // the exclusion holds only while count fits into the allowed faces. A count above
                // 6 empties both pools, and the draw throws.
                int t = source.Count > 0 ? source[R.Next(0, source.Count)] : ns[R.Next(0, ns.Count)];
                rs.Add(t);
                // The pool is tested again after the pick, but t has not been removed yet, so this
                // branch always removes t from the same list it came from.
                if (source.Count > 0)
                {
                    source.Remove(t);
                }
                else
                {
                    ns.Remove(t);
                }
            }
            rs = rs.OrderBy(p => p).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rs.Count; i++)
            {
                sb.Append(rs[i].ToString() + ",");
            }
            return sb.ToString().TrimEnd(',');
        }


        /// <summary>
        /// 获得和值的随机数
        /// </summary>
        /// <param name="count">数字个数</param>
        /// <returns></returns>
        public static string GetRHZ(int count)
        {
            List<int> ls = new List<int>();
            // The pool runs from 3 to 18, the smallest and largest sum of three faces. At most 16
            // values can be drawn before the pool empties.
            for (int i = 3; i <= 18; i++)
            {
                ls.Add(i);
            }

            List<int> rs = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                // Padding to two digits gives every sum a fixed width, which IsHZ relies on. It
                // searches for "03", which does not occur in "13", whereas an unpadded "3" would.
                tt += rs[i].ToString().PadLeft(2, '0') + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得和值包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveHZ(int count, params int[] numbers)
        {
            List<int> ls = new List<int>();
            for (int i = 3; i <= 18; i++)
            {
                ls.Add(i);
            }

            // Sums all the given numbers; for {1,4,6}, hz is 11.
            int hz = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hz += numbers[i];
            }

            List<int> rs = new List<int>();
            // The sum is taken out of the pool and placed in the result first, and count is
            // reduced, so the result holds count values including the sum. If the sum lies outside
            // 3 to 18, Remove finds nothing but the sum is still returned. With count 1 or less,
            // the loop is skipped and only the sum comes back, for instance "11".
            ls.Remove(hz);
            rs.Add(hz);
            count--;
            for (int i = 0; i < count; i++)
            {
                // Draws the remaining count − 1 values from sums other than hz. For count 3 and hz
                // 11, a result might read "05,11,17".
                hz = ls[R.Next(0, ls.Count)];
                rs.Add(hz);
                ls.Remove(hz);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i].ToString().PadLeft(2, '0') + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得和值不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotHZ(int count, params int[] numbers)
        {
            List<int> ls = new List<int>();
            for (int i = 3; i <= 18; i++)
            {
                ls.Add(i);
            }

            int hz = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hz += numbers[i];
            }

            List<int> rs = new List<int>();
            // Only the pool loses the sum and nothing is forced in, so none of the count values
            // equals it. When the sum is in range, 15 values remain, which is the most count can
            // be.
            ls.Remove(hz);
            for (int i = 0; i < count; i++)
            {
                hz = ls[R.Next(0, ls.Count)];
                rs.Add(hz);
                ls.Remove(hz);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i].ToString().PadLeft(2, '0') + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断和值是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">3位数字</param>
        /// <returns></returns>
        public static bool IsHZ(string curNumbers, params int[] numbers)
        {
            int hz = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hz += numbers[i];
            }
            // The sum is padded the same way the generators pad it, so the search targets a
            // two-digit entry: a sum of 3 is looked up as "03".
            return curNumbers.IndexOf(hz.ToString().PadLeft(2, '0')) > -1;
        }

        /// <summary>
        /// 获得和尾的随机数
        /// </summary>
        /// <param name="count">长度</param>
        public static string GetRHW(int count)
        {
            List<int> ls = new List<int>();
            // Draws digits 0 to 9 and keeps only new ones until count distinct digits are held; a
            // repeat simply causes another draw. A count above 10 can never be reached, so the
            // loop would not end.
            while (ls.Count < count)
            {
                int t = R.Next(0, 10);
                if (!ls.Contains(t))
                {
                    ls.Add(t);
                }
            }
            ls = ls.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < ls.Count; i++)
            {
                tt += ls[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得和尾包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveHW(int count, params int[] numbers)
        {
            List<int> ls = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

            int hz = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hz += numbers[i];
            }
            // Keeps only the last digit of the sum; {2,5,6} sums to 13 and gives 3.
            hz = hz % 10;

            List<int> rs = new List<int>();
            // The digit is removed from the pool and placed first, then count − 1 others follow.
            // For count 1 or less, only the digit is returned.
            ls.Remove(hz);
            rs.Add(hz);
            count--;
            for (int i = 0; i < count; i++)
            {
                hz = ls[R.Next(0, ls.Count)];
                rs.Add(hz);
                ls.Remove(hz);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得和尾不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotHW(int count, params int[] numbers)
        {
            List<int> ls = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

            int hz = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hz += numbers[i];
            }
            hz = hz % 10;

            List<int> rs = new List<int>();
            // Excluding the digit leaves nine candidates, so count can be at most 9 before the
            // pool empties and the draw throws.
            ls.Remove(hz);
            for (int i = 0; i < count; i++)
            {
                hz = ls[R.Next(0, ls.Count)];
                rs.Add(hz);
                ls.Remove(hz);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断和尾是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">3位数字(e.g. 0,1,2)</param>
        /// <returns></returns>
        public static bool IsHW(string curNumbers, params int[] numbers)
        {
            int hz = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                hz += numbers[i];
            }
            hz = hz % 10;
            // The entries are single digits, so finding the digit's text in curNumbers decides the
            // match. A sum of 15 is looked up as "5".
            return curNumbers.IndexOf(hz.ToString()) > -1;
        }

        /// <summary>
        /// 获得不同数个数的随机数
        /// </summary>
        /// <param name="count">长度</param>
        /// <param name="numberCount">最大数</param>
        public static string GetRBTS(int count, int numberCount)
        {
            List<int> ls = new List<int>();
            // The pool is 1 to numberCount, and count distinct values are drawn from it, so count
            // must not exceed numberCount.
            for (int i = 1; i <= numberCount; i++)
            {
                ls.Add(i);
            }

            List<int> rs = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得不同数个数包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveBTS(int count, params int[] numbers)
        {
            List<int> ls = new List<int>();
            List<int> ns = new List<int>();//去重后数字
            // One pass does two jobs. For i from 1 to numbers.Length it adds i to the pool of
            // possible distinct counts, and for each i below the length it records numbers[i] in
            // ns if unseen. The loop runs to numbers.Length inclusive so that the largest count,
            // where every value differs, is in the pool.
            for (int i = 0; i <= numbers.Length; i++)
            {
                if (i > 0)
                {
                    ls.Add(i);
                }
                if (i < numbers.Length && !ns.Contains(numbers[i]))
                {
                    ns.Add(numbers[i]);
                }
            }

            List<int> rs = new List<int>();
            // The distinct count of the given numbers leads the result. For {2,2,5}, the pool is
            // 1,2,3 and ns holds 2 and 5, so 2 is forced and count − 1 more come from 1 and 3.
            ls.Remove(ns.Count);
            rs.Add(ns.Count);
            count--;
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得不同数个数不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotBTS(int count, params int[] numbers)
        {
            List<int> ls = new List<int>();
            List<int> ns = new List<int>();//去重后数字
            for (int i = 0; i <= numbers.Length; i++)
            {
                if (i > 0)
                {
                    ls.Add(i);
                }
                if (i < numbers.Length && !ns.Contains(numbers[i]))
                {
                    ns.Add(numbers[i]);
                }
            }

            List<int> rs = new List<int>();
            // Removing the distinct count leaves numbers.Length − 1 candidates, which limits
            // count. For {2,2,5}, only 1 and 3 can be returned.
            ls.Remove(ns.Count);
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断不同数个数是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">数字组成的数组</param>
        /// <returns></returns>
        public static bool IsBTS(string curNumbers, params int[] numbers)
        {
            // Collects the distinct values; their number is the property searched for. For {3,3,3}
            // it is 1, and for {1,2,6} it is 3.
            List<int> ls = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!ls.Contains(numbers[i]))
                {
                    ls.Add(numbers[i]);
                }
            }

            // Matched as a substring, so the count's digit appearing anywhere in curNumbers is
            // enough.
            return curNumbers.IndexOf(ls.Count.ToString()) > -1;
        }

        /// <summary>
        /// 获得单个数字的随机数
        /// </summary>
        /// <param name="count">数量</param>
        /// <param name="numberCount">最大数字</param>
        public static string GetRDSGS(int count, int numberCount)
        {
            List<int> ls = new List<int>();
            // The pool runs from 0 to numberCount inclusive, giving numberCount + 1 values,
            // because zero is a possible count.
            for (int i = 0; i <= numberCount; i++)
            {
                ls.Add(i);
            }

            List<int> rs = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得单双包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveDSGS(int count, params int[] numbers)
        {
            int baseSZ = 3;//单双位数基准
            List<int> ls = new List<int>();
            int dsNumber = 0;
            // Builds the pool 0 to numbers.Length of every possible count while counting the
            // numbers greater than baseSZ. For {1,4,6}, the pool is 0 to 3 and dsNumber is 2.
            for (int i = 0; i <= numbers.Length; i++)
            {
                ls.Add(i);
                if (i < numbers.Length && numbers[i] > baseSZ)
                {
                    dsNumber++;
                }
            }

            List<int> rs = new List<int>();
            // The computed count is moved from the pool to the head of the result, and count − 1
            // more counts follow.
            ls.Remove(dsNumber);
            rs.Add(dsNumber);
            count--;
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得单双不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotDSGS(int count, params int[] numbers)
        {
            int baseSZ = 3;//单双位数基准
            List<int> ls = new List<int>();
            int dsNumber = 0;
            for (int i = 0; i <= numbers.Length; i++)
            {
                ls.Add(i);
                if (i < numbers.Length && numbers[i] > baseSZ)
                {
                    dsNumber++;
                }
            }

            List<int> rs = new List<int>();
            // Excluding the computed count leaves numbers.Length candidates for count. For
            // {1,4,6}, the result is drawn from 0, 1 and 3.
            ls.Remove(dsNumber);
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断单双个数是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">3个数字组成的数组</param>
        /// <returns></returns>
        public static bool IsDSGS(string curNumbers, params int[] numbers)
        {
            int baseSZ = 3;//单双位数基准
            int dsNumber = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                // Uses the same strict test as the generators, so a 3 is not counted but a 4 is.
                if (numbers[i] > baseSZ)
                {
                    dsNumber++;
                }
            }
            return curNumbers.IndexOf(dsNumber.ToString()) > -1;
        }

        /// <summary>
        /// 获得跨度的随机数
        /// </summary>
        /// <param name="count">长度</param>
        public static string GetRKD(int count)
        {
            List<int> ls = new List<int>();
            // 0 to 5 covers every difference between two faces from 1 to 6.
            for (int i = 0; i <= 5; i++)
            {
                ls.Add(i);
            }

            List<int> rs = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rs.Count; i++)
            {
                sb.Append(rs[i].ToString() + ",");
            }
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获得跨度包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveKD(int count, int[] numbers)
        {
            // −1 marks a bound that is not set yet. The "< 0" checks make the first number
            // initialise both bounds, which works while values are never negative. With an empty
            // array, both bounds stay −1 and kd becomes 0.
            int minNumber = -1, maxNumber = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (minNumber < 0 || minNumber > numbers[i])
                {
                    minNumber = numbers[i];
                }
                if (maxNumber < 0 || maxNumber < numbers[i])
                {
                    maxNumber = numbers[i];
                }
            }
            // The span is the largest value minus the smallest; {2,5,3} gives 5 − 2 = 3.
            int kd = maxNumber - minNumber;

            // The pool is built without kd rather than having kd removed afterwards, so a kd
            // outside 0 to 5 leaves all six values in.
            List<int> ls = new List<int>();
            for (int i = 0; i <= 5; i++)
            {
                if (i != kd)
                {
                    ls.Add(i);
                }
            }

            List<int> rs = new List<int>();
            // kd is placed first and count − 1 others follow, so count 0 or 1 returns only kd.
            rs.Add(kd);
            for (int i = 0; i < count - 1; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i].ToString() + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得跨度不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotKD(int count, int[] numbers)
        {
            int minNumber = -1, maxNumber = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (minNumber < 0 || minNumber > numbers[i])
                {
                    minNumber = numbers[i];
                }
                if (maxNumber < 0 || maxNumber < numbers[i])
                {
                    maxNumber = numbers[i];
                }
            }
            int kd = maxNumber - minNumber;

            List<int> ls = new List<int>();
            for (int i = 0; i <= 5; i++)
            {
                if (i != kd)
                {
                    ls.Add(i);
                }
            }

            List<int> rs = new List<int>();
            // All count values come from the spans other than kd, five of them when kd lies in 0
            // to 5, so count can be at most 5.
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i].ToString() + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断跨度是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">3个数字组成的数组</param>
        /// <returns></returns>
        public static bool IsKD(string curNumbers, params int[] numbers)
        {
            int minNumber = -1, maxNumber = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (minNumber < 0 || minNumber > numbers[i])
                {
                    minNumber = numbers[i];
                }
                if (maxNumber < 0 || maxNumber < numbers[i])
                {
                    maxNumber = numbers[i];
                }
            }
            int kd = maxNumber - minNumber;
            // Spans are single digits, so a substring hit on the digit counts as a match.
            return curNumbers.IndexOf(kd.ToString()) > -1;
        }

        /// <summary>
        /// 获得连号个数的随机数
        /// </summary>
        /// <param name="count">长度</param>
        /// <param name="numberCount">总数0-(numberCount-1)</param>
        public static string GetRLHGS(int count, int numberCount)
        {
            List<int> ls = new List<int>();
            // The pool is 0 to numberCount − 1, and count distinct values are drawn from it.
            for (int i = 0; i < numberCount; i++)
            {
                ls.Add(i);
            }

            List<int> rs = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得连号个数包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveLHGS(int count, int[] numbers)
        {
            List<int> ls = new List<int>();
            // The pool of run counts runs from 0 to numbers.Length − 1, the most neighbouring
            // pairs an array of that length has.
            for (int i = 0; i < numbers.Length; i++)
            {
                ls.Add(i);
            }
            int lh = 0;
            // Counts neighbouring pairs, in the order given, that differ by exactly one in either
            // direction. Order matters: {1,2,3} gives 2, {1,3,2} gives 1 (only the pair 3,2), and
            // equal neighbours never count.
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (numbers[i] == numbers[i + 1] - 1 || numbers[i] - 1 == numbers[i + 1])
                {
                    lh++;
                }
            }

            List<int> rs = new List<int>();
            // The run count is forced first, and count − 1 others follow from the rest of the
            // pool.
            ls.Remove(lh);
            rs.Add(lh);
            count--;
            for (int i = 0; i < count; i++)
            {
                lh = ls[R.Next(0, ls.Count)];
                rs.Add(lh);
                ls.Remove(lh);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得连号个数不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotLHGS(int count, int[] numbers)
        {
            List<int> ls = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                ls.Add(i);
            }
            int lh = 0;
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (numbers[i] == numbers[i + 1] - 1 || numbers[i] - 1 == numbers[i + 1])
                {
                    lh++;
                }
            }

            List<int> rs = new List<int>();
            // Only the pool loses the run count, leaving numbers.Length − 1 candidates for count.
            ls.Remove(lh);
            for (int i = 0; i < count; i++)
            {
                lh = ls[R.Next(0, ls.Count)];
                rs.Add(lh);
                ls.Remove(lh);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断连号个数是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">3个数字组成的数组</param>
        /// <returns></returns>
        public static bool IsLHGS(string curNumbers, params int[] numbers)
        {
            int lh = 0;
            // Walks the numbers in the same order as the generators, because a reordered draw can
            // give a different count.
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                if (numbers[i] == numbers[i + 1] - 1 || numbers[i] - 1 == numbers[i + 1])
                {
                    lh++;
                }
            }
            // Substring test of the count's digit against curNumbers.
            return curNumbers.IndexOf(lh.ToString()) > -1;
        }

        /// <summary>
        /// 获得奇数个数的随机数
        /// </summary>
        /// <param name="count">长度</param>
        /// <param name="numberCount">总数0-numberCount</param>
        public static string GetRJSGS(int count, int numberCount)
        {
            List<int> ls = new List<int>();
            // The pool is 0 to numberCount inclusive, so numberCount + 1 values are available for
            // count.
            for (int i = 0; i <= numberCount; i++)
            {
                ls.Add(i);
            }

            List<int> rs = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得奇数个数包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveJSGS(int count, params int[] numbers)
        {
            List<int> ls = new List<int>();
            int jsNumber = 0;
            // Builds the pool 0 to numbers.Length of possible odd counts while counting the odd
            // numbers. {1,2,5} gives 2, out of a pool of 0 to 3.
            for (int i = 0; i <= numbers.Length; i++)
            {
                ls.Add(i);
                if (i < numbers.Length && numbers[i] % 2 > 0)
                {
                    jsNumber++;
                }
            }

            List<int> rs = new List<int>();
            // The odd count leads the result, and count − 1 more are drawn from the other counts.
            ls.Remove(jsNumber);
            rs.Add(jsNumber);
            count--;
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得奇数个数不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotJSGS(int count, params int[] numbers)
        {
            List<int> ls = new List<int>();
            int jsNumber = 0;
            for (int i = 0; i <= numbers.Length; i++)
            {
                ls.Add(i);
                if (i < numbers.Length && numbers[i] % 2 > 0)
                {
                    jsNumber++;
                }
            }

            List<int> rs = new List<int>();
            // Without the odd count, numbers.Length candidates remain for count.
            ls.Remove(jsNumber);
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断奇数个数是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">数字组成的数组</param>
        /// <returns></returns>
        public static bool IsJSGS(string curNumbers, params int[] numbers)
        {
            int jsNumber = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                // A value counts as odd when its remainder by 2 is positive, the same test the
                // generators use.
                if (numbers[i] % 2 > 0)
                {
                    jsNumber++;
                }
            }
            return curNumbers.IndexOf(jsNumber.ToString()) > -1;
        }

        /// <summary>
        /// 获得随机数
        /// </summary>
        /// <param name="count">长度</param>
        public static string GetRJiZhi(int count, bool isZDZ)
        {
            // Draws count distinct faces from 1 to 6 and returns them in ascending order. A count
            // above 6 empties the pool, and the draw throws.
            List<int> ls = new List<int>() { 1, 2, 3, 4, 5, 6 };
            List<int> rs = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="isZDZ">最大值或最小值</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> ls = new List<int>() { 1, 2, 3, 4, 5, 6 };
            // −1 marks an unset extreme, and the "zx < 0" test lets the first number set it. isZDZ
            // true keeps the largest value and false keeps the smallest, so {4,2,6} gives 6 or 2
            // respectively.
            int zx = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (zx < 0 || numbers[i] > zx)
                    {
                        zx = numbers[i];
                    }
                }
                else
                {
                    if (zx < 0 || numbers[i] < zx)
                    {
                        zx = numbers[i];
                    }
                }
            }
            List<int> rs = new List<int>();
            // The extreme is added and removed from the pool, then count − 1 other faces follow.
            // If numbers is empty, zx stays −1, Remove finds nothing, and −1 is returned alongside
            // the other values.
            rs.Add(zx);
            ls.Remove(zx);
            count--;
            for (int i = 0; i < count; i++)
            {
                zx = ls[R.Next(0, ls.Count)];
                rs.Add(zx);
                ls.Remove(zx);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i].ToString() + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="isZDZ">最大值或最小值</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> ls = new List<int>() { 1, 2, 3, 4, 5, 6 };
            int zx = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (zx < 0 || numbers[i] > zx)
                    {
                        zx = numbers[i];
                    }
                }
                else
                {
                    if (zx < 0 || numbers[i] < zx)
                    {
                        zx = numbers[i];
                    }
                }
            }
            List<int> rs = new List<int>();
            // The extreme is only removed, so the count faces come from the five others.
            ls.Remove(zx);
            for (int i = 0; i < count; i++)
            {
                zx = ls[R.Next(0, ls.Count)];
                rs.Add(zx);
                ls.Remove(zx);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i].ToString() + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断极值是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="isZDZ">最大值或最小值</param>
        /// <param name="numbers">数字组成的数组</param>
        /// <returns></returns>
        public static bool IsJiZhi(string curNumbers, bool isZDZ, params int[] numbers)
        {
            int zx = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (zx < 0 || numbers[i] > zx)
                    {
                        zx = numbers[i];
                    }
                }
                else
                {
                    if (zx < 0 || numbers[i] < zx)
                    {
                        zx = numbers[i];
                    }
                }
            }
            // Faces are single digits, so a substring search for the extreme decides the match.
            return curNumbers.IndexOf(zx.ToString()) > -1;
        }

        /// <summary>
        /// 判断当前投注单是否包含任一原始数字
        /// </summary>
        /// <param name="sourceNumbers">原始数字</param>
        /// <param name="numbers">当前投注单</param>
        public static bool IsBDWHave(int[] sourceNumbers, string numbers)
        {
            // Returns true at the first source number whose digits appear anywhere in numbers. An
            // empty sourceNumbers returns false.
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (numbers.IndexOf(sourceNumbers[i].ToString()) > -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 判断当前投注单是否全包含原始数字
        /// </summary>
        /// <param name="sourceNumbers">原始数字</param>
        /// <param name="numbers">当前投注单</param>
        public static bool IsZXHave(int[] sourceNumbers, string numbers)
        {
            // Every source number must appear; the first miss returns false, and an empty
            // sourceNumbers returns true. A repeated source value needs only one occurrence, so
            // {3,3} matches "1,3,5".
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (numbers.IndexOf(sourceNumbers[i].ToString()) == -1)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 判断当前投注单是否全包含原始数字
        /// </summary>
        /// <param name="sourceNumbers">原始数字</param>
        /// <param name="numbers">当前投注单</param>
        public static bool IsZ2Z6Have(int[] sourceNumbers, string numbers)
        {
            // The trailing comma makes the last entry end in "n," like the others, so the removal
            // below can find it. Unlike IsZXHave, each match consumes an entry: {3,3} fails
            // against "1,3,5" because the second 3 finds nothing once "3," is gone.
            numbers += ",";
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (numbers.IndexOf(sourceNumbers[i].ToString()) == -1)
                    return false;
                else
                {
                    // The first "n," is removed once n has matched, so that entry cannot satisfy a
                    // later check while a second n in the bet still can.
                    numbers = numbers.Remove(numbers.IndexOf(sourceNumbers[i] + ","), (sourceNumbers[i] + ",").Length);
                }
            }
            return true;
        }

        /// <summary>
        /// 包含指定数字的
        /// </summary>
        /// <param name="count">个数</param>
        /// <param name="rxCount">包含个数</param>
        /// <param name="number">原始数字</param>
        public static string GetHaveRX(int count, int rxCount, int[] number)
        {
            List<int> ls = new List<int>() { 1, 2, 3, 4, 5, 6 };
            List<int> rs = new List<int>();
            List<int> rsIndex = new List<int>();
            // Picks rxCount different positions of number rather than different values, so a value
            // repeated in number can appear twice in rs. An rxCount above number.Length can never
            // be met, and the loop would not end.
            while (rs.Count < rxCount)//原始数字中随机取出
            {
                int index = R.Next(0, number.Length);
                if (!rsIndex.Contains(index))
                {
                    rs.Add(number[index]);
                    rsIndex.Add(index);
                }
            }
            // Tops up with random faces from 1 to 6 not yet in rs until there are count entries.
            // If rxCount is already at least count, nothing is added and the result holds rxCount
            // entries.
            while (rs.Count < count)
            {
                int t = R.Next(1, 7);
                if (!rs.Contains(t))
                {
                    rs.Add(t);
                }
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i].ToString() + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 不包含指定数字的
        /// </summary>
        /// <param name="count">个数</param>
        /// <param name="rxCount">包含个数</param>
        /// <param name="number">原始数字</param>
        public static string GetNotRX(int count, int rxCount, int[] number)
        {
            List<int> rs = new List<int>();
            // Works on a copy, so number itself stays unchanged while faces are crossed off as
            // they are placed.
            List<int> tj = number.ToList();
            // Draws faces 1 to 6 until count distinct ones are held, so a count above 6 can never
            // be reached.
            while (rs.Count < count)
            {
                int t = R.Next(1, 7);
                if (!rs.Contains(t))
                {
                    if (tj.Contains(t))
                    {
                        // number.Length - tj.Count is how many dice rs already holds, and a face
                        // holds every die showing it. A face that would take that past rxCount - 1
                        // is skipped while other faces remain. For example, with rxCount 2 at most
                        // one die appears.
                        if (number.Length - tj.Count + tj.Count(p => p == t) > rxCount - 1 && rs.Count + tj.Distinct().Count() < 6) continue;
                        // Crosses off every copy of t at once, because one entry in the result
                        // covers every die showing that face.
                        tj.RemoveAll(p => p == t);
                    }
                    rs.Add(t);
                }
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i].ToString() + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断
        /// </summary>
        /// <param name="rxCount">包含个数</param>
        /// <param name="number">原始数字</param>
        /// <param name="numbers">当前投注单</param>
        public static bool IsRX(int rxCount, int[] number, string numbers)
        {
            List<int> jh = number.ToList();
            // rxCount is capped at 5, so asking for more matches than that still needs only five
            // hits.
            if (rxCount > 5) rxCount = 5;
            // Each source entry, repeats included, uses up one match when its digits appear
            // anywhere in numbers, and the loop stops once none are left. For rxCount 2, number
            // {1,4,6} and "1,2,3", only 1 hits, so one match remains and the result is false. A
            // starting rxCount of 0 or less returns true whatever numbers holds.
            for (int i = 0; i < jh.Count; i++)
            {
                if (numbers.IndexOf(jh[i].ToString()) > -1)
                {
                    rxCount--;
                    if (rxCount <= 0) break;
                }
            }
            return rxCount <= 0;
        }

        /// <summary>
        /// 获得和值余数的随机数
        /// </summary>
        /// <param name="count">数字个数</param>
        /// <param name="cs">除n余数</param>
        /// <returns></returns>
        public static string GetRHZYS(int count, int cs)
        {
            List<int> ls = new List<int>();
            // Remainders by cs run from 0 to cs − 1, so a cs of 0 or less gives an empty pool.
            for (int i = 0; i < cs; i++)
            {
                ls.Add(i);
            }

            List<int> rs = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得和值余数包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="cs">除n余数</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveHZYS(int count, int cs, int[] numbers)
        {
            List<int> ls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                ls.Add(i);
            }

            int znumber = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                znumber += numbers[i];
            }
            // Takes the sum's remainder by cs; {1,4,6} with cs 3 gives 11 % 3 = 2. A cs of 0
            // throws DivideByZeroException here.
            znumber = znumber % cs;

            List<int> rs = new List<int>();
            // The remainder leads, and count − 1 other remainders follow.
            ls.Remove(znumber);
            rs.Add(znumber);
            count--;
            for (int i = 0; i < count; i++)
            {
                znumber = ls[R.Next(0, ls.Count)];
                rs.Add(znumber);
                ls.Remove(znumber);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得和值余数不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="cs">除n余数</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotHZYS(int count, int cs, int[] numbers)
        {
            List<int> ls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                ls.Add(i);
            }

            int znumber = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                znumber += numbers[i];
            }
            znumber = znumber % cs;

            List<int> rs = new List<int>();
            // Only the remainder is excluded, leaving cs − 1 candidates for count.
            ls.Remove(znumber);
            for (int i = 0; i < count; i++)
            {
                znumber = ls[R.Next(0, ls.Count)];
                rs.Add(znumber);
                ls.Remove(znumber);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断和值余数是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">3位数字</param>
        /// <param name="cs">除n余数</param>
        /// <returns></returns>
        public static bool IsHZYS(string curNumbers, int cs, int[] numbers)
        {
            int znumber = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                znumber += numbers[i];
            }
            znumber = znumber % cs;
            // The remainder's text is searched for anywhere in curNumbers.
            return curNumbers.IndexOf(znumber.ToString()) > -1;
        }

        /// <summary>
        /// 获得大小的随机数
        /// </summary>
        /// <param name="count">长度</param>
        /// <param name="numberCount">数字个数：1，2，3个数字的大小</param>
        public static string GetRDXXT(int count, int numberCount)
        {
            List<string> ls = new List<string>();
            // The two label characters: index 0 is the small label and index 1 the big one. The
            // pattern methods below map values to them by that index.
            string dx = "小大";
            for (int i = 0; i < dx.Length; i++)
            {
                for (int j = 0; j < dx.Length; j++)
                {
                    // A numberCount below 3, including 1, yields the four two-character patterns;
                    // 3 or more yields the eight three-character ones.
                    if (numberCount < 3)
                    {
                        ls.Add(dx[i].ToString() + dx[j].ToString());
                    }
                    else
                    {
                        for (int k = 0; k < dx.Length; k++)
                        {
                            ls.Add(dx[i].ToString() + dx[j].ToString() + dx[k].ToString());
                        }
                    }
                }
            }

            List<string> rs = new List<string>();
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            // String patterns are sorted in descending order, unlike the numeric lists, which sort
            // ascending.
            rs = rs.OrderByDescending(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得大小包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveDXXT(int count, int[] numbers)
        {
            List<string> ls = new List<string>();
            string dx = "小大";
            for (int i = 0; i < dx.Length; i++)
            {
                for (int j = 0; j < dx.Length; j++)
                {
                    // The pattern length comes from numbers.Length: fewer than three numbers build
                    // pairs, otherwise triples.
                    if (numbers.Length < 3)
                    {
                        ls.Add(dx[i].ToString() + dx[j].ToString());
                    }
                    else
                    {
                        for (int k = 0; k < dx.Length; k++)
                        {
                            ls.Add(dx[i].ToString() + dx[j].ToString() + dx[k].ToString());
                        }
                    }
                }
            }
            string dd = "";
            // Maps each number to a label by threshold: 3 or below is small and above 3 is big.
            // {2,5,4} becomes small, big, big.
            for (int i = 0; i < numbers.Length; i++)
            {
                dd += numbers[i] <= 3 ? dx[0].ToString() : dx[1].ToString();
            }

            List<string> rs = new List<string>();
            // The given pattern is forced first. If its length matches no built pattern, as with
            // one number or more than three, Remove finds nothing and the pattern is still
            // returned with count − 1 others.
            ls.Remove(dd);
            rs.Add(dd);
            count--;
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderByDescending(p => p).ToList();

            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得大小不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotDXXT(int count, int[] numbers)
        {
            List<string> ls = new List<string>();
            string dx = "小大";
            for (int i = 0; i < dx.Length; i++)
            {
                for (int j = 0; j < dx.Length; j++)
                {
                    if (numbers.Length < 3)
                    {
                        ls.Add(dx[i].ToString() + dx[j].ToString());
                    }
                    else
                    {
                        for (int k = 0; k < dx.Length; k++)
                        {
                            ls.Add(dx[i].ToString() + dx[j].ToString() + dx[k].ToString());
                        }
                    }
                }
            }
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                dd += numbers[i] <= 3 ? dx[0].ToString() : dx[1].ToString();
            }

            List<string> rs = new List<string>();
            // Only the pool loses the pattern, so 3 pairs or 7 triples remain as the limit on
            // count.
            ls.Remove(dd);
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderByDescending(p => p).ToList();

            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断大小是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">3个数字组成的数组</param>
        /// <returns></returns>
        public static bool IsDXXT(string curNumbers, params int[] numbers)
        {
            string dx = "小大";
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                dd += numbers[i] <= 3 ? dx[0].ToString() : dx[1].ToString();
            }
            // Builds the draw's pattern with the same threshold and searches for it anywhere in
            // curNumbers.
            return curNumbers.IndexOf(dd) > -1;
        }

        /// <summary>
        /// 获得奇偶的随机数
        /// </summary>
        /// <param name="count">长度</param>
        /// <param name="numberCount">数字个数：1，2，3个数字的奇偶</param>
        public static string GetRJOXT(int count, int numberCount)
        {
            List<string> ls = new List<string>();
            // Index 0 is the odd label and index 1 the even one.
            string jo = "奇偶";
            for (int i = 0; i < jo.Length; i++)
            {
                for (int j = 0; j < jo.Length; j++)
                {
                    if (numberCount < 3)
                    {
                        ls.Add(jo[i].ToString() + jo[j].ToString());
                    }
                    else
                    {
                        for (int k = 0; k < jo.Length; k++)
                        {
                            ls.Add(jo[i].ToString() + jo[j].ToString() + jo[k].ToString());
                        }
                    }
                }
            }

            List<string> rs = new List<string>();
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderByDescending(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得奇偶包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveJOXT(int count, int[] numbers)
        {
            List<string> ls = new List<string>();
            string jo = "奇偶";
            for (int i = 0; i < jo.Length; i++)
            {
                for (int j = 0; j < jo.Length; j++)
                {
                    if (numbers.Length < 3)
                    {
                        ls.Add(jo[i].ToString() + jo[j].ToString());
                    }
                    else
                    {
                        for (int k = 0; k < jo.Length; k++)
                        {
                            ls.Add(jo[i].ToString() + jo[j].ToString() + jo[k].ToString());
                        }
                    }
                }
            }
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                // Odd numbers, whose remainder by 2 is above zero, take the first label; {1,2,5}
                // gives odd, even, odd.
                dd += numbers[i] % 2 > 0 ? jo[0].ToString() : jo[1].ToString();
            }

            List<string> rs = new List<string>();
            ls.Remove(dd);
            rs.Add(dd);
            count--;
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderByDescending(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得奇偶不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotJOXT(int count, int[] numbers)
        {
            List<string> ls = new List<string>();
            string jo = "奇偶";
            for (int i = 0; i < jo.Length; i++)
            {
                for (int j = 0; j < jo.Length; j++)
                {
                    if (numbers.Length < 3)
                    {
                        ls.Add(jo[i].ToString() + jo[j].ToString());
                    }
                    else
                    {
                        for (int k = 0; k < jo.Length; k++)
                        {
                            ls.Add(jo[i].ToString() + jo[j].ToString() + jo[k].ToString());
                        }
                    }
                }
            }
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                dd += numbers[i] % 2 > 0 ? jo[0].ToString() : jo[1].ToString();
            }

            List<string> rs = new List<string>();
            ls.Remove(dd);
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderByDescending(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断奇偶是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">3个数字组成的数组</param>
        /// <returns></returns>
        public static bool IsJOXT(string curNumbers, params int[] numbers)
        {
            string jo = "奇偶";
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                dd += numbers[i] % 2 > 0 ? jo[0].ToString() : jo[1].ToString();
            }
            // Uses the same mapping as the generators and searches for the result as a substring
            // of curNumbers.
            return curNumbers.IndexOf(dd) > -1;
        }

        /// <summary>
        /// 获得质合的随机数
        /// </summary>
        /// <param name="count">长度</param>
        /// <param name="numberCount">数字个数：1，2，3个数字的质合</param>
        public static string GetRZHXT(int count, int numberCount)
        {
            List<string> ls = new List<string>();
            // Index 0 labels the faces listed in "1,2,3,5", and index 1 labels every other face.
            string zh = "质合";
            for (int i = 0; i < zh.Length; i++)
            {
                for (int j = 0; j < zh.Length; j++)
                {
                    if (numberCount < 3)
                    {
                        ls.Add(zh[i].ToString() + zh[j].ToString());
                    }
                    else
                    {
                        for (int k = 0; k < zh.Length; k++)
                        {
                            ls.Add(zh[i].ToString() + zh[j].ToString() + zh[k].ToString());
                        }
                    }
                }
            }

            List<string> rs = new List<string>();
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderByDescending(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得质合包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveZHXT(int count, int[] numbers)
        {
            List<string> ls = new List<string>();
            string zh = "质合";
            for (int i = 0; i < zh.Length; i++)
            {
                for (int j = 0; j < zh.Length; j++)
                {
                    if (numbers.Length < 3)
                    {
                        ls.Add(zh[i].ToString() + zh[j].ToString());
                    }
                    else
                    {
                        for (int k = 0; k < zh.Length; k++)
                        {
                            ls.Add(zh[i].ToString() + zh[j].ToString() + zh[k].ToString());
                        }
                    }
                }
            }
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                // A face takes the first label when its digit occurs in "1,2,3,5", so 1, 2, 3 and
                // 5 map to index 0 while 4 and 6 map to index 1. {1,4,6} gives first, second,
                // second.
                dd += "1,2,3,5".IndexOf(numbers[i].ToString()) > -1 ? zh[0].ToString() : zh[1].ToString();
            }

            List<string> rs = new List<string>();
            ls.Remove(dd);
            rs.Add(dd);
            count--;
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderByDescending(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得质合不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotZHXT(int count, int[] numbers)
        {
            List<string> ls = new List<string>();
            string zh = "质合";
            for (int i = 0; i < zh.Length; i++)
            {
                for (int j = 0; j < zh.Length; j++)
                {
                    if (numbers.Length < 3)
                    {
                        ls.Add(zh[i].ToString() + zh[j].ToString());
                    }
                    else
                    {
                        for (int k = 0; k < zh.Length; k++)
                        {
                            ls.Add(zh[i].ToString() + zh[j].ToString() + zh[k].ToString());
                        }
                    }
                }
            }
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                dd += "1,2,3,5".IndexOf(numbers[i].ToString()) > -1 ? zh[0].ToString() : zh[1].ToString();
            }

            List<string> rs = new List<string>();
            ls.Remove(dd);
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderByDescending(p => p).ToList();

            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断质合是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">3个数字组成的数组</param>
        /// <returns></returns>
        public static bool IsZHXT(string curNumbers, params int[] numbers)
        {
            string zh = "质合";
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                dd += "1,2,3,5".IndexOf(numbers[i].ToString()) > -1 ? zh[0].ToString() : zh[1].ToString();
            }
            // Matched as a substring of curNumbers.
            return curNumbers.IndexOf(dd) > -1;
        }

        public static string GetRZ3Z6()
        {
            // Picks one of the two group labels with equal odds; the triple label is never
            // returned here.
            return "组三,组六".Split(',')[R.Next(0, 2)];
        }

        public static string GetHaveZ3Z6(int[] numbers)
        {
            List<int> rs = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!rs.Contains(numbers[i]))
                {
                    rs.Add(numbers[i]);
                }
            }
            // One distinct value (a triple) gives the triple label, the only one IsZ3Z6 matches for
            // it; two distinct values give group-three and three give group-six.
            if (rs.Count == 1)
                return "豹子";
            else
                if (rs.Count == 2)
                    return "组三";
                else
                    return "组六";
        }

        public static string GetNotZ3Z6(int[] numbers)
        {
            List<int> rs = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!rs.Contains(numbers[i]))
                {
                    rs.Add(numbers[i]);
                }
            }
            // For a triple, neither group label applies, so one is chosen at random. Otherwise the
            // label that does not fit the distinct count is returned: two distinct values give
            // group-six and three give group-three. An empty array has a distinct count of 0 and
            // falls into the last branch.
            if (rs.Count == 1)
                return GetRZ3Z6();
            else
                if (rs.Count == 2)
                    return "组六";
                else
                    return "组三";
        }

        public static bool IsZ3Z6(string curNumbers, params int[] numbers)
        {
            List<int> rs = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!rs.Contains(numbers[i]))
                {
                    rs.Add(numbers[i]);
                }
            }
            // Chooses the label from the distinct count exactly as GetHaveZ3Z6 does, then looks
            // for it in curNumbers.
            if (rs.Count == 1)
                return curNumbers.IndexOf("豹子") > -1;
            else
                if (rs.Count == 2)
                    return curNumbers.IndexOf("组三") > -1;
                else
                    return curNumbers.IndexOf("组六") > -1;
        }

        /// <summary>
        /// 获得以空格、空格、短横、空格隔开的特定个数的数字
        /// </summary>
        /// <param name="count">数字个数：如2个数字则传2</param>
        public static string GetHaveArrayNumbers(int count, params int[] number)
        {
            // Produces one group per given number, each holding count faces including that number.
            // Count 2 with {3,5} could give "1,3 - 5,6".
            StringBuilder sb = new StringBuilder();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    // Each group forces only its own number, so numbers forced in other groups may
                    // still appear in it.
                    sb.Append(GetHaveNumbers(count, number[i]) + " - ");
                }
            }
            return sb.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 获得以空格、空格、短横、空格隔开的特定个数的数字
        /// </summary>
        /// <param name="count">数字个数：如2个数字则传2</param>
        public static string GetNotArrayNumbers(int count, params int[] number)
        {
            int index = R.Next(0, number.Length);
            StringBuilder sb = new StringBuilder();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    // Each group leaves out only its own number, falling back as GetNotNumbers
                    // does when count is too large.
                    sb.Append(GetNotNumbers(count, number[i]) + " - ");
                }
            }
            return sb.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 判断当前投注单是否包含原始数字
        /// </summary>
        /// <param name="sourceNumbers">原始数字</param>
        /// <param name="numbers">当前投注单</param>
        public static bool IsDWHave(int[] sourceNumbers, string numbers)
        {
            // Splits the bet into position groups on '-', and the i-th source value is looked up
            // only in the i-th group. For "1,3 - 5,6", {3,6} matches but {5,6} does not, because 5
            // is not in the first group. The bet needs at least sourceNumbers.Length groups, or
            // ns[i] throws.
            string[] ns = numbers.Split('-');
            int num = 0;
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (ns[i].Trim().IndexOf(sourceNumbers[i].ToString()) > -1)
                {
                    num++;
                }
            }
            // True only when every position matched; an empty sourceNumbers gives 0 == 0 and
            // returns true.
            return num == sourceNumbers.Length;
        }

        /// <summary>
        /// 判断当前投注单是否不包含原始数字
        /// </summary>
        /// <param name="sourceNumbers">原始数字</param>
        /// <param name="numbers">当前投注单</param>
        public static bool IsDWNot(int[] sourceNumbers, string numbers)
        {
            string[] ns = numbers.Split('-');
            // Returns false at the first position whose group contains its source value, and true
            // when none does.
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (ns[i].Trim().IndexOf(sourceNumbers[i].ToString()) > -1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获得单选的随机数
        /// </summary>
        /// <param name="count">数字个数</param>
        /// <param name="numberCount">2为2位数，3为3位数</param>
        /// <returns></returns>
        public static string GetRDanXuan(int count, int numberCount)
        {
            // With R.Next's exclusive upper bound, the draws run from 11 to 66 or from 111 to 666.
            // Any numberCount other than 2 gets the three-digit range.
            int min = numberCount == 2 ? 11 : 111;
            int max = numberCount == 2 ? 67 : 667;
            List<int> rs = new List<int>();
            while (rs.Count < count)
            {
                int t = R.Next(min, max);
                // Rejects repeats and any number containing a 7, 8, 9 or 0, so every digit of a
                // kept number lies between 1 and 6. That leaves 36 two-digit or 216 three-digit
                // options; a larger count keeps the loop from ending.
                if (!rs.Contains(t) && t.ToString().IndexOf("7") <= -1 && t.ToString().IndexOf("8") <= -1 && t.ToString().IndexOf("9") <= -1 && t.ToString().IndexOf("0") <= -1)
                {
                    rs.Add(t);
                }
            }
            rs = rs.OrderBy(p => p).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rs.Count; i++)
            {
                // For numberCount 2 or 3, the kept values already have that many digits, so the
                // padding changes nothing.
                sb.Append(rs[i].ToString().PadLeft(numberCount, '0') + ",");
            }
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获得包含指定数字的随机数
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">指定的数字：指定且固定的位置必须是一个数</param>
        /// <returns></returns>
        public static string GetHaveDanXuan(int count, params int[] numbers)
        {
            int min = numbers.Length == 2 ? 11 : 111;
            int max = numbers.Length == 2 ? 67 : 667;
            List<int> rs = new List<int>();
            string ss = "";
            // Concatenates the digits in order, so {1,4,6} becomes "146" and then the integer 146.
            // An empty array gives an empty string, which Convert.ToInt32 rejects with a
            // FormatException.
            for (int i = 0; i < numbers.Length; i++)
            {
                ss += numbers[i];
            }
            // The given number is added without the digit filter; the loop's Contains check keeps
            // it from being drawn a second time.
            rs.Add(Convert.ToInt32(ss));
            while (rs.Count < count)
            {
                int t = R.Next(min, max);
                if (!rs.Contains(t) && t.ToString().IndexOf("7") <= -1 && t.ToString().IndexOf("8") <= -1 && t.ToString().IndexOf("9") <= -1 && t.ToString().IndexOf("0") <= -1)
                {
                    rs.Add(t);
                }
            }
            rs = rs.OrderBy(p => p).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rs.Count; i++)
            {
                // Padding to numbers.Length restores a leading zero, so {0,5}, stored as 5, prints
                // as "05".
                sb.Append(rs[i].ToString().PadLeft(numbers.Length, '0') + ",");
            }
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获得不包含指定数字的随机数
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">指定的数字：指定且固定的位置不能是该数</param>
        /// <returns></returns>
        public static string GetNotDanXuan(int count, params int[] numbers)
        {
            int min = numbers.Length == 2 ? 11 : 111;
            int max = numbers.Length == 2 ? 67 : 667;
            List<int> rs = new List<int>();
            string ss = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                ss += numbers[i];
            }
            int rss = Convert.ToInt32(ss);
            while (rs.Count < count)
            {
                int t = R.Next(min, max);
                // Applies the same filter as GetRDanXuan plus t != rss, so the given number never
                // appears.
                if (!rs.Contains(t) && t != rss && t.ToString().IndexOf("7") <= -1 && t.ToString().IndexOf("8") <= -1 && t.ToString().IndexOf("9") <= -1 && t.ToString().IndexOf("0") <= -1)
                {
                    rs.Add(t);
                }
            }
            rs = rs.OrderBy(p => p).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rs.Count; i++)
            {
                sb.Append(rs[i].ToString().PadLeft(numbers.Length, '0') + ",");
            }
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 判断指定数字是否存在于数组中
        /// </summary>
        /// <param name="dx">例如：0,1,2</param>
        public static bool IsDanXuan(string dx, params int[] numbers)
        {
            string ss = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                ss += numbers[i];
            }
            // Wrapping both sides in commas makes only whole entries match. "14" is not found in
            // "146,255" because ",14," does not occur in ",146,255,".
            return ("," + dx + ",").IndexOf("," + ss + ",") > -1;
        }

        /// <summary>
        /// 获得012路的随机数
        /// </summary>
        /// <param name="count">数字个数</param>
        /// <param name="numberCount">2为2位数，3为3位数</param>
        /// <returns></returns>
        public static string GetRDX012(int count, int numberCount)
        {
            List<string> ls = new List<string>();
            // Builds every two- or three-digit string of remainders 0, 1 and 2 (9 pairs or 27
            // triples), chosen by numberCount as in the pattern generators.
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (numberCount < 3)
                    {
                        ls.Add(i.ToString() + j.ToString());
                    }
                    else
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            ls.Add(i.ToString() + j.ToString() + k.ToString());
                        }
                    }
                }
            }

            List<string> rs = new List<string>();
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="numbers">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveDX012(int count, params int[] numbers)
        {
            List<string> ls = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (numbers.Length < 3)
                    {
                        ls.Add(i.ToString() + j.ToString());
                    }
                    else
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            ls.Add(i.ToString() + j.ToString() + k.ToString());
                        }
                    }
                }
            }
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                // Each number contributes its remainder by 3 as a digit; {1,4,6} gives "110".
                dd += numbers[i] % 3;
            }

            List<string> rs = new List<string>();
            // The remainder pattern is forced first, and count − 1 others follow.
            ls.Remove(dd);
            rs.Add(dd);
            count--;
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="numbers">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotDX012(int count, params int[] numbers)
        {
            List<string> ls = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (numbers.Length < 3)
                    {
                        ls.Add(i.ToString() + j.ToString());
                    }
                    else
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            ls.Add(i.ToString() + j.ToString() + k.ToString());
                        }
                    }
                }
            }
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                dd += numbers[i] % 3;
            }

            List<string> rs = new List<string>();
            ls.Remove(dd);
            for (int i = 0; i < count; i++)
            {
                string t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断012路是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="numbers">数字组成的数组</param>
        /// <returns></returns>
        public static bool IsDX012(string curNumbers, params int[] numbers)
        {
            string dd = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                dd += numbers[i] % 3;
            }
            // The pattern is searched for as a substring of curNumbers.
            return curNumbers.IndexOf(dd) > -1;
        }

        /// <summary>
        /// 获得大小的随机数
        /// </summary>
        public static string GetRSize()
        {
            // Returns one of the two labels with equal odds.
            return "大小"[R.Next(0, 2)].ToString();
        }

        public static string GetHaveSize(int number, int min)
        {
            // Only values strictly above min are big. A value equal to min is small, so 10 with
            // min 10 gives the small label.
            return number > min ? "大" : "小";
        }

        public static string GetNotSize(int number, int min)
        {
            // Returns the label GetHaveSize would not.
            return number > min ? "小" : "大";
        }

        public static bool IsSize(int number, int min, string size)
        {
            // Uses the same boundary as GetHaveSize, written as "<= min" for small.
            return size.IndexOf(number <= min ? "小" : "大") > -1;
        }

        /// <summary>
        /// 获得奇偶的随机数
        /// </summary>
        public static string GetRJO()
        {
            return "奇偶"[R.Next(0, 2)].ToString();
        }

        public static string GetHaveJO(int number)
        {
            // A remainder by 2 of zero or below gives the even label and anything else the odd
            // one, so 7 gives odd.
            return number % 2 <= 0 ? "偶" : "奇";
        }

        public static string GetNotJO(int number)
        {
            return number % 2 <= 0 ? "奇" : "偶";
        }

        public static bool IsJO(int number, string jo)
        {
            // Searches jo for the number's odd or even label.
            return jo.IndexOf(number % 2 > 0 ? "奇" : "偶") > -1;
        }

        /// <summary>
        /// 获得质合的随机数
        /// </summary>
        public static string GetRZH()
        {
            return "质合"[R.Next(0, 2)].ToString();
        }

        public static string GetHaveZH(int number)
        {
            // The substring test against "1,2,3,5" gives 1, 2, 3 and 5 the first label and every
            // other face the second.
            return "1,2,3,5".IndexOf(number.ToString()) > -1 ? "质" : "合";
        }

        public static string GetNotZH(int number)
        {
            // Inverts GetHaveZH's choice.
            return "1,2,3,5".IndexOf(number.ToString()) <= -1 ? "质" : "合";
        }

        public static bool IsZH(int number, string zh)
        {
            return zh.IndexOf("1,2,3,5".IndexOf(number.ToString()) > -1 ? "质" : "合") > -1;
        }

        public static string GetR012(int count)
        {
            List<int> zh = new List<int>() { 0, 1, 2 };
            List<int> rs = new List<int>();
            // Draws remainders 0 to 2 and keeps only new ones until count are held. The list is
            // not sorted, so its order follows the draws. A count above 3 cannot be met, and the
            // loop would not end.
            while (rs.Count < count)
            {
                int t = zh[R.Next(0, zh.Count)];
                if (!rs.Contains(t))
                {
                    rs.Add(t);
                }
            }
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        public static string GetHave012(int count, int number)
        {
            List<int> zh = new List<int>() { 0, 1, 2 };
            number = number % 3;
            // With count 1 or less, only the number's remainder is returned. Otherwise the result
            // has exactly two entries, a random other remainder followed by the number's own,
            // whatever count is: 7 with count 3 gives "0,1" or "2,1".
            if (count <= 1) return number.ToString();
            zh.Remove(number);
            return zh[R.Next(0, zh.Count)] + "," + number;
        }

        public static string GetNot012(int count, int number)
        {
            List<int> zh = new List<int>() { 0, 1, 2 };
            number = number % 3;
            // The number's remainder is removed, leaving two others, so count can be at most 2;
            // the result keeps draw order.
            zh.Remove(number);
            string rs = "";
            for (int i = 0; i < count; i++)
            {
                int t = zh[R.Next(0, zh.Count)];
                rs += t + ",";
                zh.Remove(t);
            }
            return rs.TrimEnd(',');
        }

        public static bool Is012(int number, string _012)
        {
            // Reduces the number to its remainder by 3 before a substring search in _012.
            number = number % 3;
            return _012.IndexOf(number.ToString()) > -1;
        }

        /// <summary>
        /// 获得余数的随机数
        /// </summary>
        /// <param name="count">数字个数</param>
        /// <param name="cs">除n余数</param>
        /// <returns></returns>
        public static string GetRYS(int count, int cs)
        {
            List<int> ls = new List<int>();
            // The pool holds the remainders 0 to cs − 1, and count distinct ones are drawn from
            // it.
            for (int i = 0; i < cs; i++)
            {
                ls.Add(i);
            }

            List<int> rs = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int t = ls[R.Next(0, ls.Count)];
                rs.Add(t);
                ls.Remove(t);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得包含数字的
        /// </summary>
        /// <param name="count">数字个数：包含的数字会算入个数内</param>
        /// <param name="cs">除n余数</param>
        /// <param name="number">原始数字：包含的数字</param>
        /// <returns></returns>
        public static string GetHaveYS(int count, int cs, int number)
        {
            List<int> ls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                ls.Add(i);
            }

            // Reduces the number to its remainder by cs; 17 with cs 5 gives 2. A cs of 0 throws
            // DivideByZeroException.
            number = number % cs;
            List<int> rs = new List<int>();
            // The remainder leads, and count − 1 other remainders follow.
            ls.Remove(number);
            rs.Add(number);
            count--;
            for (int i = 0; i < count; i++)
            {
                number = ls[R.Next(0, ls.Count)];
                rs.Add(number);
                ls.Remove(number);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 获得不包含数字的
        /// </summary>
        /// <param name="count">数字个数：不包含的数字无需算入个数内</param>
        /// <param name="cs">除n余数</param>
        /// <param name="number">原始数字：不包含的数字</param>
        /// <returns></returns>
        public static string GetNotYS(int count, int cs, int number)
        {
            List<int> ls = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                ls.Add(i);
            }

            number = number % cs;
            List<int> rs = new List<int>();
            // Only the remainder is excluded, leaving cs − 1 candidates for count.
            ls.Remove(number);
            for (int i = 0; i < count; i++)
            {
                number = ls[R.Next(0, ls.Count)];
                rs.Add(number);
                ls.Remove(number);
            }
            rs = rs.OrderBy(p => p).ToList();
            string tt = "";
            for (int i = 0; i < rs.Count; i++)
            {
                tt += rs[i] + ",";
            }
            return tt.TrimEnd(',');
        }

        /// <summary>
        /// 判断余数是否在curNumbers字符串中
        /// </summary>
        /// <param name="curNumbers">待判断包含字符串</param>
        /// <param name="cs">除n余数</param>
        /// <param name="number">原始数字(包含的数字)</param>
        /// <returns></returns>
        public static bool IsYS(string curNumbers, int cs, int number)
        {
            number = number % cs;
            // The remainder's text is searched for anywhere in curNumbers.
            return curNumbers.IndexOf(number.ToString()) > -1;
        }
    }
}
