/*
 * Generates and checks prediction strings for a draw of distinct numbers from 1 to 20. Most
 * generators reduce a draw to one value, such as a remainder, span, extreme or count. They then
 * call Pick on that value's range to get a random set that must contain the value or must leave it
 * out, and Join or Names turn the set into text. The Is… checks work the value out again and look
 * for its text in a stored string by substring search, so a check agrees with a generator only
 * while both use the same padding and separators. All randomness comes from the shared static R.
 */
namespace L.BrineLor.KLSF.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 选号类：一期开 8 个 01-20 的不重复号码。每种玩法有随机选（GetR…）、含开奖值的选（GetHave…）、
    /// 杀开奖值的选（GetNot…）和判断（Is…）。选出的号码以逗号分隔，号码与跨度、极值、个数补足两位，
    /// 定位的各位之间以 " - " 分隔，与其它彩种的 Numbers 相同。
    /// </summary>
    public class Numbers
    {
        /// <summary>
        /// 选号随机数
        /// </summary>
        public static readonly Random R = new Random();

        /// <summary>
        /// 从 all 中选 count 个不同的数，升序。have 中在 all 内的数必含（多于 count 时随机去掉多余的），
        /// not 中的数不选。选的数多于剩下的数时取空表而抛出。
        /// </summary>
        static List<int> Pick(IEnumerable<int> all, int count, int[] have, params int[] not)
        {
            // pool holds the candidates still free; not values are removed first, so a value
            // listed in both have and not is dropped rather than forced in.
            List<int> pool = all.ToList();
            List<int> res = new List<int>();
            foreach (int n in not ?? new int[0])
                pool.Remove(n);
            // A have value is taken only if it is still in pool, so values outside all, values
            // also in not, and repeats of an earlier have value are skipped and do not use up
            // count.
            foreach (int n in have ?? new int[0])
            {
                if (pool.Remove(n))
                {
                    res.Add(n);
                    count--;
                }
            }
            // Fills the remaining slots at random; when more have values were taken than count
            // allowed, count is negative and this loop does not run.
            for (int i = 0; i < count; i++)
            {
                int n = pool[R.Next(0, pool.Count)];
                res.Add(n);
                pool.Remove(n);
            }
            // count is negative only when the have values outnumber the request; e.g. count 1 with
            // have {2,5} leaves count at -1, so one of 2 and 5 is removed at random.
            for (int i = count; i < 0; i++)
                res.RemoveAt(R.Next(0, res.Count));
            return res.OrderBy(p => p).ToList();
        }

        /// <summary>
        /// 以逗号连接，pad 时补足两位（Is… 查找的就是这种写法）
        /// </summary>
        static string Join(List<int> numbers, bool pad)
        {
            // pad turns 5 into "05", the same text Pad produces for the Is… checks; the 012 and
            // remainder lists pass false and stay unpadded, as in "0,2".
            return string.Join(",", numbers.Select(p => pad ? p.ToString().PadLeft(2, '0') : p.ToString()));
        }

        static string Pad(int number)
        {
            return number.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// The numbers of one draw, 1 to 20, shared by every plain number pick.
        /// </summary>
        static readonly IEnumerable<int> All = Enumerable.Range(1, 20);

        #region 号码
        /// <summary>
        /// 选号
        /// </summary>
        public static string GetNumbers(int count)
        {
            // An empty have list turns this into a plain random choice of count numbers.
            return GetHaveNumbers(count, new int[0]);
        }

        /// <summary>
        /// 选含号
        /// </summary>
        public static string GetHaveNumbers(int count, params int[] number)
        {
            return Join(Pick(All, count, number), true);
        }

        /// <summary>
        /// 选杀号
        /// </summary>
        public static string GetNotNumbers(int count, params int[] number)
        {
            return Join(Pick(All, count, null, number), true);
        }

        /// <summary>
        /// 判断号码包含开奖号中的任一个（不定位）
        /// </summary>
        public static bool IsBDWHave(int[] sourceNumbers, string numbers)
        {
            // Because the string joins two-digit numbers with commas, any two-character match
            // without a comma is a whole number, so "01" is found in "01,12" but not in "10,11".
            return sourceNumbers.Any(p => numbers.IndexOf(Pad(p)) > -1);
        }

        /// <summary>
        /// 判断号码包含开奖号的每一个（直选）
        /// </summary>
        public static bool IsZXHave(int[] sourceNumbers, string numbers)
        {
            return sourceNumbers.All(p => numbers.IndexOf(Pad(p)) > -1);
        }

        /// <summary>
        /// 判断组选是否符合：每个开奖号都要在号码中，找到后去掉，重复的号要出现两次
        /// </summary>
        public static bool IsZ2Z6Have(int[] sourceNumbers, string numbers)
        {
            // Wrapping in commas lets the first and last numbers be searched as ",NN," like the
            // rest.
            numbers = "," + numbers + ",";
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                string n = "," + Pad(sourceNumbers[i]) + ",";
                int index = numbers.IndexOf(n);
                if (index == -1)
                    return false;
                // Removing one character less than the match keeps its trailing comma for the next
                // search; e.g. ",03,05,05," loses ",05" and becomes ",03,05,", so a second 5 in
                // sourceNumbers still matches but a third would not.
                numbers = numbers.Remove(index, n.Length - 1);
            }
            return true;
        }
        #endregion

        #region 任选
        /// <summary>
        /// 选含 rxCount 个开奖号的号码，其余从 01-20 随机补足 count 个
        /// </summary>
        public static string GetHaveRX(int count, int rxCount, int[] number)
        {
            // Shuffles the winning numbers with random sort keys and keeps rxCount of them; the
            // fill-in loop below draws from 1 to 20 and may add more winning numbers.
            List<int> numbers = number.OrderBy(p => R.Next()).Take(rxCount).ToList();
            while (numbers.Count < count)
            {
                int item = R.Next(1, 21);
                if (!numbers.Contains(item))
                    numbers.Add(item);
            }
            return Join(numbers.OrderBy(p => p).ToList(), true);
        }

        /// <summary>
        /// 选最多含 rxCount - 1 个开奖号的号码
        /// </summary>
        public static string GetNotRX(int count, int rxCount, int[] number)
        {
            List<int> numbers = new List<int>();
            int have = 0;
            // have counts the winning numbers already taken; once it reaches rxCount - 1, any
            // further winning number is skipped, so rxCount 3 lets at most two in.
            while (numbers.Count < count)
            {
                int item = R.Next(1, 21);
                if (numbers.Contains(item))
                    continue;
                if (number.Contains(item))
                {
                    if (have >= rxCount - 1)
                        continue;
                    have++;
                }
                numbers.Add(item);
            }
            return Join(numbers.OrderBy(p => p).ToList(), true);
        }

        /// <summary>
        /// 判断号码是否含至少 rxCount 个开奖号
        /// </summary>
        public static bool IsRX(int rxCount, int[] number, string numbers)
        {
            // Counts the winning numbers found in the string; with rxCount 2 and winning numbers
            // 03, 08 and 15, the string "03,15,20" holds two and passes.
            return number.Count(p => numbers.IndexOf(Pad(p)) > -1) >= rxCount;
        }
        #endregion

        #region 中发白、方位
        // 中发白：01-07 为中，08-14 为发，15-20 为白。
        // 方位：号码除以 4 余 1 为东（01,05,09,13,17），余 2 为南，余 3 为西，整除为北（04,08,...,20）。
        const string ZFB = "中发白", FW = "东南西北";

        static int ZFBIndex(int number)
        {
            return number <= 7 ? 0 : number <= 14 ? 1 : 2;
        }

        static int FWIndex(int number)
        {
            // e.g. 10 gives (10 - 1) % 4 = 1, which is 南, and 20 gives 3, which is 北.
            return (number - 1) % 4;
        }

        static string Names(string names, List<int> indexs)
        {
            // Maps each chosen index to the character at that position, so indices {0,2} over 中发白
            // become "中,白".
            return string.Join(",", indexs.Select(p => names[p].ToString()));
        }

        /// <summary>
        /// 随机选中发白
        /// </summary>
        public static string GetZFB(int count)
        {
            return Names(ZFB, Pick(Enumerable.Range(0, 3), count, null));
        }

        public static string GetHaveZFB(int count, int number)
        {
            // The winning number's group is always among the chosen groups; e.g. 9 forces 发.
            return Names(ZFB, Pick(Enumerable.Range(0, 3), count, new[] { ZFBIndex(number) }));
        }

        public static string GetNotZFB(int count, int number)
        {
            return Names(ZFB, Pick(Enumerable.Range(0, 3), count, null, ZFBIndex(number)));
        }

        public static bool IsZFB(int number, string zfb)
        {
            // Passes when the string holds the character of the number's group.
            return zfb.IndexOf(ZFB[ZFBIndex(number)]) > -1;
        }

        /// <summary>
        /// 随机选方位
        /// </summary>
        public static string GetRFangWei(int count)
        {
            return Names(FW, Pick(Enumerable.Range(0, 4), count, null));
        }

        public static string GetHaveFangWei(int count, int number)
        {
            return Names(FW, Pick(Enumerable.Range(0, 4), count, new[] { FWIndex(number) }));
        }

        public static string GetNotFangWei(int count, int number)
        {
            return Names(FW, Pick(Enumerable.Range(0, 4), count, null, FWIndex(number)));
        }

        public static bool IsFangWei(string fw, int number)
        {
            return fw.IndexOf(FW[FWIndex(number)]) > -1;
        }
        #endregion

        #region 定位
        /// <summary>
        /// 获取多组号码，以 " - " 分隔
        /// </summary>
        public static string GetArrayNumbers(int count, int numberCount)
        {
            // Each of the numberCount groups is drawn on its own, so the same number can appear in
            // several positions.
            return string.Join(" - ", Enumerable.Range(0, numberCount).Select(p => GetNumbers(count)));
        }

        /// <summary>
        /// 每一位各选一组含该位开奖号的号码
        /// </summary>
        public static string GetHaveArrayNumbers(int count, params int[] number)
        {
            // The group for position i must contain number[i], so the order of number sets the
            // order of the positions.
            return string.Join(" - ", number.Select(p => GetHaveNumbers(count, p)));
        }

        /// <summary>
        /// 每一位各选一组杀该位开奖号的号码
        /// </summary>
        public static string GetNotArrayNumbers(int count, params int[] number)
        {
            return string.Join(" - ", number.Select(p => GetNotNumbers(count, p)));
        }

        /// <summary>
        /// 判断每一位的开奖号都在该位的号码中
        /// </summary>
        public static bool IsDWHave(int[] sourceNumbers, string numbers)
        {
            // Splitting on '-' leaves the spaces of " - " around each group, which the substring
            // search does not mind; sourceNumbers must have no more entries than there are groups,
            // or indexing nums throws.
            string[] nums = numbers.Split('-');
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (nums[i].IndexOf(Pad(sourceNumbers[i])) == -1)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 判断每一位的开奖号都不在该位的号码中
        /// </summary>
        public static bool IsDWNot(int[] sourceNumbers, string numbers)
        {
            string[] nums = numbers.Split('-');
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                // The check fails as soon as one position holds its own winning number; groups
                // after the last entry of sourceNumbers are not looked at.
                if (nums[i].IndexOf(Pad(sourceNumbers[i])) > -1)
                    return false;
            }
            return true;
        }
        #endregion

        #region 大小、单双、龙虎、庄闲、质合
        public static string GetRSize()
        {
            return "大小"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 不大于 min 为小，如 min 为 10 时 10 为小、11 为大
        /// </summary>
        public static string GetHaveSize(int number, int min)
        {
            return number <= min ? "小" : "大";
        }

        public static string GetNotSize(int number, int min)
        {
            return number <= min ? "大" : "小";
        }

        public static bool IsSize(int number, int min, string size)
        {
            // A string holding both 大 and 小 passes for every number; the same holds for the other
            // two-way checks below.
            return size.IndexOf(GetHaveSize(number, min)) > -1;
        }

        public static string GetRMono()
        {
            return "单双"[R.Next(0, 2)].ToString();
        }

        public static string GetHaveMono(int number)
        {
            return number % 2 == 1 ? "单" : "双";
        }

        public static string GetNotMono(int number)
        {
            return number % 2 == 1 ? "双" : "单";
        }

        public static bool IsMono(int number, string mono)
        {
            return mono.IndexOf(GetHaveMono(number)) > -1;
        }

        public static string GetRLong()
        {
            return "龙虎"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 第一个号大于第二个号为龙，否则为虎
        /// </summary>
        public static string GetHaveLong(params int[] numbers)
        {
            // Only the first two numbers are compared, and a tie counts as 虎; at least two numbers
            // are needed.
            return numbers[0] > numbers[1] ? "龙" : "虎";
        }

        public static string GetNotLong(params int[] numbers)
        {
            return numbers[0] > numbers[1] ? "虎" : "龙";
        }

        public static bool IsLong(string l, params int[] numbers)
        {
            return l.IndexOf(GetHaveLong(numbers)) > -1;
        }

        public static string GetRZhuangXian()
        {
            return "庄闲"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 第一个号大于第二个号为庄，否则为闲
        /// </summary>
        public static string GetHaveZhuangXian(params int[] numbers)
        {
            // Uses the same comparison as 龙虎, so for the same numbers 庄 always goes with 龙 and 闲
            // with 虎.
            return numbers[0] > numbers[1] ? "庄" : "闲";
        }

        public static string GetNotZhuangXian(params int[] numbers)
        {
            return numbers[0] > numbers[1] ? "闲" : "庄";
        }

        public static bool IsZhuangXian(string l, params int[] numbers)
        {
            return l.IndexOf(GetHaveZhuangXian(numbers)) > -1;
        }

        public static string GetRZhiHe()
        {
            return "质合"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// 01 与 01-20 中的质数为质，其余为合
        /// </summary>
        public static string GetHaveZhiHe(int number)
        {
            // The number is padded and wrapped in commas, so 1 matches only ",01," and never the 1
            // inside ",11,".
            return ",01,02,03,05,07,11,13,17,19,".IndexOf("," + Pad(number) + ",") > -1 ? "质" : "合";
        }

        public static string GetNotZhiHe(int number)
        {
            return GetHaveZhiHe(number) == "质" ? "合" : "质";
        }

        public static bool IsZhiHe(int number, string zh)
        {
            return zh.IndexOf(GetHaveZhiHe(number)) > -1;
        }
        #endregion

        #region 012路、余数、和值余数、和尾
        public static string GetR012(int count)
        {
            return Join(Pick(Enumerable.Range(0, 3), count, null), false);
        }

        public static string GetHave012(int count, int number)
        {
            // number % 3 gives the road; e.g. 14 gives 2, so 2 is always in the list.
            return Join(Pick(Enumerable.Range(0, 3), count, new[] { number % 3 }), false);
        }

        public static string GetNot012(int count, int number)
        {
            return Join(Pick(Enumerable.Range(0, 3), count, null, number % 3), false);
        }

        public static bool Is012(int number, string _012)
        {
            // Looks for the remainder digit in an unpadded list such as "0,2".
            return _012.IndexOf((number % 3).ToString()) > -1;
        }

        /// <summary>
        /// 随机余数（0 至 cs - 1）
        /// </summary>
        public static string GetRYS(int count, int cs)
        {
            return Join(Pick(Enumerable.Range(0, cs), count, null), false);
        }

        public static string GetHaveYS(int count, int cs, int number)
        {
            // e.g. cs 5 and number 23 force remainder 3 into the list.
            return Join(Pick(Enumerable.Range(0, cs), count, new[] { number % cs }), false);
        }

        public static string GetNotYS(int count, int cs, int number)
        {
            return Join(Pick(Enumerable.Range(0, cs), count, null, number % cs), false);
        }

        public static bool IsYS(string curNumbers, int cs, int number)
        {
            return curNumbers.IndexOf((number % cs).ToString()) > -1;
        }

        /// <summary>
        /// 随机和值余数（和值除以 cs 的余数）
        /// </summary>
        public static string GetRHZYS(int count, int cs)
        {
            // A remainder of the sum always lies between 0 and cs - 1, so the plain remainder pick
            // is reused.
            return GetRYS(count, cs);
        }

        public static string GetHaveHZYS(int count, int cs, int[] numbers)
        {
            // Works on the remainder of the sum; e.g. 01,03,05,07,09,11,13,15 sum to 64, which
            // with cs 7 gives 1.
            return GetHaveYS(count, cs, numbers.Sum());
        }

        public static string GetNotHZYS(int count, int cs, int[] numbers)
        {
            return GetNotYS(count, cs, numbers.Sum());
        }

        public static bool IsHZYS(string curNumbers, int cs, int[] numbers)
        {
            return IsYS(curNumbers, cs, numbers.Sum());
        }

        /// <summary>
        /// 随机和尾（和值的个位 0-9）
        /// </summary>
        public static string GetRHW(int count)
        {
            return GetRYS(count, 10);
        }

        public static string GetHaveHW(int count, params int[] numbers)
        {
            // The tail is the sum modulo 10, so a sum of 64 gives 4.
            return GetHaveYS(count, 10, numbers.Sum());
        }

        public static string GetNotHW(int count, params int[] numbers)
        {
            return GetNotYS(count, 10, numbers.Sum());
        }

        public static bool IsHW(string curNumbers, params int[] numbers)
        {
            return IsYS(curNumbers, 10, numbers.Sum());
        }
        #endregion

        #region 跨度、极值
        // 8 个不重复的 01-20：跨度为 07-19，最大值为 08-20，最小值为 01-13。
        static readonly IEnumerable<int> KDAll = Enumerable.Range(7, 13);

        static IEnumerable<int> JiZhiAll(bool isZDZ)
        {
            return isZDZ ? Enumerable.Range(8, 13) : Enumerable.Range(1, 13);
        }

        static int JiZhi(bool isZDZ, int[] numbers)
        {
            return isZDZ ? numbers.Max() : numbers.Min();
        }

        public static string GetRKD(int count)
        {
            return Join(Pick(KDAll, count, null), true);
        }

        public static string GetHaveKD(int count, int[] numbers)
        {
            // The span is the maximum minus the minimum, e.g. 03 to 18 gives 15; a span outside 7
            // to 19 is not in the pool, so Pick leaves it out and the list need not contain it.
            return Join(Pick(KDAll, count, new[] { numbers.Max() - numbers.Min() }), true);
        }

        public static string GetNotKD(int count, int[] numbers)
        {
            return Join(Pick(KDAll, count, null, numbers.Max() - numbers.Min()), true);
        }

        public static bool IsKD(string curNumbers, params int[] numbers)
        {
            return curNumbers.IndexOf(Pad(numbers.Max() - numbers.Min())) > -1;
        }

        /// <summary>
        /// 随机极值，isZDZ 为最大值，否则为最小值
        /// </summary>
        public static string GetRJiZhi(int count, bool isZDZ)
        {
            return Join(Pick(JiZhiAll(isZDZ), count, null), true);
        }

        public static string GetHaveJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            return Join(Pick(JiZhiAll(isZDZ), count, new[] { JiZhi(isZDZ, numbers) }), true);
        }

        public static string GetNotJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            return Join(Pick(JiZhiAll(isZDZ), count, null, JiZhi(isZDZ, numbers)), true);
        }

        public static bool IsJiZhi(string curNumbers, bool isZDZ, params int[] numbers)
        {
            return curNumbers.IndexOf(Pad(JiZhi(isZDZ, numbers))) > -1;
        }
        #endregion

        #region 连号个数、大小个数、单双个数
        /// <summary>
        /// 相邻两个号（按开奖顺序）相差 1 的对数
        /// </summary>
        static int LHGS(int[] numbers)
        {
            int lhgs = 0;
            for (int i = 0; i < numbers.Length - 1; i++)
            {
                // Compares neighbours in the order given, without sorting, so 4,9,3,8 has no pairs
                // while the sorted 3,4,8,9 has two.
                if (Math.Abs(numbers[i] - numbers[i + 1]) == 1)
                    lhgs++;
            }
            return lhgs;
        }

        /// <summary>
        /// 大于 10 的个数（isDa）或不大于 10 的个数
        /// </summary>
        static int DXGS(bool isDa, int[] numbers)
        {
            // Numbers above 10 count as 大, so 10 itself counts as 小.
            return numbers.Count(p => (p > 10) == isDa);
        }

        /// <summary>
        /// 单数的个数（isDan）或双数的个数
        /// </summary>
        static int DSGS(bool isDan, int[] numbers)
        {
            return numbers.Count(p => (p % 2 == 1) == isDan);
        }

        /// <summary>
        /// 随机连号个数（0 至 numberCount - 1）
        /// </summary>
        public static string GetRLHGS(int count, int numberCount)
        {
            return Join(Pick(Enumerable.Range(0, numberCount), count, null), true);
        }

        public static string GetHaveLHGS(int count, int[] numbers)
        {
            // At most Length - 1 neighbour pairs exist, so the range from 0 to Length - 1 covers
            // every possible count.
            return Join(Pick(Enumerable.Range(0, numbers.Length), count, new[] { LHGS(numbers) }), true);
        }

        public static string GetNotLHGS(int count, int[] numbers)
        {
            return Join(Pick(Enumerable.Range(0, numbers.Length), count, null, LHGS(numbers)), true);
        }

        public static bool IsLHGS(string curNumbers, params int[] numbers)
        {
            // The count is padded, e.g. 2 becomes "02", to match lists built with padding.
            return curNumbers.IndexOf(Pad(LHGS(numbers))) > -1;
        }

        /// <summary>
        /// 随机大小个数（0 至 numberCount）
        /// </summary>
        public static string GetRDXGS(int count, int numberCount)
        {
            return Join(Pick(Enumerable.Range(0, numberCount + 1), count, null), true);
        }

        public static string GetHaveDXGS(int count, bool isDa, params int[] numbers)
        {
            // Counts run from 0 to numbers.Length, so eight numbers give nine candidates.
            return Join(Pick(Enumerable.Range(0, numbers.Length + 1), count, new[] { DXGS(isDa, numbers) }), true);
        }

        public static string GetNotDXGS(int count, bool isDa, params int[] numbers)
        {
            return Join(Pick(Enumerable.Range(0, numbers.Length + 1), count, null, DXGS(isDa, numbers)), true);
        }

        public static bool IsDXGS(string curNumbers, bool isDa, params int[] numbers)
        {
            return curNumbers.IndexOf(Pad(DXGS(isDa, numbers))) > -1;
        }

        /// <summary>
        /// 随机单双个数（0 至 numberCount）
        /// </summary>
        public static string GetRDSGS(int count, int numberCount)
        {
            // Odd/even counts use the same range, 0 to numberCount, as size counts, so the
            // size-count picker is reused.
            return GetRDXGS(count, numberCount);
        }

        public static string GetHaveDSGS(int count, bool isDan, params int[] numbers)
        {
            return Join(Pick(Enumerable.Range(0, numbers.Length + 1), count, new[] { DSGS(isDan, numbers) }), true);
        }

        public static string GetNotDSGS(int count, bool isDan, params int[] numbers)
        {
            return Join(Pick(Enumerable.Range(0, numbers.Length + 1), count, null, DSGS(isDan, numbers)), true);
        }

        public static bool IsDSGS(string curNumbers, bool isDan, params int[] numbers)
        {
            return curNumbers.IndexOf(Pad(DSGS(isDan, numbers))) > -1;
        }
        #endregion
    }
}
