/*
 * Builds random picks of numbers from 1 to 80 and checks picks against a drawn set of numbers.
 * Most features come as a group of four static methods: GetR… returns a purely random pick,
 * GetHave… builds a pick that includes the value derived from the draw, GetNot… builds one that
 * leaves that value out, and Is… tests a stored pick string against the draw. The derived values
 * include how many draw numbers exceed 40, odd/even majorities, the draw sum modulo a base, the
 * spread and the extreme of the draw, and counts of adjacent pairs. Every random choice comes from
 * the one shared Random in R. Picks come back as comma-joined text, mostly sorted and zero-padded
 * to two digits, and the Is… methods search that text by substring.
 */
namespace L.BrineLor.KL8.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Every member is static, so callers use the class without creating an instance; R is the only
    /// state shared between calls.
    /// </summary>
    public class Numbers
    {
        /// <summary>
        /// One generator serves every method, so the picks each call makes depend on how many
        /// random draws earlier calls used; System.Random is not thread-safe.
        /// </summary>
        public static readonly Random R = new Random();

        /// <summary>
        /// Passes an empty forced list to GetHaveNumbers, so the result is count distinct random
        /// values from 1..80, for example "07,22,65" for count 3.
        /// </summary>
        public static string GetNumbers(int count)
        {
            return GetHaveNumbers(count, new int[0]);
        }

        /// <summary>
        /// Each of the numberCount picks is drawn on its own, so a value can show up in more than
        /// one pick; with numberCount 0 the result is an empty string.
        /// </summary>
        public static string GetArrayNumbers(int count, int numberCount)
        {
            StringBuilder number = new StringBuilder();
            for (int i = 0; i < numberCount; i++)
            {
                number.Append(GetNumbers(count) + " - ");
            }
            // The Trim, TrimEnd('-') and Trim sequence strips the trailing separator: "01,02 -
            // 05,09 - " becomes "01,02 - 05,09".
            return number.ToString().Trim().TrimEnd(new char[] { '-' }).Trim();
        }

        /// <summary>
        /// Returns a sorted pick of count values from 1..80 that starts from the given numbers.
        /// Each usable given number moves from the pool into the pick and lowers count, and the
        /// rest of count is filled at random. If more numbers are given than count, count goes
        /// negative and that many entries are dropped at random after sorting, so forced numbers
        /// can be removed as well. Example: count 2 with {5, 9, 12} leaves count at -1, and one of
        /// the three is removed, giving a result such as "05,12".
        /// </summary>
        public static string GetHaveNumbers(int count, params int[] number)
        {
            // The pool shrinks as values are taken; once it is empty, R.Next(0, 0) returns 0 and
            // numbers[0] throws, so count must fit in what is left of 1..80.
            List<int> numbers = new List<int>();
            for (int i = 1; i <= 80; i++)
            {
                numbers.Add(i);
            }
            List<int> curNumbers = new List<int>();
            // params still lets a caller pass an explicit null; this check treats that the same as
            // passing no forced numbers.
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    int curNumber = number[i];
                    // Testing against the shrinking pool ignores values outside 1..80 and any
                    // repeat of a value already taken, and neither of these lowers count.
                    if (numbers.Contains(curNumber))
                    {
                        numbers.Remove(curNumber);
                        curNumbers.Add(curNumber);
                        count--;
                    }
                }
            }
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // The pool is indexed by a random position, and the value found there is then
                    // removed by value, so no value can be picked twice.
                    int index = numbers[R.Next(0, numbers.Count)];
                    curNumbers.Add(index);
                    numbers.Remove(index);
                }
            }
            // Sorting happens before the negative-count trim, so the values that remain stay in
            // ascending order.
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            // count below zero means more numbers were forced than requested; the loop runs -count
            // times, removing one random entry each time.
            if (count < 0)
            {
                for (int i = count; i < 0; i++)
                {
                    curNumbers.RemoveAt(R.Next(0, curNumbers.Count));
                }
            }
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < curNumbers.Count; i++)
            {
                // PadLeft turns 1..9 into "01".."09", which matches the padded search text that
                // the Is… methods build.
                result.Append(curNumbers[i].ToString().PadLeft(2, '0') + ",");
            }
            return result.ToString().TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Returns count distinct random values from 1..80, leaving out every given number; values
        /// outside 1..80 in the list are ignored. The pool is 80 minus the excluded values, and
        /// count must not exceed that, or indexing an empty pool throws.
        /// </summary>
        public static string GetNotNumbers(int count, params int[] number)
        {
            List<int> numbers = new List<int>();
            for (int i = 1; i <= 80; i++)
            {
                numbers.Add(i);
            }
            List<int> curNumbers = new List<int>();
            if (number != null)
            {
                for (int i = 0; i < number.Length; i++)
                {
                    if (numbers.Contains(number[i]))
                    {
                        numbers.Remove(number[i]);
                    }
                }
            }
            // Removing each pick from the pool keeps the values distinct.
            for (int i = 0; i < count; i++)
            {
                int index = numbers[R.Next(0, numbers.Count)];
                curNumbers.Add(index);
                numbers.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result.Append(curNumbers[i].ToString().PadLeft(2, '0') + ",");
            }
            return result.ToString().TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Returns true as soon as any source number, padded to two digits, occurs in the pick
        /// text, and false for an empty source array. Example: source {3, 44} checked against
        /// "03,17" is true.
        /// </summary>
        public static bool IsBDWHave(int[] sourceNumbers, string numbers)
        {
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                // The search term is padded to two digits, so 3 looks for "03".
                if (numbers.IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) > -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a pick of count values that contains at least rxCount numbers chosen at random
        /// from the draw, then fills the rest from 1..80 and returns it sorted and padded. It needs
        /// rxCount to be no more than number.Length, and count to be no more than 80, or one of the
        /// two while loops cannot finish.
        /// </summary>
        public static string GetHaveRX(int count, int rxCount, int[] number)
        {
            List<int> numbers = new List<int>();
            List<int> allNumbers = new List<int>();
            // allNumbers records positions already used, not values, so each draw slot is taken at
            // most once. Example: with a draw of {4, 18, 60} and rxCount 2, two of the three slots
            // are chosen.
            while (numbers.Count < rxCount)
            {
                int index = R.Next(0, number.Length);
                if (!allNumbers.Contains(index))
                {
                    numbers.Add(number[index]);
                    allNumbers.Add(index);
                }
            }
            // The filler comes from 1..80 (the bound 81 is exclusive) and skips values
            // already chosen. It can still land on other draw numbers, so the pick may share more
            // than rxCount numbers with the draw.
            while (numbers.Count < count)
            {
                int item = R.Next(1, 81);
                if (!numbers.Contains(item))
                {
                    numbers.Add(item);
                }
            }
            // Sorting is done after both loops, so forced and filler values end up interleaved in
            // ascending order.
            numbers = numbers.OrderBy<int, int>(p => p).ToList<int>();
            string value = "";
            for (int i = 0; i < numbers.Count; i++)
            {
                value = value + numbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return value.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Builds a pick of count values from 1..80 that holds at most rxCount - 1 draw numbers.
        /// Values are drawn at random, and repeats are rejected by the Contains check.
        /// </summary>
        public static string GetNotRX(int count, int rxCount, int[] number)
        {
            List<int> numbers = new List<int>();
            // numberMaps starts as a copy of the draw. Each draw number accepted into the pick is
            // removed from it, so number.Length - numberMaps.Count is the count of draw numbers
            // already taken.
            List<int> numberMaps = number.ToList<int>();
            while (numbers.Count < count)
            {
                int item = R.Next(1, 81);
                if (!numbers.Contains(item))
                {
                    if (numberMaps.Contains(item))
                    {
                        // Once rxCount - 1 draw numbers are in, any further draw number is
                        // skipped. Example: with rxCount 3, the first two are accepted and the
                        // third is skipped; with rxCount 1 or less, every draw number is skipped.
                        if ((number.Length - numberMaps.Count) >= (rxCount - 1))
                        {
                            continue;
                        }
                        numberMaps.Remove(item);
                    }
                    numbers.Add(item);
                }
            }
            numbers = numbers.OrderBy<int, int>(p => p).ToList<int>();
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < numbers.Count; i++)
            {
                result.Append(numbers[i].ToString().PadLeft(2, '0') + ",");
            }
            return result.ToString().TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Counts the draw numbers whose padded form occurs in the pick text. Example: a draw of
        /// {4, 18, 60} against "04,18,33" gives 2 with rxCount 2, and 0 with rxCount 3.
        /// </summary>
        public static int IsRX(int rxCount, int[] number, string numbers)
        {
            int result = 0;
            List<int> numberList = number.ToList<int>();
            for (int i = 0; i < numberList.Count; i++)
            {
                if (numbers.IndexOf(numberList[i].ToString().PadLeft(2, '0')) > -1)
                {
                    result++;
                }
            }
            // A hit count below rxCount is reported as 0, so callers cannot tell a near miss from
            // no hits at all.
            if (result < rxCount)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Indexing the two-character string with 0 or 1 returns "上" or "下" with equal odds.
        /// </summary>
        public static string GetRSZX()
        {
            return "上下"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// Counts the draw values above 40. More than 10 returns "上", fewer than 10 returns "下",
        /// and exactly 10 returns either at random. Example: 12 values above 40 gives "上".
        /// </summary>
        public static string GetHaveSZX(int[] number)
        {
            int count = 0;
            for (int i = 0; i < number.Length; i++)
            {
                if (number[i] > 40)
                {
                    count++;
                }
            }
            if (count > 10)
            {
                return "上";
            }
            if (count < 10)
            {
                return "下";
            }
            // A tie of exactly 10 has no label of its own here, so either one is returned at
            // random.
            return "上下"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// Returns the label opposite to GetHaveSZX: 10 or fewer values above 40 gives "上", and
        /// more gives "下". Unlike GetHaveSZX, the tie at 10 always gives "上".
        /// </summary>
        public static string GetNotSZX(int[] number)
        {
            int count = 0;
            for (int i = 0; i < number.Length; i++)
            {
                if (number[i] > 40)
                {
                    count++;
                }
            }
            if (count <= 10)
            {
                return "上";
            }
            return "下";
        }

        /// <summary>
        /// Compares the label as an exact string. "上" wins above 10, "下" below 10, and on exactly
        /// 10 only "和" matches, which none of the three generators above return.
        /// </summary>
        public static bool IsSZX(int[] number, string numbers)
        {
            int count = 0;
            for (int i = 0; i < number.Length; i++)
            {
                if (number[i] > 40)
                {
                    count++;
                }
            }
            if (count > 10)
            {
                return (numbers == "上");
            }
            if (count < 10)
            {
                return (numbers == "下");
            }
            return (numbers == "和");
        }

        /// <summary>
        /// Returns "奇" or "偶" with equal odds.
        /// </summary>
        public static string GetRZSJO()
        {
            return "奇偶"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// count1 tallies odd values and count2 even ones. "奇" is returned when odd values are the
        /// majority, "偶" when even values are, and a tie gives a random label. Example: {1, 3, 4}
        /// gives "奇".
        /// </summary>
        public static string GetHaveZSJO(int[] number)
        {
            int count1 = 0;
            int count2 = 0;
            for (int i = 0; i < number.Length; i++)
            {
                if ((number[i] % 2) == 0)
                {
                    count2++;
                }
                else
                {
                    count1++;
                }
            }
            if (count1 > count2)
            {
                return "奇";
            }
            if (count2 > count1)
            {
                return "偶";
            }
            // A tie has no label of its own here, so GetRZSJO picks one at random.
            return GetRZSJO();
        }

        /// <summary>
        /// Returns the minority side's label, the opposite of GetHaveZSJO: {1, 3, 4} gives "偶". A
        /// tie gives a random label, just as GetHaveZSJO does.
        /// </summary>
        public static string GetNotZSJO(int[] number)
        {
            int count1 = 0;
            int count2 = 0;
            for (int i = 0; i < number.Length; i++)
            {
                if ((number[i] % 2) == 0)
                {
                    count2++;
                }
                else
                {
                    count1++;
                }
            }
            if (count1 > count2)
            {
                return "偶";
            }
            if (count2 > count1)
            {
                return "奇";
            }
            return GetRZSJO();
        }

        /// <summary>
        /// Compares the label as an exact string against the majority side, and a tie matches only
        /// "和".
        /// </summary>
        public static bool IsZSJO(int[] number, string numbers)
        {
            int count1 = 0;
            int count2 = 0;
            for (int i = 0; i < number.Length; i++)
            {
                if ((number[i] % 2) == 0)
                {
                    count2++;
                }
                else
                {
                    count1++;
                }
            }
            if (count1 > count2)
            {
                return (numbers == "奇");
            }
            if (count2 > count1)
            {
                return (numbers == "偶");
            }
            return (numbers == "和");
        }

        /// <summary>
        /// Returns true only when every source number, padded to two digits, occurs in the pick
        /// text; an empty source array gives true.
        /// </summary>
        public static bool IsZXHave(int[] sourceNumbers, string numbers)
        {
            for (int i = 0; i < sourceNumbers.Length; i++)
            {
                // A single missing number ends the loop early with false.
                if (numbers.IndexOf(sourceNumbers[i].ToString().PadLeft(2, '0')) == -1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns "大" or "小" with equal odds.
        /// </summary>
        public static string GetRSize()
        {
            return "大小"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// min belongs to the "小" side: with min 40, the number 40 gives "小" and 41 gives "大".
        /// </summary>
        public static string GetHaveSize(int number, int min)
        {
            if (number <= min)
            {
                return "小";
            }
            return "大";
        }

        /// <summary>
        /// Returns the opposite of GetHaveSize, with the same boundary: with min 40, the number 40
        /// gives "大".
        /// </summary>
        public static string GetNotSize(int number, int min)
        {
            if (number <= min)
            {
                return "大";
            }
            return "小";
        }

        /// <summary>
        /// Works out the label the same way as GetHaveSize, then tests whether the given text
        /// contains it.
        /// </summary>
        public static bool IsSize(int number, int min, string size)
        {
            string param = number <= min ? "小" : "大";
            // IndexOf is used instead of equality, so a text holding both labels, such as "大小",
            // matches either outcome.
            return size.IndexOf(param) > -1;
        }

        /// <summary>
        /// Returns "单" or "双" with equal odds.
        /// </summary>
        public static string GetRMono()
        {
            return "单双"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// In C# a negative odd number has % 2 equal to -1, so only non-negative odd values give
        /// "单"; everything else gives "双".
        /// </summary>
        public static string GetHaveMono(int number)
        {
            if ((number % 2) == 1)
            {
                return "单";
            }
            return "双";
        }

        /// <summary>
        /// Returns the opposite of GetHaveMono under the same % 2 == 1 test.
        /// </summary>
        public static string GetNotMono(int number)
        {
            if ((number % 2) == 1)
            {
                return "双";
            }
            return "单";
        }

        /// <summary>
        /// Substring test, so a text holding both "单" and "双" matches any number.
        /// </summary>
        public static bool IsMono(int number, string mono)
        {
            string param = (number % 2) == 1 ? "单" : "双";
            return mono.IndexOf(param) > -1;
        }

        /// <summary>
        /// Returns count distinct remainders from {0, 1, 2} in the order they were drawn, not
        /// sorted.
        /// </summary>
        public static string GetR012(int count)
        {
            List<int> allNumber = new List<int> { 0, 1, 2 };
            List<int> number = new List<int>();
            // Rejected repeats are simply redrawn, so the loop can only finish when count is at
            // most 3.
            while (number.Count < count)
            {
                int q = allNumber[R.Next(0, allNumber.Count)];
                if (!number.Contains(q))
                {
                    number.Add(q);
                }
            }
            string res = "";
            for (int i = 0; i < number.Count; i++)
            {
                res += number[i] + ",";
            }
            return res.TrimEnd(',');
        }

        /// <summary>
        /// Returns the remainder of number mod 3 on its own when count is 1 or less. Otherwise it
        /// returns one other random remainder followed by it, so the result has two entries for any
        /// count above 1. Example: number 7 and count 2 give remainder 1 and a result of "0,1" or
        /// "2,1".
        /// </summary>
        public static string GetHave012(int count, int number)
        {
            List<int> allNumber = new List<int> { 0, 1, 2 };
            // For a non-negative number the remainder is 0, 1 or 2, which matches an entry in
            // allNumber so it can be removed from the list.
            number %= 3;
            if (count <= 1)
            {
                return number.ToString();
            }
            allNumber.Remove(number);
            return allNumber[R.Next(0, allNumber.Count)] + "," + number;
        }

        /// <summary>
        /// Returns count of the two remainders other than number % 3, in random order. A count of 2
        /// returns both, and a count above 2 would index an empty list.
        /// </summary>
        public static string GetNot012(int count, int number)
        {
            List<int> allNumber = new List<int> { 0, 1, 2 };
            number %= 3;
            allNumber.Remove(number);
            string res = "";
            for (int i = 0; i < count; i++)
            {
                int q = allNumber[R.Next(0, allNumber.Count)];
                res += q + ",";
                allNumber.Remove(q);
            }
            return res.TrimEnd(',');
        }

        /// <summary>
        /// Searches the text for the remainder digit: 14 % 3 is 2, so "0,2" matches.
        /// </summary>
        public static bool Is012(int number, string _012)
        {
            return _012.IndexOf((number % 3).ToString()) > -1;
        }

        /// <summary>
        /// Returns "质" or "合" with equal odds.
        /// </summary>
        public static string GetRZhiHe()
        {
            return "质合"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// The list holds 01 and the primes up to 79, each padded to two digits. A number found in
        /// it returns "质"; any other returns "合". Example: 9 pads to "09", which is not in the
        /// list, so "合".
        /// </summary>
        public static string GetHaveZhiHe(int number)
        {
            string numbers = ",01,02,03,05,07,11,13,17,19,23,29,31,37,41,43,47,53,59,61,67,71,73,79";
            if (numbers.IndexOf(number.ToString().PadLeft(2, '0')) <= -1)
            {
                return "合";
            }
            return "质";
        }

        /// <summary>
        /// Returns the opposite label of GetHaveZhiHe over the same list: 7 gives "合" and 9 gives
        /// "质".
        /// </summary>
        public static string GetNotZhiHe(int number)
        {
            string numbers = ",01,02,03,05,07,11,13,17,19,23,29,31,37,41,43,47,53,59,61,67,71,73,79";
            if (numbers.IndexOf(number.ToString().PadLeft(2, '0')) <= -1)
            {
                return "质";
            }
            return "合";
        }

        /// <summary>
        /// Classifies the number with the same list, then looks for that label in zh, so a text
        /// holding both labels matches any number.
        /// </summary>
        public static bool IsZhiHe(int number, string zh)
        {
            string numbers = ",01,02,03,05,07,11,13,17,19,23,29,31,37,41,43,47,53,59,61,67,71,73,79";
            string param = numbers.IndexOf(number.ToString().PadLeft(2, '0')) > -1 ? "质" : "合";
            return zh.IndexOf(param) > -1;
        }

        /// <summary>
        /// Returns "龙" or "虎" with equal odds.
        /// </summary>
        public static string GetRLong()
        {
            return "龙虎"[R.Next(0, 2)].ToString();
        }

        /// <summary>
        /// Only the first two values are compared. "龙" is returned when the first is greater;
        /// otherwise "虎", so equal values count as "虎". At least two values must be passed, or the
        /// indexing throws.
        /// </summary>
        public static string GetHaveLong(params int[] numbers)
        {
            if (numbers[0] <= numbers[1])
            {
                return "虎";
            }
            return "龙";
        }

        /// <summary>
        /// Returns the opposite label of GetHaveLong, under the same rule that equal values count
        /// as "虎".
        /// </summary>
        public static string GetNotLong(params int[] numbers)
        {
            if (numbers[0] <= numbers[1])
            {
                return "龙";
            }
            return "虎";
        }

        /// <summary>
        /// Uses the same greater-than rule as GetHaveLong, then tests for the label with IndexOf.
        /// </summary>
        public static bool IsLong(string l, params int[] numbers)
        {
            string param = numbers[0] > numbers[1] ? "龙" : "虎";
            return l.IndexOf(param) > -1;
        }

        /// <summary>
        /// Picks count distinct values from 0 to cs - 1, sorted and not padded. Example: cs 4 and
        /// count 2 can give "1,3". count must not exceed cs.
        /// </summary>
        public static string GetRHZYS(int count, int cs)
        {
            List<int> allNumber = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                allNumber.Add(i);
            }
            List<int> numbers = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int index = allNumber[R.Next(0, allNumber.Count)];
                numbers.Add(index);
                allNumber.Remove(index);
            }
            numbers = numbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < numbers.Count; i++)
            {
                result = result + numbers[i] + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Adds up the draw, takes the sum mod cs, puts that remainder in first, and then adds
        /// count - 1 other distinct remainders. Example: the draw {10, 25, 31} sums to 66, and with
        /// cs 4 that leaves 2, so count 2 gives "2" plus one of 0, 1 or 3, sorted.
        /// </summary>
        public static string GetHaveHZYS(int count, int cs, int[] numbers)
        {
            List<int> allNumber = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                allNumber.Add(i);
            }
            int sum = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                sum += numbers[i];
            }
            // cs of 0 makes this modulo throw DivideByZeroException.
            sum %= cs;
            List<int> newNumbers = new List<int>();
            allNumber.Remove(sum);
            newNumbers.Add(sum);
            // count is lowered because one slot is already filled by the draw's own remainder.
            count--;
            for (int i = 0; i < count; i++)
            {
                sum = allNumber[R.Next(0, allNumber.Count)];
                newNumbers.Add(sum);
                allNumber.Remove(sum);
            }
            newNumbers = newNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < newNumbers.Count; i++)
            {
                result = result + newNumbers[i] + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Same sum and mod as GetHaveHZYS, but the draw's remainder is only removed from the pool,
        /// so count other remainders are picked and count can be at most cs - 1.
        /// </summary>
        public static string GetNotHZYS(int count, int cs, int[] numbers)
        {
            List<int> allNumber = new List<int>();
            for (int i = 0; i < cs; i++)
            {
                allNumber.Add(i);
            }
            int sum = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                sum += numbers[i];
            }
            sum %= cs;
            List<int> newNumbers = new List<int>();
            allNumber.Remove(sum);
            for (int i = 0; i < count; i++)
            {
                sum = allNumber[R.Next(0, allNumber.Count)];
                newNumbers.Add(sum);
                allNumber.Remove(sum);
            }
            newNumbers = newNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < newNumbers.Count; i++)
            {
                result = result + newNumbers[i] + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the draw sum mod cs and looks for its unpadded digits anywhere in the pick
        /// text.
        /// </summary>
        public static bool IsHZYS(string curNumbers, int cs, int[] numbers)
        {
            int sum = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                sum += numbers[i];
            }
            sum %= cs;
            return curNumbers.IndexOf(sum.ToString()) > -1;
        }

        /// <summary>
        /// Picks count distinct values from 19 to 79, returned sorted and padded. That range has 61
        /// values, so count can be at most 61.
        /// </summary>
        public static string GetRKD(int count)
        {
            List<int> allNumber = new List<int>();
            // The range 19..79 is the pool shared by the three KD generators.
            for (int i = 19; i <= 79; i++)
            {
                allNumber.Add(i);
            }
            List<int> numbers = new List<int>();
            int curCount = 0;
            while (curCount < count)
            {
                int item = allNumber[R.Next(0, allNumber.Count)];
                if (!numbers.Contains(item))
                {
                    numbers.Add(item);
                    allNumber.Remove(item);
                    curCount++;
                }
            }
            numbers = numbers.OrderBy<int, int>(p => p).ToList<int>();
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < numbers.Count; i++)
            {
                result.Append(numbers[i].ToString().PadLeft(2, '0') + ",");
            }
            return result.ToString().TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// value is the draw's spread, max minus min. The pick holds it plus count - 1 other values
        /// from 19..79. A spread outside that range is still put in, because it is added directly
        /// and only leaves the pool through the i != value filter.
        /// </summary>
        public static string GetHaveKD(int count, int[] numbers)
        {
            // -1 marks min and max as unset, which works because draw values are not negative.
            // Example: {3, 20, 71} leads to min 3, max 71 and value 68.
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
            int value = max - min;
            List<int> allNumber = new List<int>();
            // The spread itself is left out of the pool, so the random fill cannot repeat it.
            for (int i = 19; i <= 79; i++)
            {
                if (i != value)
                {
                    allNumber.Add(i);
                }
            }
            List<int> curNumbers = new List<int>();
            curNumbers.Add(value);
            for (int i = 0; i < (count - 1); i++)
            {
                int index = allNumber[R.Next(0, allNumber.Count)];
                curNumbers.Add(index);
                allNumber.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the spread as GetHaveKD does and picks count values from 19..79 other than it,
        /// so count can be at most 60 when the spread is in that range.
        /// </summary>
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
            int value = max - min;
            List<int> allNumber = new List<int>();
            for (int i = 19; i <= 79; i++)
            {
                if (i != value)
                {
                    allNumber.Add(i);
                }
            }
            List<int> curNumbers = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int index = allNumber[R.Next(0, allNumber.Count)];
                curNumbers.Add(index);
                allNumber.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the spread of the draw and checks for it as one whole entry of the pick text.
        /// </summary>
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
            int value = max - min;
            // Wrapping the text and the value in commas limits the match to whole entries: a
            // spread of 68 matches "19,68" but not "168".
            return (("," + curNumbers + ",").IndexOf("," + value.ToString() + ",")) > -1;
        }

        /// <summary>
        /// isZDZ selects the pool: 20..80 when true and 1..61 otherwise, 61 values either way. The
        /// result is count distinct values, padded and sorted.
        /// </summary>
        public static string GetRJiZhi(int count, bool isZDZ)
        {
            List<int> allNumber = new List<int>();
            if (isZDZ)
            {
                for (int i = 20; i <= 80; i++)
                {
                    allNumber.Add(i);
                }
            }
            else
            {
                for (int i = 1; i <= 61; i++)
                {
                    allNumber.Add(i);
                }
            }
            List<int> numbers = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int index = allNumber[R.Next(0, allNumber.Count)];
                numbers.Add(index);
                allNumber.Remove(index);
            }
            numbers = numbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < numbers.Count; i++)
            {
                result = result + numbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// value is the draw's largest number when isZDZ is true and its smallest otherwise. It
        /// goes into the pick first, and count - 1 others come from the matching pool. Example:
        /// isZDZ true with {12, 77, 40} gives 77.
        /// </summary>
        public static string GetHaveJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> allNumber = new List<int>();
            if (isZDZ)
            {
                for (int i = 20; i <= 80; i++)
                {
                    allNumber.Add(i);
                }
            }
            else
            {
                for (int i = 1; i <= 61; i++)
                {
                    allNumber.Add(i);
                }
            }
            // -1 marks the extreme as unset until the first draw value is read; an empty draw
            // leaves it at -1, and -1 is then put into the pick.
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
            List<int> curNumbers = new List<int>();
            // Remove does nothing if the extreme lies outside the pool (for example a maximum of
            // 15 when isZDZ is true), but value has already been added to the pick either way.
            curNumbers.Add(value);
            allNumber.Remove(value);
            count--;
            for (int i = 0; i < count; i++)
            {
                int index = allNumber[R.Next(0, allNumber.Count)];
                curNumbers.Add(index);
                allNumber.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the same extreme as GetHaveJiZhi and picks count pool values other than it.
        /// </summary>
        public static string GetNotJiZhi(int count, bool isZDZ, params int[] numbers)
        {
            List<int> allNumber = new List<int>();
            if (isZDZ)
            {
                for (int i = 20; i <= 80; i++)
                {
                    allNumber.Add(i);
                }
            }
            else
            {
                for (int i = 1; i <= 61; i++)
                {
                    allNumber.Add(i);
                }
            }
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
            List<int> curNumbers = new List<int>();
            // Taking the extreme out of the pool first is what keeps it out of the result.
            allNumber.Remove(value);
            for (int i = 0; i < count; i++)
            {
                int index = allNumber[R.Next(0, allNumber.Count)];
                curNumbers.Add(index);
                allNumber.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the same extreme as GetHaveJiZhi, pads it to two digits, and searches the
        /// comma-wrapped pick text for it.
        /// </summary>
        public static bool IsJiZhi(string curNumbers, bool isZDZ, params int[] numbers)
        {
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
            // The search term has no commas around it, so this is a plain substring match on the
            // padded value.
            return (("," + curNumbers + ",").IndexOf(value.ToString().PadLeft(2, '0')) > -1);
        }

        /// <summary>
        /// Picks count distinct digits 0..9 by redrawing repeats, so count must be at most 10. The
        /// digits are returned sorted and not padded.
        /// </summary>
        public static string GetRHW(int count)
        {
            List<int> hws = new List<int>();
            while (hws.Count < count)
            {
                int q = R.Next(0, 10);
                if (!hws.Contains(q))
                {
                    hws.Add(q);
                }
            }
            hws = hws.OrderBy<int, int>(p => p).ToList<int>();
            string res = "";
            for (int i = 0; i < hws.Count; i++)
            {
                res += hws[i] + ",";
            }
            return res.TrimEnd(',');
        }

        /// <summary>
        /// The value is the last digit of the draw sum: {14, 27, 39} sums to 80, giving 0. That
        /// digit goes in first, and count - 1 other digits are added at random.
        /// </summary>
        public static string GetHaveHW(int count, params int[] numbers)
        {
            List<int> all = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            int sum = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                sum += numbers[i];
            }
            // For non-negative sums the remainder is 0..9, which matches an entry in all so it can
            // be removed.
            sum %= 10;
            List<int> curNumbers = new List<int>();
            all.Remove(sum);
            curNumbers.Add(sum);
            count--;
            for (int i = 0; i < count; i++)
            {
                sum = all[R.Next(0, all.Count)];
                curNumbers.Add(sum);
                all.Remove(sum);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i] + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Removes the sum's last digit from the pool and picks count others, so count can be at
        /// most 9.
        /// </summary>
        public static string GetNotHW(int count, params int[] numbers)
        {
            List<int> all = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            int sum = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                sum += numbers[i];
            }
            sum %= 10;
            List<int> curNumbers = new List<int>();
            all.Remove(sum);
            for (int i = 0; i < count; i++)
            {
                sum = all[R.Next(0, all.Count)];
                curNumbers.Add(sum);
                all.Remove(sum);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i] + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the last digit of the draw sum and tests for it with a substring search of the
        /// pick text.
        /// </summary>
        public static bool IsHW(string curNumbers, params int[] numbers)
        {
            int sum = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                sum += numbers[i];
            }
            sum %= 10;
            return curNumbers.IndexOf(sum.ToString()) > -1;
        }

        /// <summary>
        /// Picks count distinct values from 0 to numberCount - 1, padded and sorted.
        /// </summary>
        public static string GetRLHGS(int count, int numberCount)
        {
            List<int> all = new List<int>();
            for (int i = 0; i < numberCount; i++)
            {
                all.Add(i);
            }
            List<int> curNumbers = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int index = all[R.Next(0, all.Count)];
                curNumbers.Add(index);
                all.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// lhgs counts positions whose value differs from the next value by exactly 1, in either
        /// direction. The array order matters: {4, 5, 6, 9} gives 2, and {5, 9, 4, 6} gives 0. That
        /// count goes in first, and count - 1 others come from 0..numbers.Length - 1.
        /// </summary>
        public static string GetHaveLHGS(int count, int[] numbers)
        {
            // A non-empty draw has at most Length - 1 neighbouring pairs, so this pool always
            // holds the true count.
            List<int> all = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                all.Add(i);
            }
            int lhgs = 0;
            // Stopping at Length - 1 keeps numbers[i + 1] in range; an empty or one-value draw
            // gives 0.
            for (int i = 0; i < (numbers.Length - 1); i++)
            {
                if ((numbers[i] == (numbers[i + 1] - 1)) || ((numbers[i] - 1) == numbers[i + 1]))
                {
                    lhgs++;
                }
            }
            List<int> curNumbers = new List<int>();
            // Removing the true count before the random fill keeps it from appearing twice.
            all.Remove(lhgs);
            curNumbers.Add(lhgs);
            count--;
            for (int i = 0; i < count; i++)
            {
                lhgs = all[R.Next(0, all.Count)];
                curNumbers.Add(lhgs);
                all.Remove(lhgs);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the same neighbour count as GetHaveLHGS and picks count values from the pool
        /// other than it.
        /// </summary>
        public static string GetNotLHGS(int count, int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i < numbers.Length; i++)
            {
                all.Add(i);
            }
            int lhgs = 0;
            for (int i = 0; i < (numbers.Length - 1); i++)
            {
                if ((numbers[i] == (numbers[i + 1] - 1)) || ((numbers[i] - 1) == numbers[i + 1]))
                {
                    lhgs++;
                }
            }
            List<int> curNumbers = new List<int>();
            all.Remove(lhgs);
            for (int i = 0; i < count; i++)
            {
                lhgs = all[R.Next(0, all.Count)];
                curNumbers.Add(lhgs);
                all.Remove(lhgs);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Counts the neighbouring pairs as the generators do and searches for the count, padded to
        /// two digits, in the pick text.
        /// </summary>
        public static bool IsLHGS(string curNumbers, params int[] numbers)
        {
            int lhgs = 0;
            for (int i = 0; i < (numbers.Length - 1); i++)
            {
                if ((numbers[i] == (numbers[i + 1] - 1)) || ((numbers[i] - 1) == numbers[i + 1]))
                {
                    lhgs++;
                }
            }
            return curNumbers.IndexOf(lhgs.ToString().PadLeft(2, '0')) > -1;
        }

        /// <summary>
        /// The pool 0..numberCount is inclusive, numberCount + 1 values, because a count over n
        /// numbers can be anything from 0 to n.
        /// </summary>
        public static string GetRDXGS(int count, int numberCount)
        {
            List<int> all = new List<int>();
            for (int i = 0; i <= numberCount; i++)
            {
                all.Add(i);
            }
            List<int> curNumbers = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int index = all[R.Next(0, all.Count)];
                curNumbers.Add(index);
                all.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// When isDSGS is true, the count is how many values exceed 40; when false, how many are 40
        /// or below. The pick holds that count plus count - 1 others from 0..numbers.Length.
        /// Example: {12, 45, 80} with isDSGS true gives 2.
        /// </summary>
        public static string GetHaveDXGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> all = new List<int>();
            // The pool is inclusive of Length because every value could land on the counted side.
            for (int i = 0; i <= numbers.Length; i++)
            {
                all.Add(i);
            }
            int dxgs = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] > 40)
                    {
                        dxgs++;
                    }
                }
                else if (numbers[i] < 41)
                {
                    dxgs++;
                }
            }
            List<int> curNumbers = new List<int>();
            curNumbers.Add(dxgs);
            all.Remove(dxgs);
            count--;
            for (int i = 0; i < count; i++)
            {
                int index = all[R.Next(0, all.Count)];
                curNumbers.Add(index);
                all.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the same count as GetHaveDXGS and picks count values from 0..numbers.Length
        /// other than it.
        /// </summary>
        public static string GetNotDXGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                all.Add(i);
            }
            int dxgs = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] > 40)
                    {
                        dxgs++;
                    }
                }
                else if (numbers[i] < 41)
                {
                    dxgs++;
                }
            }
            List<int> curNumbers = new List<int>();
            all.Remove(dxgs);
            for (int i = 0; i < count; i++)
            {
                int index = all[R.Next(0, all.Count)];
                curNumbers.Add(index);
                all.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the same count as the DXGS generators and looks for it, padded to two digits,
        /// in the pick text.
        /// </summary>
        public static bool IsDXGS(string curNumbers, bool isDSGS, params int[] numbers)
        {
            int count = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if (numbers[i] > 40)
                    {
                        count++;
                    }
                }
                else if (numbers[i] < 41)
                {
                    count++;
                }
            }
            return curNumbers.IndexOf(count.ToString().PadLeft(2, '0')) > -1;
        }

        /// <summary>
        /// Same pool and output as GetRDXGS: count distinct values from 0..numberCount, padded and
        /// sorted.
        /// </summary>
        public static string GetRDSGS(int count, int numberCount)
        {
            List<int> all = new List<int>();
            for (int i = 0; i <= numberCount; i++)
            {
                all.Add(i);
            }
            List<int> curNumbers = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int index = all[R.Next(0, all.Count)];
                curNumbers.Add(index);
                all.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// When isDSGS is true, the count is how many values are odd; when false, how many are
        /// even. The pick holds that count plus count - 1 others from 0..numbers.Length. Example:
        /// {3, 8, 11} with isDSGS true gives 2.
        /// </summary>
        public static string GetHaveDSGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                all.Add(i);
            }
            int dsgs = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    // Only values whose % 2 is 1 count as odd here, so a negative odd value is not
                    // counted on either side.
                    if ((numbers[i] % 2) == 1)
                    {
                        dsgs++;
                    }
                }
                else if ((numbers[i] % 2) == 0)
                {
                    dsgs++;
                }
            }
            List<int> curNumbers = new List<int>();
            curNumbers.Add(dsgs);
            all.Remove(dsgs);
            count--;
            for (int i = 0; i < count; i++)
            {
                int index = all[R.Next(0, all.Count)];
                curNumbers.Add(index);
                all.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the same count as GetHaveDSGS and picks count values from 0..numbers.Length
        /// other than it.
        /// </summary>
        public static string GetNotDSGS(int count, bool isDSGS, params int[] numbers)
        {
            List<int> all = new List<int>();
            for (int i = 0; i <= numbers.Length; i++)
            {
                all.Add(i);
            }
            int dsgs = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if ((numbers[i] % 2) == 1)
                    {
                        dsgs++;
                    }
                }
                else if ((numbers[i] % 2) == 0)
                {
                    dsgs++;
                }
            }
            List<int> curNumbers = new List<int>();
            all.Remove(dsgs);
            for (int i = 0; i < count; i++)
            {
                int index = all[R.Next(0, all.Count)];
                curNumbers.Add(index);
                all.Remove(index);
            }
            curNumbers = curNumbers.OrderBy<int, int>(p => p).ToList<int>();
            string result = "";
            for (int i = 0; i < curNumbers.Count; i++)
            {
                result = result + curNumbers[i].ToString().PadLeft(2, '0') + ",";
            }
            return result.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Works out the same odd or even count as the DSGS generators and looks for it, padded to
        /// two digits, in the pick text.
        /// </summary>
        public static bool IsDSGS(string curNumbers, bool isDSGS, params int[] numbers)
        {
            int count = 0;
            for (int i = 0; i < numbers.Length; i++)
            {
                if (isDSGS)
                {
                    if ((numbers[i] % 2) == 1)
                    {
                        count++;
                    }
                }
                else if ((numbers[i] % 2) == 0)
                {
                    count++;
                }
            }
            return curNumbers.IndexOf(count.ToString().PadLeft(2, '0')) > -1;
        }
    }
}
