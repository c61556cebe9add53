/*
 * Builds comma-joined strings of values drawn at random with the shared static Random R, and
 * checks whether values taken from a set of drawn numbers appear in such strings. The pool is the
 * numbers 1 to 10, or derived values such as parity, size, remainder by 3, counts, sum, sum tail
 * or span. Most categories come as a group of methods: a GetR method picks values at random, a
 * GetHave method puts the value derived from the given numbers into the result, a GetNot method
 * keeps it out, and an Is method reports whether it is present. Each pick is removed from a
 * working list, so a result holds no repeated values, and most results are sorted ascending before
 * they are joined. The methods share no state except R and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace L.BrineLor.PK10.Classes
{
    /// <summary>
    /// 北京赛车/幸运飞艇开奖
    /// </summary>
    public class Numbers
    {
        /// <summary>
        /// 随机
        /// </summary>
        public static readonly Random R = new Random();

        /// <summary>
        /// 生成10个球开奖
        /// </summary>
        /// <param name="count">长度</param>
        /// <returns>开奖结果</returns>
        public static string GetNumbers(int count)
        {
            // Passes no forced numbers, so the params array arrives empty and all count numbers
            // are picked at random. They are sorted and padded, so count 3 might give "02,06,09".
            // Count must be 0 to 10, or the pool runs out.
            return GetHaveNumbers(count);
        }

        /// <summary>
        /// 生成多场次开奖结果
        /// </summary>
        /// <param name="count">每个场次的长度</param>
        /// <param name="numberCount">场次数量</param>
        /// <returns>开奖结果</returns>
        public static string GetArrayNumbers(int count, int numberCount)
        {
            // Each draw is independent, so the same number can appear in several draws, but never
            // twice within one draw.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < numberCount; i++)
            {
                // The separator is appended after every draw, which leaves a trailing " - " for
                // the next line to strip.
                sb.Append(GetNumbers(count) + " - ");
            }

            // For two draws the text "02,05 - 01,07 - " loses its outer spaces, then the final
            // '-', then the space left before it, giving "02,05 - 01,07". With numberCount 0 the
            // result is an empty string.
            return sb.ToString().Trim().TrimEnd('-').Trim();
        }

        /// <summary>
        /// 开奖出现[number]中的多少个数
        /// </summary>
        /// <param name="count">长度</param>
        /// <param name="number">出现的号码数组</param>
        /// <returns>开奖结果</returns>
        public static string GetHaveNumbers(int count, params int[] number)
        {
            // Working pool. Forced and random picks are removed from it, so no value can be
            // returned twice.
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            List<int> retval = new List<int>();
            // A null array is reached only when a caller passes null explicitly. An argument list
            // left out gives an empty array.
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    int n = number[i];
                    // Values outside 1 to 10, and repeats of a value already taken, fail this test
                    // and are skipped without reducing count.
                    if (array.Contains(n))
                    {
                        array.Remove(n);
                        retval.Add(n);
                        // count now tracks how many more numbers are still needed. It goes
                        // negative when more valid forced numbers are given than count allows.
                        count--;
                    }
                }
            }

            // Fills the remaining slots with distinct random numbers. Forced plus random picks
            // must not exceed 10, or R.Next(0, 0) returns 0 and indexing the empty pool throws.
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    int temp = array[R.Next(0, array.Count)];
                    retval.Add(temp);
                    array.Remove(temp);
                }
            }

            // Sorting happens before the trim below, so the result is in ascending order whether
            // or not any entries are removed.
            retval = retval.OrderBy(p => p).ToList();

            // With count 2 and number {3, 5, 8}, count ends at -1, the list holds 3, 5 and 8, and
            // one of them is removed at random, giving for example "03,08". The result therefore
            // holds count entries, all of them taken from the forced set.
            if (count < 0)
            {
                for (int i = count; i < 0; i++)
                {
                    retval.RemoveAt(R.Next(0, retval.Count));
                }
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retval.Count; i++)
            {
                // PadLeft gives two-digit entries such as "07", which the substring searches in
                // the Is methods depend on.
                sb.Append(retval[i].ToString().PadLeft(2, '0') + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 开奖不出现[number]中的多少个数
        /// </summary>
        /// <param name="count">长度</param>
        /// <param name="number">出现的号码数组</param>
        /// <returns>开奖结果</returns>
        public static string GetNotNumbers(int count, params int[] number)
        {
            // The same pool as GetHaveNumbers, but the listed numbers are only removed here and
            // never added to the result.
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            List<int> retval = new List<int>();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    // Values outside 1 to 10, and duplicates, are ignored because Contains fails
                    // for them.
                    if (array.Contains(number[i]))
                    {
                        array.Remove(number[i]);
                    }
                }
            }

            // With count 3 and number {1, 2}, three distinct numbers are picked from 3 to 10.
            // count must not exceed the size of the remaining pool.
            for (int i = 0; i < count; i++)
            {
                int temp = array[R.Next(0, array.Count)];
                retval.Add(temp);
                array.Remove(temp);
            }

            // Sorted ascending, as in GetHaveNumbers, so both methods produce the same format.
            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i].ToString().PadLeft(2, '0') + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 搜索指定位置的号码中是否有重复号码
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="ld">数据</param>
        /// <returns>搜索结果</returns>
        public static int IsSearchZ2Z6(string key, LotteryData ld)
        {
            // key selects zero-based positions in the comma-split OpenCode. Only the five keys
            // below are handled. Any other key leaves array null, and the loop then throws.
            List<int> array = null;
            if (key == "H2Z2")
            {
                array = new List<int>
                {
                    3, 4
                };
            }
            else if (key == "H3Z6")
            {
                array = new List<int>
                {
                    2, 3, 4
                };
            }
            else if (key == "Q2Z2")
            {
                array = new List<int>
                {
                    0, 1
                };
            }
            else if (key == "Q3Z6")
            {
                array = new List<int>
                {
                    0, 1, 2
                };
            }
            else if (key == "Z3Z6")
            {
                array = new List<int>
                {
                    1, 2, 3
                };
            }

            // OpenCode must have enough comma-separated entries to reach the highest index the key
            // selects; "H2Z2" and "H3Z6" need at least five.
            string[] nums = ld.OpenCode.Split(',');
            List<int> haved = new List<int>();
            // Returns 0 as soon as a value repeats among the selected positions. With OpenCode
            // "05,03,05,..." and key "Q3Z6", positions 0, 1 and 2 give 5, 3, 5, so the third read
            // returns 0.
            for (int i = 0; i < array.Count; i++)
            {
                int n = Convert.ToInt32(nums[array[i]]);
                if (haved.Contains(n))
                {
                    return 0;
                }

                haved.Add(n);
            }

            // -1 means every selected position held a different value.
            return -1;
        }

        /// <summary>
        /// 搜索是否存在于小数据中
        /// </summary>
        /// <param name="sourceNumbers">数据</param>
        /// <param name="numbers">小数据</param>
        /// <returns>搜索结果</returns>
        public static bool IsBDWHave(int[] sourceNumbers, string numbers)
        {
            // True as soon as any source number, padded to two digits, appears anywhere in
            // numbers. {4, 9} against "01,04,07" is true because "04" is found. An empty source
            // array gives false.
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                int n = sourceNumbers[i];
                if (numbers.IndexOf(n.ToString().PadLeft(2, '0')) > -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 正选时判断是否完全存在数字中，不存在小数据中只判断用，不需要实际存在数据中，也就是交集
        /// </summary>
        /// <param name="sourceNumbers">数据</param>
        /// <param name="numbers">搜索数字</param>
        /// <returns>搜索结果</returns>
        public static bool IsZXHave(int[] sourceNumbers, string numbers)
        {
            // The reverse of IsBDWHave: false on the first source number not found. {4, 7} against
            // "01,04,07" is true, and an empty source array gives true.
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
        /// 正选时判断是否完全存在数字中，不存在小数据中只判断用，不需要实际存在数据中，也就是交集
        /// </summary>
        /// <param name="sourceNumbers">数据</param>
        /// <param name="numbers">搜索数字</param>
        /// <returns>搜索结果</returns>
        public static bool IsZ2Z6Have(int[] sourceNumbers, string numbers)
        {
            // The trailing comma gives the last entry the same "xx," shape as the others, so the
            // Replace below can remove it too.
            numbers += ",";
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                // Replace below drops every copy of an entry at once. A source number listed twice
                // therefore fails on its second use: {5, 5} against "05,05" removes both copies on
                // the first pass and then returns false.
                if (numbers.IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) == -1)
                {
                    return false;
                }

                // Each matched number is consumed. The removal text is padded as in the search, so
                // "07," is removed whole and no stray digit is left to join the next entry.
                numbers = numbers.Replace(sourceNumbers[i].ToString().PadLeft(2, '0') + ",", "");
            }

            // Reached only when every source number was found in turn, or when the source array is
            // empty.
            return true;
        }
        #region 单双

        /// <summary>
        /// 随机获取一个单双
        /// </summary>
        /// <returns>单双结果</returns>
        public static string GetRMono()
        {
            // R.Next(0, 2) yields 0 or 1, which indexes one of the two characters with equal
            // chance.
            return "单双"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 生成[number]的单双值
        /// </summary>
        /// <param name="number">单双</param>
        /// <returns>单双值</returns>
        public static string GetHaveMono(int number)
        {
            // Positive odd numbers give remainder 1 and take the first value. A negative odd
            // number gives remainder -1 in C#, so it falls through to the second value.
            if (number % 2 == 1)
            {
                return "单";
            }

            return "双";
        }

        /// <summary>
        /// 生成不是[number]的单双值
        /// </summary>
        /// <param name="number">单双</param>
        /// <returns>单双值</returns>
        public static string GetNotMono(int number)
        {
            // The exact inverse of GetHaveMono, using the same remainder test, so the two never
            // return the same value for one number.
            if (number % 2 == 1)
            {
                return "双";
            }

            return "单";
        }

        /// <summary>
        /// 判断[number]是否属于单双值中
        /// </summary>
        /// <param name="number">单双</param>
        /// <param name="mono">单双值</param>
        /// <returns>搜索结果</returns>
        public static bool IsMono(int number, string mono)
        {
            // Uses the same odd test as GetHaveMono, so IsMono(n, GetHaveMono(n)) is true and
            // IsMono(n, GetNotMono(n)) is false.
            string s = number % 2 == 1 ? "单" : "双";
            // mono may hold both values, for example "单双", and then every number matches.
            return mono.IndexOf(s) > -1;
        }
        #endregion

        #region 大小

        /// <summary>
        /// 随机获取一个大小
        /// </summary>
        /// <returns>大小结果</returns>
        public static string GetRSize()
        {
            // Same equal-chance pick as GetRMono, over the two size characters.
            return "大小"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 生成[number]的大小值
        /// </summary>
        /// <param name="number">大小</param>
        /// <param name="min">中间值</param>
        /// <returns>大小值</returns>
        public static string GetHaveSize(int number, int min)
        {
            // Strictly greater than min is the first value. With min 5, the number 6 returns the
            // first value and 5 returns the second, so min itself counts as the lower side.
            if (number > min)
            {
                return "大";
            }

            return "小";
        }

        /// <summary>
        /// 生成不是[number]的大小值
        /// </summary>
        /// <param name="number">大小</param>
        /// <param name="min">中间值</param>
        /// <returns>大小值</returns>
        public static string GetNotSize(int number, int min)
        {
            // Inverse of GetHaveSize with the same boundary, so a number equal to min returns the
            // first value here.
            if (number > min)
            {
                return "小";
            }

            return "大";
        }
        
        /// <summary>
        /// 判断[number]是否属于大小值中
        /// </summary>
        /// <param name="number">大小</param>
        /// <param name="min">中间值</param>
        /// <param name="size">大小值</param>
        /// <returns>搜索结果</returns>
        public static bool IsSize(int number, int min, string size)
        {
            // number <= min is the same split as GetHaveSize written the other way round, so the
            // Have result always passes this check and the Not result never does.
            string s = number <= min ? "小" : "大";
            return size.IndexOf(s) > -1;
        }
        #endregion

        #region 012

        /// <summary>
        /// 生成012个数
        /// </summary>
        /// <param name="count">012个数</param>
        /// <returns>012值</returns>
        public static string GetR012(int count)
        {
            List<int> array = new List<int>
            {
                0, 1, 2
            };

            List<int> retval = new List<int>();
            // Picks are rejected until count distinct values are collected. Since only 0, 1 and 2
            // exist, a count above 3 keeps the loop running forever.
            while (retval.Count < count)
            {
                int i = array[R.Next(0, array.Count)];
                if (!retval.Contains(i))
                {
                    retval.Add(i);
                }
            }

            string backString = string.Empty;
            for (int i = 0; i < retval.Count; i++)
            {
                // Values keep the order they were drawn in and are not sorted or padded, so count
                // 2 may give "2,0".
                backString += retval[i] + ",";
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 生成多少个[number]的012值
        /// </summary>
        /// <param name="count">012个数</param>
        /// <param name="number">出现的数字</param>
        /// <returns>012值</returns>
        public static string GetHave012(int count, int number)
        {
            List<int> array = new List<int>
            {
                0, 1, 2
            };

            // Reduces number to its remainder by 3, so 7 becomes 1.
            number %= 3;
            if (count <= 1)
            {
                // A count of 0 or 1 returns the remainder alone.
                return number.ToString();
            }

            array.Remove(number);
            // Any count of 2 or more yields exactly two values, the random one first. For number
            // 7, the 1 is removed and 0 or 2 is drawn, giving for example "2,1".
            return array[R.Next(0, array.Count)] + "," + number;
        }

        /// <summary>
        /// 生成多少个不是[number]的012值
        /// </summary>
        /// <param name="count">012个数</param>
        /// <param name="number">出现的数字</param>
        /// <returns>012值</returns>
        public static string GetNot012(int count, int number)
        {
            List<int> array = new List<int>
            {
                0, 1, 2
            };

            number %= 3;
            // Only the two other remainders are left. Number 4 (remainder 1) leaves 0 and 2.
            array.Remove(number);
            string backString = string.Empty;
            // Each pick is removed, so count may be 0 to 2. A higher count indexes an empty list
            // and throws.
            for (int i = 0; i < count; i++)
            {
                int o = array[R.Next(0, array.Count)];
                backString += o + ",";
                array.Remove(o);
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 判断[number]是否在012当中
        /// </summary>
        /// <param name="number">012数字</param>
        /// <param name="_012">012值</param>
        /// <returns>搜索结果</returns>
        public static bool Is012(int number, string _012)
        {
            // Looks for the remainder's single digit anywhere in _012, so 8 (remainder 2) matches
            // "0,2".
            return _012.IndexOf((number % 3).ToString()) > -1;
        }
        #endregion

        #region 质合

        /// <summary>
        /// 生成质合
        /// </summary>
        /// <returns>质合值</returns>
        public static string GetRZhiHe()
        {
            // Same equal-chance pick as GetRMono, over the two characters of this pair.
            return "质合"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 生成返回[number]质合
        /// </summary>
        /// <param name="number">出现的数字</param>
        /// <returns>质合值</returns>
        public static string GetHaveZhiHe(int number)
        {
            // The padded number is searched in a fixed comma-wrapped list, so 7 ("07") gives the
            // first value and 4 ("04") gives the second. 1 is in the list, and 0 or 10 are not.
            string zhiNumbers = ",01,02,03,05,07,";
            if (zhiNumbers.IndexOf(number.ToString().PadLeft(2, '0')) > -1)
            {
                return "质";
            }
            else
            {
                return "合";
            }
        }

        /// <summary>
        /// 生成返回不是[number]的质合
        /// </summary>
        /// <param name="number">出现的数字</param>
        /// <returns>质合值</returns>
        public static string GetNotZhiHe(int number)
        {
            // Inverse of GetHaveZhiHe, using the same list.
            string zhiNumbers = ",01,02,03,05,07,";
            if (zhiNumbers.IndexOf(number.ToString().PadLeft(2, '0')) > -1)
            {
                return "合";
            }
            else
            {
                return "质";
            }
        }

        /// <summary>
        /// 判断是否是质合[zh]中
        /// </summary>
        /// <param name="number">出现的数字</param>
        /// <param name="zh">质合值</param>
        /// <returns>搜索结果</returns>
        public static bool IsZhiHe(int number, string zh)
        {
            // Same list and test as GetHaveZhiHe, so the Have result always passes and the Not
            // result never does.
            string z = ",01,02,03,05,07,".IndexOf(number.ToString().PadLeft(2, '0')) > -1 ? "质" : "合";
            return zh.IndexOf(z) > -1;
        }
        #endregion

        #region 龙虎

        /// <summary>
        /// 获取一个龙虎
        /// </summary>
        /// <returns>龙虎值</returns>
        public static string GetRLong()
        {
            // Same equal-chance pick as GetRMono, over the two characters of this pair.
            return "龙虎"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 获取返回[number]的龙虎值
        /// </summary>
        /// <param name="numbers">出现的数字</param>
        /// <returns>龙虎值</returns>
        public static string GetHaveLong(params int[] numbers)
        {
            // Only the first two numbers are compared, and at least two are required. A tie goes
            // to the second value, so {4, 4} and {3, 8} both return it, while {8, 3} returns the
            // first.
            if (numbers[0] <= numbers[1])
            {
                return "虎";
            }

            return "龙";
        }

        /// <summary>
        /// 获取返回不是[number]的龙虎值
        /// </summary>
        /// <param name="numbers">出现的数字</param>
        /// <returns>龙虎值</returns>
        public static string GetNotLong(params int[] numbers)
        {
            // Inverse of GetHaveLong with the same tie rule.
            if (numbers[0] <= numbers[1])
            {
                return "龙";
            }

            return "虎";
        }

        /// <summary>
        /// 判断是否在龙虎[l]中
        /// </summary>
        /// <param name="l">龙虎值</param>
        /// <param name="numbers">出现的数字</param>
        /// <returns>搜索结果</returns>
        public static bool IsLong(string l, params int[] numbers)
        {
            // numbers[0] > numbers[1] is the same split as GetHaveLong, so ties also map to the
            // second value here.
            string numberString = numbers[0] > numbers[1] ? "龙" : "虎";
            return l.IndexOf(numberString) > -1;
        }
        #endregion

        #region 定位胆

        /// <summary>
        /// 获取定位胆存在
        /// </summary>
        /// <param name="numbers">出现的数字</param>
        /// <returns>定位胆值</returns>
        public static string GetHavePX(int[] numbers)
        {
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            List<int> retval = new List<int>();
            // One random position keeps its drawn number, and that number is removed from the pool
            // so it cannot appear again at another position.
            int index = R.Next(0, numbers.Length);
            array.Remove(numbers[index]);
            // The result is positional and has the same length as numbers. With {3, 8, 1} and
            // index 1 it could be "06,08,02". Other positions are random and may match their own
            // drawn number by chance.
            for (int i = 0; i < numbers.Length; i++)
            {
                if (i == index)
                {
                    retval.Add(numbers[i]);
                    continue;
                }

                // Picks for the other positions are drawn without replacement from the nine
                // numbers left.
                int ti = R.Next(0, array.Count);
                retval.Add(array[ti]);
                array.RemoveAt(ti);
            }

            string backString = string.Empty;
            for (int i = 0; i < retval.Count; i++)
            {
                backString += retval[i].ToString().PadLeft(2, '0') + ",";
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 获取定位胆不存在
        /// </summary>
        /// <param name="numbers">出现的数字</param>
        /// <returns>定位胆值</returns>
        public static string GetNotPX(int[] numbers)
        {
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            List<int> retval = new List<int>();
            // Each position gets a pool number that differs from the drawn number at that
            // position, without repeats across positions.
            for (int i = 0; i < numbers.Length; i++)
            {
                while (true)
                {
                    int ti = R.Next(0, array.Count);
                    // If the pick equals this position's number and other values remain, the while
                    // loop simply draws again.
                    if (array[ti] != numbers[i])
                    {
                        retval.Add(array[ti]);
                        array.RemoveAt(ti);
                        break;
                    }
                    else if (array.Count == 1)
                    {
                        // Only the forbidden value is left, so the pool is refilled and the whole
                        // result is rebuilt.
                        array = new List<int>
                            {
                                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
                            };

                        retval.Clear();
                        // Set to -1 because the outer for loop's increment brings it back to 0
                        // before the next pass.
                        i = -1;
                        break;
                    }
                }
            }

            string backString = string.Empty;
            for (int i = 0; i < retval.Count; i++)
            {
                backString += retval[i].ToString().PadLeft(2, '0') + ",";
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 搜索定位胆
        /// </summary>
        /// <param name="numbers">定位胆值</param>
        /// <param name="number">搜索数字</param>
        /// <returns>搜索结果</returns>
        public static int IsPX(string numbers, int[] number)
        {
            // Counts positions where the entries match, compared up to the shorter of the two
            // lengths. "03,08,01" against {3, 5, 1} gives 2.
            int retval = 0;
            string[] ns = numbers.Split(',');
            for (int i = 0; i < ns.Length && i < number.Length; i++)
            {
                // Convert.ToInt32 parses padded entries such as "08" as 8, so padding does not
                // affect the comparison.
                if (Convert.ToInt32(ns[i]) == number[i])
                {
                    retval++;
                }
            }

            return retval;
        }

        /// <summary>
        /// 获取多个随机定位胆
        /// </summary>
        /// <param name="count">个数</param>
        /// <returns>出现的定位胆</returns>
        public static string GetRPX(int count)
        {
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            List<int> retval = new List<int>();
            // count distinct numbers kept in draw order, not sorted, because the result is read by
            // position as in IsPX. count above 10 throws.
            for (int i = 0; i < count; i++)
            {
                int ti = R.Next(0, array.Count);
                retval.Add(array[ti]);
                array.RemoveAt(ti);
            }

            string backString = string.Empty;
            for (int i = 0; i < retval.Count; i++)
            {
                backString += retval[i].ToString().PadLeft(2, '0') + ",";
            }

            return backString.TrimEnd(',');
        }
        #endregion

        #region 第几球

        /// <summary>
        /// 获取第几球中存在
        /// </summary>
        /// <param name="numbers">出现的数字</param>
        /// <returns>第几球值</returns>
        public static string GetHaveJX(int[] numbers)
        {
            string retval = "";
            for (int i = 0; i < numbers.Length; i++)
            {
                // Formats the given numbers in their original order with no randomness, so IsJX on
                // the result with the same numbers is true.
                retval += numbers[i].ToString().PadLeft(2, '0') + ",";
            }

            return retval.TrimEnd(',');
        }

        /// <summary>
        /// 获取第几球中不存在
        /// </summary>
        /// <param name="numbers">出现的数字</param>
        /// <returns>第几球值</returns>
        public static string GetNotJX(int[] numbers)
        {
            List<int> array = new List<int>
                {
                    1, 2, 3, 4, 5, 6, 7, 8, 9, 10
                };

            // The position chosen here is made to differ from its drawn number, unless an earlier
            // position already differs.
            int index = R.Next(0, numbers.Length);
            List<int> retval = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                // While index is still valid and i reaches it, draws repeat until the value
                // differs from numbers[i].
                if (index > -1 && index == i)
                {
                    int ti;
                    do
                    {
                        ti = R.Next(0, array.Count);
                    }
                    while (array[ti] == numbers[i]);

                    retval.Add(array[ti]);
                    array.RemoveAt(ti);
                }
                else
                {
                    int ti = array[R.Next(0, array.Count)];
                    if (ti != numbers[i])
                    {
                        // One mismatch is enough, so index is cleared and the chosen position is
                        // no longer forced. With {2, 7, 4} and index 2, if position 1 draws 9 the
                        // last position is then free.
                        index = -1;
                    }

                    retval.Add(ti);
                    // Values are never repeated across positions, because every pick leaves the
                    // pool.
                    array.Remove(ti);
                }
            }

            string backString = string.Empty;
            for (int i = 0; i < retval.Count; i++)
            {
                backString += retval[i].ToString().PadLeft(2, '0') + ",";
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 获取第几球搜索结果
        /// </summary>
        /// <param name="numbers">第几球值</param>
        /// <param name="number">搜索数字</param>
        /// <returns>搜索结果</returns>
        public static bool IsJX(string numbers, int[] number)
        {
            int i = 0;
            string[] ns = numbers.Split(',');
            // Counts matching positions up to the shorter length.
            for (int j = 0; j < ns.Length && j < number.Length; j++)
            {
                if (Convert.ToInt32(ns[j]) == number[j])
                {
                    i++;
                }
            }

            // True only when every entry of number matched. "03,08" against {3, 8} is true, and a
            // numbers string with fewer entries than number cannot reach the count and gives
            // false.
            return i == number.Length;
        }

        /// <summary>
        /// 获取第几球
        /// </summary>
        /// <param name="count">个数</param>
        /// <returns>第几球值</returns>
        public static string GetRJX(int count)
        {
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            List<int> retval = new List<int>();
            // Same draw as GetRPX: count distinct numbers in draw order, padded. count above 10
            // throws.
            for (int i = 0; i < count; i++)
            {
                int ti = R.Next(0, array.Count);
                retval.Add(array[ti]);
                array.RemoveAt(ti);
            }

            string backString = string.Empty;
            for (int i = 0; i < retval.Count; i++)
            {
                backString += retval[i].ToString().PadLeft(2, '0') + ",";
            }

            return backString.TrimEnd(',');
        }
        #endregion

        #region 极值

        /// <summary>
        /// 获取存在数中的极值
        /// </summary>
        /// <param name="count">极值个数</param>
        /// <param name="isZDZ">是否取最大值</param>
        /// <param name="numbers">数字数组</param>
        /// <returns>极值</returns>
        public static string GetHaveJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            // -1 marks that no value has been taken yet. The first element always replaces it,
            // which holds because the numbers are positive.
            int value = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                // isZDZ true keeps the largest number, false keeps the smallest. For {4, 9, 2},
                // that is 9 or 2.
                if (isZDZ)
                {
                    if (value < 0 || numbers[i] > value)
                    {
                        value = numbers[i];
                    }
                }
                else if (value < 0 || numbers[i] < value)
                {
                    value = numbers[i];
                }
            }

            List<int> retval = new List<int>();
            // The extreme value goes in first and leaves the pool, so the count-1 random picks
            // cannot repeat it.
            retval.Add(value);
            array.Remove(value);
            count--;
            for (int i = 0; i < count; i++)
            {
                value = array[R.Next(0, array.Count)];
                retval.Add(value);
                array.Remove(value);
            }

            // Sorted, so the extreme value is not marked by its position. With {4, 9, 2}, isZDZ
            // false and count 3, the result could be "02,05,10".
            retval = retval.OrderBy(p => p).ToList();

            string backString = string.Empty;
            for (int i = 0; i < retval.Count; i++)
            {
                backString += retval[i].ToString().PadLeft(2, '0') + ",";
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 获取不存在数中的极值
        /// </summary>
        /// <param name="count">极值个数</param>
        /// <param name="isZDZ">是否取最大值</param>
        /// <param name="numbers">数字数组</param>
        /// <returns>极值</returns>
        public static string GetNotJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            // Same min or max search as GetHaveJiZhi.
            int value = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (value < 0 || numbers[i] > value)
                    {
                        value = numbers[i];
                    }
                }
                else if (value < 0 || numbers[i] < value)
                {
                    value = numbers[i];
                }
            }

            List<int> retval = new List<int>();
            // The extreme value is removed and never added, so all count picks come from the other
            // nine numbers.
            array.Remove(value);
            for (int i = 0; i < count; i++)
            {
                value = array[R.Next(0, array.Count)];
                retval.Add(value);
                array.Remove(value);
            }

            retval = retval.OrderBy(p => p).ToList();

            string backString = string.Empty;
            for (int i = 0; i < retval.Count; i++)
            {
                backString += retval[i].ToString().PadLeft(2, '0') + ",";
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 判断极值搜索结果
        /// </summary>
        /// <param name="curNumbers">极值</param>
        /// <param name="isZDZ">是否取最大值</param>
        /// <param name="numbers">搜索数</param>
        /// <returns>搜索结果</returns>
        public static bool IsJiZhi(string curNumbers, bool isZDZ, params int[] numbers)
        {
            // Same extreme search as the two generators, so their results pass and fail here to
            // match.
            int value = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (value < 0 || numbers[i] > value)
                    {
                        value = numbers[i];
                    }
                }
                else if (value < 0 || numbers[i] < value)
                {
                    value = numbers[i];
                }
            }

            // True when the padded extreme appears in curNumbers. For {4, 9, 2} with isZDZ true,
            // it looks for "09".
            return ("," + curNumbers + ",").IndexOf(value.ToString().PadLeft(2, '0')) > -1;
        }
        #endregion

        #region 大小个数

        /// <summary>
        /// 获取随机的大小个数
        /// </summary>
        /// <param name="count">个数值数量</param>
        /// <param name="numberCount">数字数</param>
        /// <returns>大小个数</returns>
        public static string GetRDXGS(int count, int numberCount)
        {
            List<int> array = new List<int>();
            // Candidates are every count from 0 to numberCount inclusive, so numberCount 5 gives 0
            // to 5.
            for (int i = 0; i <= numberCount; i++)
            {
                array.Add(i);
            }

            List<int> retval = new List<int>();
            // count distinct candidates are drawn, sorted and joined without padding. count must
            // not exceed numberCount + 1.
            for (int i = 0; i < count; i++)
            {
                int t = array[R.Next(0, array.Count)];
                retval.Add(t);
                array.Remove(t);
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i] + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获取存在数中的大小个数
        /// </summary>
        /// <param name="count">个数值数量</param>
        /// <param name="isDSGS">是否统计大数</param>
        /// <param name="numbers">数字</param>
        /// <returns>大小个数</returns>
        public static string GetHaveDXGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> array = new List<int>();
            // Possible counts run from 0 to the number of given numbers.
            for (int i = 0; i <= numbers.Length; i++)
            {
                array.Add(i);
            }

            int big = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                // isDSGS true counts numbers above 5 (6 to 10). False counts numbers below 6 (1 to
                // 5). For {2, 7, 9, 10, 3} that is 3 or 2.
                if (isDSGS)
                {
                    if (numbers[i] > 5)
                    {
                        big++;
                    }
                }
                else if (numbers[i] < 6)
                {
                    big++;
                }
            }

            List<int> retval = new List<int>();
            // The real count goes in first and leaves the pool, so the other count-1 picks differ
            // from it.
            retval.Add(big);
            array.Remove(big);
            count--;
            for (int i = 0; i < count; i++)
            {
                int t = array[R.Next(0, array.Count)];
                retval.Add(t);
                array.Remove(t);
            }

            // Sorted and unpadded, so for {2, 7, 9, 10, 3} with isDSGS true and count 2 the result
            // could be "1,3".
            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i] + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获取不存在数中的大小个数
        /// </summary>
        /// <param name="count">个数值数量</param>
        /// <param name="isDSGS">是否统计大数</param>
        /// <param name="numbers">数字</param>
        /// <returns>大小个数</returns>
        public static string GetNotDXGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> array = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                array.Add(i);
            }

            // Same counting rule as GetHaveDXGS.
            int big = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] > 5)
                    {
                        big++;
                    }
                }
                else if (numbers[i] < 6)
                {
                    big++;
                }
            }

            List<int> retval = new List<int>();
            // The real count is removed, so every pick differs from it. count must not exceed
            // numbers.Length.
            array.Remove(big);
            for (int i = 0; i < count; i++)
            {
                int t = array[R.Next(0, array.Count)];
                retval.Add(t);
                array.Remove(t);
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i] + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 判断大小个数的搜索结果
        /// </summary>
        /// <param name="curNumbers">大小个数</param>
        /// <param name="isDSGS">是否统计大数</param>
        /// <param name="numbers">搜索数</param>
        /// <returns>搜索结果</returns>
        public static bool IsDXGS(string curNumbers, bool isDSGS, params int[] numbers)
        {
            int big = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] > 5)
                    {
                        big++;
                    }
                }
                else if (numbers[i] < 6)
                {
                    big++;
                }
            }

            // Looks for the count's digits anywhere in curNumbers, which holds unpadded counts
            // such as "1,3".
            return curNumbers.IndexOf(big.ToString()) > -1;
        }
        #endregion

        #region 单双个数

        /// <summary>
        /// 获取随机的单双个数
        /// </summary>
        /// <param name="count">个数值数量</param>
        /// <param name="numberCount">数字数</param>
        /// <returns>单双个数</returns>
        public static string GetRDSGS(int count, int numberCount)
        {
            List<int> array = new List<int>();
            // Candidate counts run from 0 to numberCount inclusive.
            for (int i = 0; i <= numberCount; i++)
            {
                array.Add(i);
            }

            List<int> retval = new List<int>();
            int j = 0;
            // Each pick is removed from the pool. Once count distinct values are collected the
            // loop ends, so count must not exceed numberCount + 1.
            while (j < count)
            {
                int a = array[R.Next(0, array.Count)];
                if (!retval.Contains(a))
                {
                    retval.Add(a);
                    array.Remove(a);
                    j++;
                }
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i] + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获取存在数中的单双个数
        /// </summary>
        /// <param name="count">个数值数量</param>
        /// <param name="isDSGS">是否统计单数</param>
        /// <param name="numbers">数字</param>
        /// <returns>单双个数</returns>
        public static string GetHaveDSGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> array = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                array.Add(i);
            }

            // Despite its name, single counts odd numbers when isDSGS is true and even numbers
            // when it is false. {1, 4, 7} gives 2 or 1.
            int single = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] % 2 == 1)
                    {
                        single++;
                    }
                }
                else
                {
                    if (numbers[i] % 2 == 0)
                    {
                        single++;
                    }
                }
            }

            List<int> retval = new List<int>();
            // The real count is placed first and removed from the pool, so the count-1 random
            // picks avoid it.
            retval.Add(single);
            array.Remove(single);
            count--;
            for (int i = 0; i < count; i++)
            {
                int t = array[R.Next(0, array.Count)];
                retval.Add(t);
                array.Remove(t);
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i] + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获取不存在数中的单双个数
        /// </summary>
        /// <param name="count">个数值数量</param>
        /// <param name="isDSGS">是否统计单数</param>
        /// <param name="numbers">数字</param>
        /// <returns>单双个数</returns>
        public static string GetNotDSGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> array = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                array.Add(i);
            }
            // Same odd or even counting as GetHaveDSGS.
            int single = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] % 2 == 1)
                    {
                        single++;
                    }
                }
                else
                {
                    if (numbers[i] % 2 == 0)
                    {
                        single++;
                    }
                }
            }
            List<int> retval = new List<int>();
            // Excluding the real count leaves numbers.Length candidates, which is the most count
            // can be.
            array.Remove(single);
            for (int i = 0; i < count; i++)
            {
                int t = array[R.Next(0, array.Count)];
                retval.Add(t);
                array.Remove(t);
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i] + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 判断单双个数的搜索结果
        /// </summary>
        /// <param name="curNumbers">单双</param>
        /// <param name="isDSGS">是否统计单数</param>
        /// <param name="numbers">搜索数</param>
        /// <returns>搜索结果</returns>
        public static bool IsDSGS(string curNumbers, bool isDSGS, params int[] numbers)
        {
            // The same count as the generators, so their results test true and false here to
            // match.
            int single = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] % 2 == 1)
                    {
                        single++;
                    }
                }
                else
                {
                    if (numbers[i] % 2 == 0)
                    {
                        single++;
                    }
                }
            }

            // Looks for the count's digits in curNumbers.
            return curNumbers.IndexOf(single.ToString()) > -1;
        }
        #endregion

        #region 和尾数

        /// <summary>
        /// 获取随机的和尾数
        /// </summary>
        /// <param name="count">和尾数个数</param>
        /// <returns>和尾数</returns>
        public static string GetRHW(int count)
        {
            List<int> array = new List<int>();
            // Distinct digits 0 to 9 are collected by rejection. A count above 10 keeps the loop
            // running forever.
            while (array.Count < count)
            {
                int i = R.Next(0, 10);
                if (!array.Contains(i))
                {
                    array.Add(i);
                }
            }

            array = array.OrderBy(p => p).ToList();

            string backString = string.Empty;
            for (int i = 0; i < array.Count; i++)
            {
                backString += array[i] + ",";
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 获取存在数中的和尾数
        /// </summary>
        /// <param name="count">和尾数个数</param>
        /// <param name="numbers">数字</param>
        /// <returns>和尾数</returns>
        public static string GetHaveHW(int count, params int[] numbers)
        {
            List<int> array = new List<int>
            {
                0, 1, 2, 3, 4, 5, 6, 7, 8, 9
            };

            int i = 0;
            // The tail is the last digit of the sum. {3, 8, 9} sums to 20, so the tail is 0.
            for (int j = 0; j < numbers.Length; j++)
            {
                i += numbers[j];
            }

            i %= 10;

            List<int> retval = new List<int>();
            // The real tail is included and removed, so the count-1 other digits differ from it.
            // The result is sorted, for example "0,4,7".
            array.Remove(i);
            retval.Add(i);
            count--;
            for (int j = 0; j < count; j++)
            {
                i = array[R.Next(0, array.Count)];
                retval.Add(i);
                array.Remove(i);
            }

            retval = retval.OrderBy(p => p).ToList();

            string backString = string.Empty;
            for (int j = 0; j < retval.Count; j++)
            {
                backString += retval[j] + ",";
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 获取不存在数中的和尾数
        /// </summary>
        /// <param name="count">和尾数个数</param>
        /// <param name="numbers">数字</param>
        /// <returns>和尾数</returns>
        public static string GetNotHW(int count, params int[] numbers)
        {
            List<int> array = new List<int>
            {
                0, 1, 2, 3, 4, 5, 6, 7, 8, 9
            };
            // Same sum tail as GetHaveHW.
            int i = 0;
            for (int j = 0; j < numbers.Length; j++)
            {
                i += numbers[j];
            }
            i %= 10;
            List<int> retval = new List<int>();
            // Removing the tail leaves nine digits, so count may be at most 9.
            array.Remove(i);
            for (int j = 0; j < count; j++)
            {
                i = array[R.Next(0, array.Count)];
                retval.Add(i);
                array.Remove(i);
            }

            retval = retval.OrderBy(p => p).ToList();

            string backString = string.Empty;
            for (int j = 0; j < retval.Count; j++)
            {
                backString += retval[j] + ",";
            }

            return backString.TrimEnd(',');
        }

        /// <summary>
        /// 判断和尾数的搜索结果
        /// </summary>
        /// <param name="curNumbers">0-9</param>
        /// <param name="numbers">搜索数</param>
        /// <returns>搜索结果</returns>
        public static bool IsHW(string curNumbers, params int[] numbers)
        {
            int i = 0;
            for (int j = 0; j < numbers.Length; j++)
            {
                i += numbers[j];
            }
            i %= 10;

            // Looks for the tail's single digit in curNumbers.
            return curNumbers.IndexOf(i.ToString()) > -1;
        }
        #endregion

        #region 和值

        /// <summary>
        /// 获取随机的和值数
        /// </summary>
        /// <param name="count">和值数个数</param>
        /// <param name="numberCount">数字组合个数</param>
        /// <returns>和值数</returns>
        public static string GetRHZ(int count, int numberCount)
        {
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            int max = 0;

            // max is the sum of the numberCount largest values in 1 to 10. numberCount 3 gives 10
            // + 9 + 8 = 27. A numberCount above 10 indexes below zero and throws.
            int index = array.Count - 1;
            for (int i = 0; i < numberCount; i++)
            {
                max += array[index];
                index--;
            }

            List<int> retval = new List<int>();
            index = 0;
            while (index < count)
            {
                // Sums are drawn from 3 to max inclusive. The lower bound is fixed at 3 and does
                // not depend on numberCount.
                int n = R.Next(3, max + 1);
                if (!retval.Contains(n))
                {
                    retval.Add(n);
                    index++;
                }
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retval.Count; i++)
            {
                // Padded to two digits, so IsHZ can match whole entries such as ",07,".
                sb.Append(retval[i].ToString().PadLeft(2, '0') + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获取存在数中的和值数
        /// </summary>
        /// <param name="count">和值数个数</param>
        /// <param name="numbers">数字组合</param>
        /// <returns>和值数</returns>
        public static string GetHaveHZ(int count, params int[] numbers)
        {
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };
            int max = 0;
            int index = array.Count - 1;
            // The upper bound is derived from how many numbers are given, not from their values.
            // Two numbers give 10 + 9 = 19.
            for (int i = 0; i < numbers.Length; i++)
            {
                max += array[index];
                index--;
            }

            int total = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                total += numbers[i];
            }

            List<int> retval = new List<int>();
            // The real sum goes in first. For {4, 9} it is 13.
            retval.Add(total);
            count--;
            index = 0;
            // Contains also rejects repeats of the real sum already in the list, so the count-1
            // random sums differ from it. count must not exceed the size of the range 3 to max.
            while (index < count)
            {
                int n = R.Next(3, max + 1);
                if (!retval.Contains(n))
                {
                    retval.Add(n);
                    index++;
                }
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i].ToString().PadLeft(2, '0') + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获取不存在数中的和值数
        /// </summary>
        /// <param name="count">和值数个数</param>
        /// <param name="numbers">数字组合</param>
        /// <returns>和值数</returns>
        public static string GetNotHZ(int count, params int[] numbers)
        {
            List<int> array = new List<int>
            {
                1, 2, 3, 4, 5, 6, 7, 8, 9, 10
            };

            int max = 0;
            int index = array.Count - 1;
            for (int i = 0; i < numbers.Length; i++)
            {
                max += array[index];
                index--;
            }

            int total = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                total += numbers[i];
            }

            List<int> retval = new List<int>();
            index = 0;
            while (index < count)
            {
                int n = R.Next(3, max + 1);
                // Sums equal to the real total are rejected, so for {4, 9} the draws come from 3
                // to 19 without 13.
                if (!retval.Contains(n) && n != total)
                {
                    retval.Add(n);
                    index++;
                }
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i].ToString().PadLeft(2, '0') + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 判断和值数的搜索结果
        /// </summary>
        /// <param name="curNumbers">和值数</param>
        /// <param name="numbers">搜索数字</param>
        /// <returns>搜索结果</returns>
        public static bool IsHZ(string curNumbers, params int[] numbers)
        {
            int total = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                total += numbers[i];
            }

            // Commas wrap both curNumbers and the padded total, so only a whole entry matches. A
            // total of 7 finds ",07," in ",05,07,12," but would not match "17".
            return ("," + curNumbers + ",").IndexOf("," + total.ToString().PadLeft(2, '0') + ",") > -1;
        }
        #endregion

        #region 跨度

        /// <summary>
        /// 获取随机的跨度数
        /// </summary>
        /// <param name="count">跨度数个数</param>
        /// <param name="numberCount">数字个数</param>
        /// <returns>跨度数</returns>
        public static string GetRKD(int count, int numberCount)
        {
            List<int> array = new List<int>();
            // For numberCount distinct numbers the smallest possible span is numberCount - 1, so
            // numberCount 3 gives candidates 2 to 9.
            int kd = numberCount - 1;
            for (int i = kd; i <= 9; i++)
            {
                array.Add(i);
            }

            List<int> retval = new List<int>();
            int j = 0;
            // Each pick leaves the pool. count must not exceed 11 - numberCount, or the empty pool
            // is indexed and throws.
            while (j < count)
            {
                int a = array[R.Next(0, array.Count)];
                if (!retval.Contains(a))
                {
                    retval.Add(a);
                    array.Remove(a);
                    j++;
                }
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retval.Count; i++)
            {
                // Spans are written without padding, matching the unpadded search in IsKD.
                sb.Append(retval[i].ToString() + ",");
            }

            return sb.ToString().TrimEnd(',');
        }


        /// <summary>
        /// 获取存在数中的跨度数
        /// </summary>
        /// <param name="count">跨度数个数</param>
        /// <param name="numbers">数字</param>
        /// <returns>跨度数</returns>
        public static string GetHaveKD(int count, int[] numbers)
        {
            int minNumber = -1;
            int maxNumber = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                // -1 marks min and max as not yet set, so the first number fills both. This relies
                // on the numbers being positive.
                if (minNumber < 0 || minNumber > numbers[i])
                {
                    minNumber = numbers[i];
                }

                if (maxNumber < 0 || maxNumber < numbers[i])
                {
                    maxNumber = numbers[i];
                }
            }

            // The span is max minus min. For {3, 9, 5} it is 6.
            int kd = maxNumber - minNumber;
            List<int> array = new List<int>();
            int minKD = numbers.Length - 1;

            // The candidate spans run from numbers.Length - 1 to 9, without the real span, so the
            // random picks cannot repeat it.
            for (int i = minKD; i <= 9; i++)
            {
                if (i != kd)
                {
                    array.Add(i);
                }
            }

            List<int> retval = new List<int>();
            // The real span is added directly, so it appears even if it is below the candidate
            // range.
            retval.Add(kd);

            for (int i = 0; i < count - 1; i++)
            {
                int t = array[R.Next(0, array.Count)];
                retval.Add(t);
                array.Remove(t);
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i].ToString() + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 获取不存在数中的跨度数
        /// </summary>
        /// <param name="count">跨度数个数</param>
        /// <param name="numbers">数字</param>
        /// <returns>跨度数</returns>
        public static string GetNotKD(int count, int[] numbers)
        {
            int minNumber = -1;
            int maxNumber = -1;
            // Same span calculation as GetHaveKD.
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
            List<int> array = new List<int>();
            int minKD = numbers.Length - 1;

            for (int i = minKD; i <= 9; i++)
            {
                if (i != kd)
                {
                    array.Add(i);
                }
            }

            List<int> retval = new List<int>();

            // All count picks come from candidates without the real span, so none of them matches
            // it.
            for (int i = 0; i < count; i++)
            {
                int t = array[R.Next(0, array.Count)];
                retval.Add(t);
                array.Remove(t);
            }

            retval = retval.OrderBy(p => p).ToList();

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retval.Count; i++)
            {
                sb.Append(retval[i].ToString() + ",");
            }

            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 判断跨度数的搜索结果
        /// </summary>
        /// <param name="curNumbers">0-9</param>
        /// <param name="numbers">搜索数</param>
        /// <returns>搜索结果</returns>
        public static bool IsKD(string curNumbers, params int[] numbers)
        {
            int minNumber = -1;
            int maxNumber = -1;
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

            // Same span as the generators.
            int kd = maxNumber - minNumber;

            // Commas wrap both sides, so only a whole entry matches. A span of 2 matches ",2," but
            // not the "2" inside a longer entry.
            return ("," + curNumbers + ",").IndexOf("," + kd + ",") > -1;
        }
        #endregion
    }
}
