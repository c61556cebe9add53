/*
 * Generates random picks of digits 0–9 and of paired labels, and tests picks against drawn
 * numbers. Most attributes (digits, size, parity, prime/composite, 龙虎, 庄闲, remainder mod 3,
 * extreme value, sum, span, group type) come with up to four methods. A GetR method draws at
 * random. A GetHave method builds a pick that includes the value derived from the given numbers. A
 * GetNot method builds one that leaves it out. An Is method tests a pick string against numbers.
 * All randomness comes from the one shared R. Picks are comma-joined strings, and multi-position
 * picks join one set per position with " - ", which IsDWHave and IsDWNot split on '-'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace L.BrineLor.PL5.Classes
{
    public class Numbers
    {
        /// <summary>
        /// Single generator shared by every method here, so all draws come from one sequence.
        /// </summary>
        public static readonly Random R = new Random();
        public static string GetNumbers(int count)
        {
            // Passes no forced digits, so all count digits are drawn at random from 0–9.
            return GetHaveNumbers(count);
        }
        public static string GetArrayNumbers(int count,int numberCount)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < numberCount; i++)
            {
                // Each set is drawn independently, so the same digit may appear in several sets.
                sb.Append(GetNumbers(count)+" - ");
            }
            // Strips the trailing " - ": with count 2 and numberCount 2, "1,5 - 3,8 - " becomes
            // "1,5 - 3,8"; numberCount 0 gives "".
            return sb.ToString().Trim().TrimEnd('-').Trim();
        }
        public static string GetHaveNumbers(int count, params int[] number)
        {
            // Pool of unused digits; removing each digit as it is taken keeps the result free of
            // duplicates.
            List<int> zzxhm = new List<int>();
            for (int i = 0; i <= 9; i++)
            {
                zzxhm.Add(i);
            }
            List<int> rtn = new List<int>();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    var n = number[i];
                    // Forced digits outside 0–9 or repeated are skipped and do not reduce count.
                    if (zzxhm.Contains(n))
                    {
                        zzxhm.Remove(n);
                        rtn.Add(n);
                        count--;
                    }
                }
            }
            // count is now how many digits are still needed; more than the pool holds (above 10 in
            // total) empties it, and indexing the empty list throws.
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Indexes by position and then removes by value; the pool holds distinct
                    // digits, so exactly that digit goes.
                    var n = zzxhm[R.Next(0, zzxhm.Count)];
                    rtn.Add(n);
                    zzxhm.Remove(n);
                }
            }
            rtn = rtn.OrderBy(p => p).ToList();
            // A negative count means more digits were forced than asked for. With count 1 and
            // forced {3,7}, count is -1 and one random entry is removed, giving "3" or "7", so
            // forced digits themselves can be dropped.
            if (count < 0)
            {
                for (int i = count; i < 0; i++)
                {
                    rtn.RemoveAt(R.Next(0, rtn.Count));
                }
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rtn.Count; i++)
            {
                sb.Append(rtn[i] + ",");
            }
            // Output is sorted and comma-joined, e.g. "2,5,9".
            return sb.ToString().TrimEnd(',');
        }
        public static string GetNotNumbers(int count, params int[] number)
        {
            // Excluded digits that were in range, used only once every other digit has been taken.
            List<int> ycNumber = new List<int>() {  };
            List<int> zzxhm = new List<int>();
            for (int i = 0; i <= 9; i++)
            {
                zzxhm.Add(i);
            }
            List<int> rtn = new List<int>();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    if (zzxhm.Contains(number[i]))
                    {
                        zzxhm.Remove(number[i]);
                        ycNumber.Add(number[i]);
                    }
                }
            }
            // With count 3 and excluded {4}, all three come from the other nine digits; with count
            // 10, the nine come first and 4 last. Above that both lists are empty and indexing
            // throws.
            for (int i = 0; i < count; i++)
            {
                var n = zzxhm.Count > 0 ? zzxhm[R.Next(0, zzxhm.Count)] : ycNumber[R.Next(0, ycNumber.Count)];
                rtn.Add(n);
                // Removes from whichever list n was taken from, tested the same way as in the pick
                // above.
                if (zzxhm.Count > 0)
                    zzxhm.Remove(n);
                else
                    ycNumber.Remove(n);
            }
            rtn = rtn.OrderBy(p => p).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rtn.Count; i++)
            {
                sb.Append(rtn[i] + ",");
            }
            return sb.ToString().TrimEnd(',');
        }
        /// <summary>
        /// True when any source value appears as a substring of the pick; for single digits against
        /// "1,3,5", {3,8} gives true.
        /// </summary>
        public static bool IsBDWHave(int[] sourceNumbers, string numbers)
        {
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (numbers.IndexOf(sourceNumbers[i].ToString()) > -1)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True only when every source value appears; an empty source array gives true.
        /// </summary>
        public static bool IsZXHave(int[] sourceNumbers, string numbers)
        {
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (numbers.IndexOf(sourceNumbers[i].ToString()) == -1)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Like IsZXHave but counts repeats: each match is consumed, so {2,2} against "2,5" finds
        /// the first 2, leaves "5,", and fails on the second.
        /// </summary>
        public static bool IsZ2Z6Have(int[] sourceNumbers, string numbers)
        {
            // The trailing comma lets the last entry be removed by the same "d," pattern. Only the
            // first "d," is removed, so a second d in the string still matches.
            numbers += ",";
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (numbers.IndexOf(sourceNumbers[i].ToString()) == -1)
                {
                    return false;
                }
                numbers = numbers.Remove(numbers.IndexOf(sourceNumbers[i] + ","), (sourceNumbers[i] + ",").Length);
            }
            return true;
        }
        /// <summary>
        /// Builds one set per position, each forced to hold the number at that position.
        /// </summary>
        public static string GetHaveArrayNumbers(int count, params int[] number)
        {
            StringBuilder sb = new StringBuilder();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    // Each position's set has count digits and always holds number[i]; a null or
                    // empty array gives "".
                    sb.Append(GetHaveNumbers(count, number[i]) + " - ");
                }
            }
            return sb.ToString().Trim().TrimEnd('-').Trim();
        }
        public static string GetNotArrayNumbers(int count, params int[] number)
        {
            R.Next(0, number.Length);
            StringBuilder sb = new StringBuilder();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    // Each position's set avoids number[i] unless count exceeds nine.
                    sb.Append(GetNotNumbers(count, number[i]) + " - ");
                }
            }
            return sb.ToString().Trim().TrimEnd('-').Trim();
        }
        public static bool IsDWHave(int[] sourceNumbers, string numbers)
        {
            // Segment i of the pick is matched against source i; there must be at least as many
            // segments as sources or indexing throws.
            var str = numbers.Split('-');
            int cont = 0;
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (str[i].Trim().IndexOf(sourceNumbers[i].ToString()) > -1)
                {
                    cont += 1;
                }
            }
            // True only when every position holds its digit: {3,8} against "1,3 - 2,8" gives true.
            return cont == sourceNumbers.Length;
        }
        public static bool IsDWNot(int[] sourceNumbers, string numbers)
        {
            var str = numbers.Split('-');
            // Returns false as soon as any position holds its own digit, so true means none does.
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                if (str[i].Trim().IndexOf(sourceNumbers[i].ToString()) > -1)
                {
                    return false;
                }
            }
            return true;
        }

        public static string GetRSize()
        {
            // Picks one of the two characters at random.
            return "大小"[R.Next(0, 2)].ToString();
        }
        public static string GetHaveSize(int number, int min)
        {
            // Only values strictly above min are "大"; with min 4, 5 gives "大" and 4 gives "小".
            if (number > min) return "大"; else return "小";
        }
        public static string GetNotSize(int number, int min)
        {
            if (number > min) return "小"; else return "大";
        }
        public static bool IsSize(int number, int min, string size)
        {
            // The number's label is looked up in size, so a string holding both characters always
            // matches.
            return size.IndexOf(number <= min ? "小" : "大") > -1;
        }
        public static string GetRDS()
        {
            return "单双"[R.Next(0, 2)].ToString();
        }
        public static string GetHaveDS(int number)
        {
            // Remainder 0 gives "双"; any other gives "单".
            if (number % 2 <= 0) return "双"; else return "单";
        }
        public static string GetNotDS(int number)
        {
            if (number % 2 <= 0) return "单"; else return "双";
        }
        public static bool IsDS(int number, string ycNumbers)
        {
            return ycNumbers.IndexOf(number % 2 > 0 ? "单" : "双") > -1;
        }
        public static string GetRZH()
        {
            return "质合"[R.Next(0, 2)].ToString();
        }
        public static string GetHaveZH(int number)
        {
            // Digits 1, 2, 3, 5 and 7 give "质"; 0, 4, 6, 8 and 9 give "合". The test is a substring
            // search, so it only sorts single digits this way.
            return "1,2,3,5,7".IndexOf(number.ToString()) > -1 ? "质" : "合";
        }
        public static string GetNotZH(int number)
        {
            return "1,2,3,5,7".IndexOf(number.ToString()) > -1 ? "合" : "质";
        }
        public static bool IsZH(int number, string ycNumbers)
        {
            return ycNumbers.IndexOf("1,2,3,5,7".IndexOf(number.ToString()) > -1 ? "质" : "合") > -1;
        }
        public static string GetRLong()
        {
            return "龙虎"[R.Next(0, 2)].ToString();
        }
        public static string GetHaveLong(params int[] numbers)
        {
            // Only the first two numbers are compared; a tie falls to "虎" here and to "龙" in
            // GetNotLong.
            if (numbers[0] > numbers[1]) return "龙";
            else return "虎";
        }
        public static string GetNotLong(params int[] numbers)
        {
            if (numbers[0] > numbers[1]) return "虎";
            else return "龙";
        }
        public static bool IsLong(string l, params int[] numbers)
        {
            // A tie keeps "和", so with 5 and 5 only a pick string holding "和" matches.
            var key = "和";
            if (numbers[0] > numbers[1])
            {
                key = "龙";
            }
            else if (numbers[0] < numbers[1])
            {
                key = "虎";
            }
            return l.IndexOf(key) > -1;
        }
        public static int IsSerarchLong(LotteryData ld)
        {
            var haoma = ld.OpenCode.Split(',');
            // Compares the first and fifth comma-split entries as text: equal gives 0, otherwise
            // -1. OpenCode needs at least five entries.
            if (haoma[0] == haoma[4]) return 0;
            return -1;
        }

        public static string GetRZhuangXian()
        {
            return "庄闲"[R.Next(0, 2)].ToString();
        }
        public static string GetHaveZhuangXian(params int[] numbers)
        {
            if (numbers[0] > numbers[1]) return "庄";
            else return "闲";
        }
        public static string GetNotZhuangXian(params int[] numbers)
        {
            if (numbers[0] > numbers[1]) return "闲";
            else return "庄";
        }
        public static bool IsZhuangXian(string l, params int[] numbers)
        {
            // Ties give "和", as in IsLong.
            var key = "和";
            if (numbers[0] > numbers[1])
            {
                key = "庄";
            }
            else if (numbers[0] < numbers[1])
            {
                key = "闲";
            }
            return l.IndexOf(key) > -1;
        }
        public static int IsSerarchZhuangXian(LotteryData ld)
        {
            var haoma = ld.OpenCode.Split(',');
            if (haoma[0] == haoma[4]) return 0;
            return -1;
        }

        public static string GetR012(int count)
        {
            List<int> all = new List<int>() { 0, 1, 2 };

            List<int> ret = new List<int>();
            // Draws until count distinct remainders are found, kept in draw order and not sorted.
            // Only three exist, so a count above 3 never ends, and a count of 0 or less gives "".
            while (ret.Count < count)
            {
                var n = all[R.Next(0, all.Count)];
                if (!ret.Contains(n))
                    ret.Add(n);
            }
            string rt = "";
            for (int i = 0; i < ret.Count; i++)
            {
                rt += ret[i] + ",";
            }
            return rt.TrimEnd(',');
        }
        public static string GetHave012(int count, int number)
        {
            List<int> all = new List<int>() { 0, 1, 2 };
            // Reduced to its remainder first, so 7 becomes 1.
            number = number % 3;
            if (count <= 1)
            {
                return number + "";
            }
            all.Remove(number);
            // Any count above 1 gives exactly two values, a random other remainder then the
            // number's own: for 7, "0,1" or "2,1".
            return all[R.Next(0, all.Count)] + "," + number;
        }
        public static string GetNot012(int count, int number)
        {
            List<int> all = new List<int>() { 0, 1, 2 };
            number = number % 3;
            all.Remove(number);
            string r = "";
            // Only two remainders remain, so a count above 2 empties the list and indexing throws;
            // for 4 with count 1, the result is "0" or "2".
            for (int i = 0; i < count; i++)
            {
                var x = all[R.Next(0, all.Count)];
                r += x + ",";
                all.Remove(x);
            }
            return r.TrimEnd(',');
        }
        public static bool Is012(int number, string _012)
        {
            // Substring test of the remainder digit: 5 has remainder 2, so it matches "0,2".
            return _012.IndexOf((number % 3).ToString()) > -1;
        }
        public static string GetHaveJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> all = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            // -1 marks no value yet; with isZDZ true the loop keeps the largest number, otherwise
            // the smallest. With no numbers it stays -1 and lands in the result.
            int jz = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (jz < 0 || numbers[i] > jz) jz = numbers[i];
                }
                else
                {
                    if (jz < 0 || numbers[i] < jz) jz = numbers[i];
                }
            }
            List<int> ret = new List<int>() { jz };
            all.Remove(jz);
            // The extreme already fills one slot: with {3,7,1}, isZDZ false and count 3, the
            // result is 1 plus two other random digits, sorted.
            count -= 1;
            for (int i = 0; i < count; i++)
            {
                jz = all[R.Next(0, all.Count)];
                ret.Add(jz);
                all.Remove(jz);
            }
            ret = ret.OrderBy(p => p).ToList();
            string r = "";
            for (int i = 0; i < ret.Count; i++)
            {
                r += ret[i] + ",";
            }
            return r.TrimEnd(',');

        }
        public static string GetNotJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> all = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            int jz = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (jz < 0 || numbers[i] > jz) jz = numbers[i];
                }
                else
                {
                    if (jz < 0 || numbers[i] < jz) jz = numbers[i];
                }
            }
            List<int> ret = new List<int>() {  };
            // Picks count digits from the nine that are not the extreme.
            all.Remove(jz);
            for (int i = 0; i < count; i++)
            {
                jz = all[R.Next(0, all.Count)];
                ret.Add(jz);
                all.Remove(jz);
            }
            ret = ret.OrderBy(p => p).ToList();
            string r = "";
            for (int i = 0; i < ret.Count; i++)
            {
                r += ret[i] + ",";
            }
            return r.TrimEnd(',');

        }
        public static bool IsJiZhi(string curNumbers, bool isZDZ, params int[] numbers)
        {
            int jz = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isZDZ)
                {
                    if (jz < 0 || numbers[i] > jz) jz = numbers[i];
                }
                else
                {
                    if (jz < 0 || numbers[i] < jz) jz = numbers[i];
                }
            }
            // Same extreme as the two builders, matched as a substring of the pick.
            return curNumbers.IndexOf(jz.ToString()) > -1;
        }

        public static string GetRHZ(int count, int numberCount)
        {
            // A sum of numberCount digits lies in 0 to numberCount*9; the +1 makes that bound
            // inclusive for Next, e.g. 0–27 for three digits.
            int maxcount = numberCount * 9 + 1;
            List<int> rtn = new List<int>();
            int i = 0;
            // Redraws until count distinct sums exist; a count above maxcount never ends.
            while (i < count)
            {
                int n = R.Next(0, maxcount);
                if (!rtn.Contains(n))
                {
                    rtn.Add(n);
                    i++;
                }
            }
            rtn = rtn.OrderBy(p => p).ToList();
            StringBuilder sb = new StringBuilder();
            for (i = 0; i < rtn.Count; i++)
            {
                // Sums are zero-padded to two digits, e.g. "03,15".
                sb.Append(string.Format("{0:00}", rtn[i]) + ",");
            }
            return sb.ToString().TrimEnd(',');
        }
        public static string GetHaveHZ(int count, params int[] numbers)
        {
            int n = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                n += numbers[i];
            }
            int maxcount = numbers.Length * 9 + 1;

            // The actual sum is always included: {1,2,3} gives 06 plus count-1 other distinct
            // sums. A count of 1 or less yields only the sum.
            List<int> rtn = new List<int>() { n };
            count -= 1;
            int x = 0;
            while (x < count)
            {
                int j = R.Next(0, maxcount);
                if (!rtn.Contains(j))
                {
                    rtn.Add(j);
                    x++;
                }
            }
            rtn = rtn.OrderBy(p => p).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rtn.Count; i++)
            {
                sb.Append(string.Format("{0:00}", rtn[i]) + ",");
            }
            return sb.ToString().TrimEnd(',');
        }
        public static string GetNotHZ(int count, params int[] numbers)
        {
            int n = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                n += numbers[i];
            }
            int maxcount = numbers.Length * 9 + 1;

            List<int> rtn = new List<int>() { };

            int x = 0;
            while (x < count)
            {
                int j = R.Next(0, maxcount);
                // Skips the actual sum, so only maxcount-1 values qualify and a count at or above
                // maxcount never ends.
                if (!rtn.Contains(j) && j != n)
                {
                    rtn.Add(j);
                    x++;
                }
            }
            rtn = rtn.OrderBy(p => p).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rtn.Count; i++)
            {
                sb.Append(string.Format("{0:00}", rtn[i]) + ",");
            }
            return sb.ToString().TrimEnd(',');
        }
        public static bool IsHZ(string curNumbers, params int[] numbers)
        {
            int n = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                n += numbers[i];
            }
            // Wrapping both sides in commas matches whole entries, so sum 6 finds ",06," in
            // ",06,16," but not in ",16,".
            return ("," + curNumbers + ",").IndexOf("," + string.Format("{0:00}", n) + ",") > -1;
        }

        public static string GetHaveKD(int count, int[] numbers)
        {
            int min = -1;
            int max = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (min < 0 || min > numbers[i]) min = numbers[i];
                if (max < 0 || max < numbers[i]) max = numbers[i];
            }
            // Span of the numbers, 0–9 for digits: {2,9,4} gives 9-2=7.
            int kd = max - min;
            List<int> all = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            List<int> nums = new List<int>();
            all.Remove(kd);
            nums.Add(kd);
            // The span fills one slot; the other count-1 digits are random and distinct.
            count--;
            for (int i = 0; i < count; i++)
            {
                var x = all[R.Next(0, all.Count)];
                nums.Add(x);
                all.Remove(x);
            }
            nums = nums.OrderBy(p => p).ToList();
            var r = "";
            for (int i = 0; i < nums.Count; i++)
            {
                r += nums[i] + ",";
            }
            return r.TrimEnd(',');
        }

        public static string GetNotKD(int count, int[] numbers)
        {
            int min = -1;
            int max = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (min < 0 || min > numbers[i]) min = numbers[i];
                if (max < 0 || max < numbers[i]) max = numbers[i];
            }
            int kd = max - min;
            List<int> all = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            List<int> nums = new List<int>();
            // Picks count digits from the nine that differ from the span; a count above nine
            // empties the list and indexing throws.
            all.Remove(kd);
            for (int i = 0; i < count; i++)
            {
                var x = all[R.Next(0, all.Count)];
                nums.Add(x);
                all.Remove(x);
            }
            nums = nums.OrderBy(p => p).ToList();
            var r = "";
            for (int i = 0; i < nums.Count; i++)
            {
                r += nums[i] + ",";
            }
            return r.TrimEnd(',');
        }

        public static bool IsKD(string curNumbers, params int[] numbers)
        {
            int min = -1;
            int max = -1;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (min < 0 || min > numbers[i]) min = numbers[i];
                if (max < 0 || max < numbers[i]) max = numbers[i];
            }
            int kd = max - min;
            // Substring test; the span is one digit for digit input.
            return curNumbers.IndexOf(kd.ToString()) > -1;
        }

        public static string GetRXT()
        {
            return R.Next(0, 2) == 0 ? "组三" : "组六";
        }
        public static string GetHaveXT(int[] numbers)
        {
            List<int> ret = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!ret.Contains(numbers[i])) ret.Add(numbers[i]);
            }
            // Two distinct values give "组三" and three give "组六"; any other count, such as all
            // equal, falls back to a random label.
            if (ret.Count == 2) return "组三";
            else if (ret.Count == 3) return "组六";
            else return R.Next(0, 2) == 0 ? "组三" : "组六";
        }
        public static string GetNotXT(int[] numbers)
        {
            List<int> ret = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!ret.Contains(numbers[i])) ret.Add(numbers[i]);
            }
            // Opposite labels, with the same random fallback.
            if (ret.Count == 2) return "组六";
            else if (ret.Count == 3) return "组三";
            else return R.Next(0, 2) == 0 ? "组三" : "组六";
        }
        public static bool IsXT(string zt, params int[] numbers)
        {
            List<int> ret = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                if (!ret.Contains(numbers[i])) ret.Add(numbers[i]);
            }
            // Any distinct count other than 2 or 3, including all equal, keeps "豹子".
            string key = "豹子";
            if (ret.Count == 2) key = "组三";
            else if (ret.Count == 3) key = "组六";
            return zt.IndexOf(key) > -1;
        }
        public static int IsSearchXT(string key, LotteryData ld)
        {
            List<int> index = null;
            // The key picks three positions of OpenCode: positions 2–4, 0–2 or 1–3. Any other key
            // leaves index null, and reading index.Count throws.
            if (key == "H3Z3Z6DM")
            {
                index = new List<int>() { 2, 3, 4 };
            }
            else if (key == "Q3Z3Z6DM")
            {
                index = new List<int>() { 0, 1, 2 };
            }
            else if (key == "Z3Z3Z6DM")
            {
                index = new List<int>() { 1, 2, 3 };
            }
            var openCodes = ld.OpenCode.Split(',');
            List<int> ret = new List<int>();
            for (int i = 0; i < index.Count; i++)
            {
                // Entries are parsed as integers; non-numeric text makes Convert throw.
                int loc = Convert.ToInt32(openCodes[index[i]]);
                if (!ret.Contains(loc)) ret.Add(loc);
            }
            // Returns 0 only when all three chosen digits are equal, otherwise -1.
            if (ret.Count == 1)
            {
                return 0;
            }
            return -1;
        }
    }
}
