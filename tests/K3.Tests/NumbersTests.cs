/*
 * Checks the K3 number helpers in Numbers against all 216 throws of three dice. Families maps each
 * pick family to a function that takes a throw and a flag, builds either the pick meant to hold
 * the throw's value or the one meant to avoid it, and runs the family's own hit test on that pick.
 * The theory then demands a hit for the first and a miss for the second on every throw. Two facts
 * pin the span picks to the spans three dice can reach and bound how long GetNotRX may take when
 * few faces avoid a throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using L.BrineLor.K3.Classes;
using Xunit;

namespace L.BrineLor.K3.Tests
{
    public class NumbersTests
    {
        // Every throw of three dice, each die 1-6
        static readonly int[][] Throws = (from a in Enumerable.Range(1, 6) from b in Enumerable.Range(1, 6) from c in Enumerable.Range(1, 6) select new[] { a, b, c }).ToArray();

        /// <summary>
        /// Only the builder that the flag selects runs, so each call builds one pick and returns
        /// whether it hits.
        /// </summary>
        static bool Check(bool have, Func<string> havePick, Func<string> notPick, Func<string, bool> isHit)
        {
            return isHit(have ? havePick() : notPick());
        }

        // Each family as frmSearchFormula picks and checks it: d[0] for the single-die groups
        // (基础, 大小, 奇偶, 质合, 012路, 余数), the sum for 和大小, all three dice otherwise. A triple
        // is 豹子, neither 组三 nor 组六.
        static readonly Dictionary<string, Func<int[], bool, bool>> Families = new Dictionary<string, Func<int[], bool, bool>>
        {
            ["基础"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(3, d[0]), () => Numbers.GetNotNumbers(3, d[0]), p => p.IndexOf(d[0].ToString()) > -1),
            ["不定位"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(2, d[1]), () => Numbers.GetNotNumbers(2, d), p => Numbers.IsBDWHave(d, p)),
            ["组选"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(4, d), () => Numbers.GetNotNumbers(4, d), p => Numbers.IsZXHave(d, p)),
            ["任选"] = (d, h) => Check(h, () => Numbers.GetHaveRX(3, 2, d), () => Numbers.GetNotRX(3, 2, d), p => Numbers.IsRX(2, d, p)),
            ["和值"] = (d, h) => Check(h, () => Numbers.GetHaveHZ(5, d), () => Numbers.GetNotHZ(5, d), p => Numbers.IsHZ(p, d)),
            ["和尾"] = (d, h) => Check(h, () => Numbers.GetHaveHW(3, d), () => Numbers.GetNotHW(3, d), p => Numbers.IsHW(p, d)),
            ["不同号"] = (d, h) => Check(h, () => Numbers.GetHaveBTS(1, d), () => Numbers.GetNotBTS(2, d), p => Numbers.IsBTS(p, d)),
            ["大号个数"] = (d, h) => Check(h, () => Numbers.GetHaveDSGS(2, d), () => Numbers.GetNotDSGS(2, d), p => Numbers.IsDSGS(p, d)),
            ["跨度"] = (d, h) => Check(h, () => Numbers.GetHaveKD(3, d), () => Numbers.GetNotKD(3, d), p => Numbers.IsKD(p, d)),
            ["连号个数"] = (d, h) => Check(h, () => Numbers.GetHaveLHGS(1, d), () => Numbers.GetNotLHGS(1, d), p => Numbers.IsLHGS(p, d)),
            ["奇数个数"] = (d, h) => Check(h, () => Numbers.GetHaveJSGS(2, d), () => Numbers.GetNotJSGS(2, d), p => Numbers.IsJSGS(p, d)),
            ["最大值"] = (d, h) => Check(h, () => Numbers.GetHaveJiZhi(3, true, d), () => Numbers.GetNotJiZhi(3, true, d), p => Numbers.IsJiZhi(p, true, d)),
            ["最小值"] = (d, h) => Check(h, () => Numbers.GetHaveJiZhi(3, false, d), () => Numbers.GetNotJiZhi(3, false, d), p => Numbers.IsJiZhi(p, false, d)),
            ["和值余数"] = (d, h) => Check(h, () => Numbers.GetHaveHZYS(2, 4, d), () => Numbers.GetNotHZYS(2, 4, d), p => Numbers.IsHZYS(p, 4, d)),
            ["大小形态"] = (d, h) => Check(h, () => Numbers.GetHaveDXXT(3, d), () => Numbers.GetNotDXXT(3, d), p => Numbers.IsDXXT(p, d)),
            ["奇偶形态"] = (d, h) => Check(h, () => Numbers.GetHaveJOXT(3, d), () => Numbers.GetNotJOXT(3, d), p => Numbers.IsJOXT(p, d)),
            ["质合形态"] = (d, h) => Check(h, () => Numbers.GetHaveZHXT(3, d), () => Numbers.GetNotZHXT(3, d), p => Numbers.IsZHXT(p, d)),
            ["组三组六"] = (d, h) => Check(h, () => Numbers.GetHaveZ3Z6(d), () => Numbers.GetNotZ3Z6(d), p => Numbers.IsZ3Z6(p, d)),
            ["定位"] = (d, h) => Check(h, () => Numbers.GetHaveArrayNumbers(3, d), () => Numbers.GetNotArrayNumbers(3, d), p => Numbers.IsDWHave(d, p)),
            // 杀码 keys check 定位 with IsDWNot, which the avoiding pick passes
            ["定位杀"] = (d, h) => Check(!h, () => Numbers.GetHaveArrayNumbers(3, d), () => Numbers.GetNotArrayNumbers(3, d), p => Numbers.IsDWNot(d, p)),
            ["单选"] = (d, h) => Check(h, () => Numbers.GetHaveDanXuan(10, d), () => Numbers.GetNotDanXuan(10, d), p => Numbers.IsDanXuan(p, d)),
            ["单选012"] = (d, h) => Check(h, () => Numbers.GetHaveDX012(3, d), () => Numbers.GetNotDX012(3, d), p => Numbers.IsDX012(p, d)),
            ["大小"] = (d, h) => Check(h, () => Numbers.GetHaveSize(d[0], 3), () => Numbers.GetNotSize(d[0], 3), p => Numbers.IsSize(d[0], 3, p)),
            ["和大小"] = (d, h) => Check(h, () => Numbers.GetHaveSize(d.Sum(), 10), () => Numbers.GetNotSize(d.Sum(), 10), p => Numbers.IsSize(d.Sum(), 10, p)),
            ["奇偶"] = (d, h) => Check(h, () => Numbers.GetHaveJO(d[0]), () => Numbers.GetNotJO(d[0]), p => Numbers.IsJO(d[0], p)),
            ["质合"] = (d, h) => Check(h, () => Numbers.GetHaveZH(d[0]), () => Numbers.GetNotZH(d[0]), p => Numbers.IsZH(d[0], p)),
            ["012路"] = (d, h) => Check(h, () => Numbers.GetHave012(2, d[0]), () => Numbers.GetNot012(2, d[0]), p => Numbers.Is012(d[0], p)),
            ["余数"] = (d, h) => Check(h, () => Numbers.GetHaveYS(2, 4, d[0]), () => Numbers.GetNotYS(2, 4, d[0]), p => Numbers.IsYS(p, 4, d[0])),
        };

        public static IEnumerable<object[]> FamilyNames()
        {
            // One row per Families key makes each family its own theory case, named in the test
            // output.
            return Families.Keys.Select(k => new object[] { k });
        }

        /// <summary>
        /// On every throw the pick made to hold the throw's value passes its check and the pick
        /// made to avoid it fails.
        /// </summary>
        [Theory]
        [MemberData(nameof(FamilyNames))]
        public void HavePickHitsAndNotPickMisses(string family)
        {
            // Throws holds 6 × 6 × 6 = 216 ordered throws, including triples such as 2,2,2, so
            // every family also meets 豹子.
            foreach (int[] d in Throws)
            {
                // Each throw is checked five times, which adds coverage only where a builder can
                // return different picks on different calls.
                for (int n = 0; n < 5; n++)
                {
                    // The message names the family, the side and the throw, e.g. "和值 have 1,2,3",
                    // so a failure shows its case.
                    Assert.True(Families[family](d, true), family + " have " + string.Join(",", d));
                    // The avoiding pick must miss the very throw that the holding pick hit.
                    Assert.False(Families[family](d, false), family + " not " + string.Join(",", d));
                }
            }
        }

        /// <summary>
        /// The span of three dice runs 0-5: picks as large as that pool hold each span once and no 6.
        /// </summary>
        [Fact]
        public void SpanPicksHoldOnlySpansThreeDiceCanHave()
        {
            foreach (int[] d in Throws)
            {
                // For 1,5,3 the span is 5 - 1 = 4. A triple gives 0, and any throw holding both 1
                // and 6 gives the top span, 5.
                int kd = d.Max() - d.Min();
                // GetRKD(6) does not depend on the throw: six spans are all there are, so it lists
                // 0-5 and never 6.
                Assert.Equal("0,1,2,3,4,5", Numbers.GetRKD(6));
                // Asking GetHaveKD for six spans yields the whole pool, which holds any throw's
                // span.
                Assert.Equal("0,1,2,3,4,5", Numbers.GetHaveKD(6, d));
                // Five avoided spans are every span except the throw's, in ascending order; for
                // 1,5,3 that is 0,1,2,3,5.
                Assert.Equal(string.Join(",", Enumerable.Range(0, 6).Where(n => n != kd)), Numbers.GetNotKD(5, d));
            }
        }

        /// <summary>
        /// 任选1 with four faces on three different dice: only 4, 5, 6 avoid them, so the avoiding
        /// pick ends by taking one die's face as well.
        /// </summary>
        [Fact]
        public async Task NotRXEndsWhenTooFewFacesAvoidTheThrow()
        {
            // The pick runs on a pool thread, so a call that never returns fails the test after
            // five seconds instead of hanging it.
            Task<string> pick = Task.Run(() => Numbers.GetNotRX(4, 1, new[] { 1, 2, 3 }));
            // WhenAny returns whichever task finished first, so Same fails if the delay ended
            // before the pick.
            Assert.Same(pick, await Task.WhenAny(pick, Task.Delay(5000)));
            // The result holds four faces: one of the thrown 1, 2 or 3, then 4, 5 and 6.
            Assert.Matches("^[123],4,5,6$", await pick);
        }
    }
}
