/*
 * Checks the KLSF number rules family by family. For each named family, a pick built to hold the
 * drawn value must pass that family's check, and a pick built to avoid it must fail. Families maps
 * each name to a lambda that takes a draw and a flag, and Check runs whichever pick the flag
 * selects through the family's check. FamilyNames turns the map's keys into theory cases, so each
 * family runs as its own case over every rotation of each draw. A separate fact pins the 中发白 and
 * 方位 groupings at their edges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using L.BrineLor.KLSF.Classes;
using Xunit;

namespace L.BrineLor.KLSF.Tests
{
    public class NumbersTests
    {
        // Draws of 8 distinct numbers 01-20. Together they hold every number; the last one has a
        // one-digit span (07) and seven consecutive pairs.
        static readonly int[][] Draws =
        {
            new[] { 2, 12, 7, 8, 1, 11, 19, 20 },
            new[] { 6, 13, 14, 17, 18, 3, 9, 10 },
            new[] { 15, 16, 4, 5, 10, 11, 12, 13 },
            new[] { 9, 8, 7, 6, 5, 4, 3, 2 },
        };

        /// <summary>
        /// Only one pick is built per call: a true flag builds havePick, a false one builds
        /// notPick, and only that string reaches isHit. For 基础 the check wraps the pick in commas
        /// and looks for the two-digit value. For example, d[0] = 7 finds ",07," in ",03,07,15,".
        /// </summary>
        static bool Check(bool have, Func<string> havePick, Func<string> notPick, Func<string, bool> isHit)
        {
            return isHit(have ? havePick() : notPick());
        }

        // Each family as frmSearchFormula uses it: d[0] stands for the single-position groups,
        // d[0..1] / d[0..2] for the 2- and 3-position groups, d[0] and d[7] for 龙虎 and 庄闲.
        static readonly Dictionary<string, Func<int[], bool, bool>> Families = new Dictionary<string, Func<int[], bool, bool>>
        {
            ["基础"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(5, d[0]), () => Numbers.GetNotNumbers(5, d[0]), p => ("," + p + ",").IndexOf("," + d[0].ToString().PadLeft(2, '0') + ",") > -1),
            ["不定位"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(5, d[2]), () => Numbers.GetNotNumbers(5, d.Take(3).ToArray()), p => Numbers.IsBDWHave(d.Take(3).ToArray(), p)),
            ["直选"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(5, d.Take(2).ToArray()), () => Numbers.GetNotNumbers(5, d.Take(2).ToArray()), p => Numbers.IsZXHave(d.Take(2).ToArray(), p)),
            ["组选"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(5, d.Take(2).ToArray()), () => Numbers.GetNotNumbers(5, d.Take(2).ToArray()), p => Numbers.IsZ2Z6Have(d.Take(2).ToArray(), p)),
            ["定位"] = (d, h) => Check(h, () => Numbers.GetHaveArrayNumbers(5, d.Take(3).ToArray()), () => Numbers.GetNotArrayNumbers(5, d.Take(3).ToArray()), p => h ? Numbers.IsDWHave(d.Take(3).ToArray(), p) : !Numbers.IsDWNot(d.Take(3).ToArray(), p)),
            ["任选"] = (d, h) => Check(h, () => Numbers.GetHaveRX(8, 3, d), () => Numbers.GetNotRX(8, 3, d), p => Numbers.IsRX(3, d, p)),
            ["中发白"] = (d, h) => Check(h, () => Numbers.GetHaveZFB(2, d[0]), () => Numbers.GetNotZFB(2, d[0]), p => Numbers.IsZFB(d[0], p)),
            ["方位"] = (d, h) => Check(h, () => Numbers.GetHaveFangWei(3, d[0]), () => Numbers.GetNotFangWei(3, d[0]), p => Numbers.IsFangWei(p, d[0])),
            ["大小"] = (d, h) => Check(h, () => Numbers.GetHaveSize(d[0], 10), () => Numbers.GetNotSize(d[0], 10), p => Numbers.IsSize(d[0], 10, p)),
            ["单双"] = (d, h) => Check(h, () => Numbers.GetHaveMono(d[0]), () => Numbers.GetNotMono(d[0]), p => Numbers.IsMono(d[0], p)),
            ["龙虎"] = (d, h) => Check(h, () => Numbers.GetHaveLong(d[0], d[7]), () => Numbers.GetNotLong(d[0], d[7]), p => Numbers.IsLong(p, d[0], d[7])),
            ["庄闲"] = (d, h) => Check(h, () => Numbers.GetHaveZhuangXian(d[0], d[7]), () => Numbers.GetNotZhuangXian(d[0], d[7]), p => Numbers.IsZhuangXian(p, d[0], d[7])),
            ["质合"] = (d, h) => Check(h, () => Numbers.GetHaveZhiHe(d[0]), () => Numbers.GetNotZhiHe(d[0]), p => Numbers.IsZhiHe(d[0], p)),
            ["012路"] = (d, h) => Check(h, () => Numbers.GetHave012(2, d[0]), () => Numbers.GetNot012(2, d[0]), p => Numbers.Is012(d[0], p)),
            ["余数"] = (d, h) => Check(h, () => Numbers.GetHaveYS(2, 4, d[0]), () => Numbers.GetNotYS(2, 4, d[0]), p => Numbers.IsYS(p, 4, d[0])),
            ["和值余数"] = (d, h) => Check(h, () => Numbers.GetHaveHZYS(3, 5, d), () => Numbers.GetNotHZYS(3, 5, d), p => Numbers.IsHZYS(p, 5, d)),
            ["跨度"] = (d, h) => Check(h, () => Numbers.GetHaveKD(3, d), () => Numbers.GetNotKD(3, d), p => Numbers.IsKD(p, d)),
            ["最大值"] = (d, h) => Check(h, () => Numbers.GetHaveJiZhi(3, true, d), () => Numbers.GetNotJiZhi(3, true, d), p => Numbers.IsJiZhi(p, true, d)),
            ["最小值"] = (d, h) => Check(h, () => Numbers.GetHaveJiZhi(3, false, d), () => Numbers.GetNotJiZhi(3, false, d), p => Numbers.IsJiZhi(p, false, d)),
            ["和尾"] = (d, h) => Check(h, () => Numbers.GetHaveHW(3, d), () => Numbers.GetNotHW(3, d), p => Numbers.IsHW(p, d)),
            ["连号个数"] = (d, h) => Check(h, () => Numbers.GetHaveLHGS(3, d), () => Numbers.GetNotLHGS(3, d), p => Numbers.IsLHGS(p, d)),
            ["大个数"] = (d, h) => Check(h, () => Numbers.GetHaveDXGS(3, true, d), () => Numbers.GetNotDXGS(3, true, d), p => Numbers.IsDXGS(p, true, d)),
            ["小个数"] = (d, h) => Check(h, () => Numbers.GetHaveDXGS(3, false, d), () => Numbers.GetNotDXGS(3, false, d), p => Numbers.IsDXGS(p, false, d)),
            ["单个数"] = (d, h) => Check(h, () => Numbers.GetHaveDSGS(3, true, d), () => Numbers.GetNotDSGS(3, true, d), p => Numbers.IsDSGS(p, true, d)),
            ["双个数"] = (d, h) => Check(h, () => Numbers.GetHaveDSGS(3, false, d), () => Numbers.GetNotDSGS(3, false, d), p => Numbers.IsDSGS(p, false, d)),
        };

        /// <summary>
        /// Each key becomes a one-element argument array, so xUnit runs
        /// HavePickHitsAndNotPickMisses once per family, 25 cases in all.
        /// </summary>
        public static IEnumerable<object[]> FamilyNames()
        {
            return Families.Keys.Select(k => new object[] { k });
        }

        /// <summary>
        /// On every rotation of each draw (so each number takes the single position in turn), the
        /// pick that holds the drawn value passes its check and the pick that avoids it fails.
        /// </summary>
        [Theory]
        [MemberData(nameof(FamilyNames))]
        public void HavePickHitsAndNotPickMisses(string family)
        {
            // Each family makes 640 assertions: 4 draws × 8 rotations × 10 repeats × 2 assertions.
            foreach (int[] draw in Draws)
            {
                for (int i = 0; i < draw.Length; i++)
                {
                    // Rotating left by i puts draw[i] at d[0]. For example, i = 1 on the first
                    // draw gives 12,7,8,1,11,19,20,2, so 12 is the single position and 2 becomes
                    // d[7].
                    int[] d = draw.Skip(i).Concat(draw.Take(i)).ToArray();
                    // n is not used: the same pair of checks runs ten times, so a pick that
                    // differs between calls is tried ten times per rotation.
                    for (int n = 0; n < 10; n++)
                    {
                        // The message carries the rotated draw, so a failure shows which order
                        // broke the family.
                        Assert.True(Families[family](d, true), family + " have " + string.Join(",", d));
                        // For 定位 the family returns the negation of IsDWNot when the flag is
                        // false, so this assertion needs IsDWNot to accept the not pick. Every
                        // other family needs its own check to reject it.
                        Assert.False(Families[family](d, false), family + " not " + string.Join(",", d));
                    }
                }
            }
        }

        /// <summary>
        /// 中发白 is 01-07 / 08-14 / 15-20; 方位 is the number's remainder mod 4 (1 东, 2 南, 3 西, 0 北).
        /// </summary>
        [Fact]
        public void ZFBAndFangWeiGroupTheNumbers()
        {
            // Both ends of each group are probed: 7 and 8 sit on either side of the 中/发 edge, and
            // 14 and 15 on either side of the 发/白 edge.
            Assert.Equal("中,中,发,发,白,白", string.Join(",", new[] { 1, 7, 8, 14, 15, 20 }.Select(n => Numbers.GetHaveZFB(1, n))));
            // For example, 17 mod 4 = 1 gives 东 and 20 mod 4 = 0 gives 北, so numbers beyond 04
            // wrap back through the same four names.
            Assert.Equal("东,南,西,北,东,北", string.Join(",", new[] { 1, 2, 3, 4, 17, 20 }.Select(n => Numbers.GetHaveFangWei(1, n))));
        }
    }
}
