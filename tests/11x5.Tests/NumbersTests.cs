using System;
using System.Collections.Generic;
using System.Linq;
using L.BrineLor._11x5.Classes;
using Xunit;

namespace L.BrineLor._11x5.Tests
{
    public class NumbersTests
    {
        // Draws of 5 distinct numbers 01-11, without 06 (the size tie, tested on its own). Rotated,
        // each number takes every position; the first holds 01 before 11 and a run of three.
        static readonly int[][] Draws =
        {
            new[] { 1, 11, 2, 3, 4 },
            new[] { 9, 5, 7, 10, 8 },
            new[] { 2, 7, 11, 1, 5 },
        };

        static bool Check(bool have, Func<string> havePick, Func<string> notPick, Func<string, bool> isHit)
        {
            return isHit(have ? havePick() : notPick());
        }

        // Each family as GetInfo and frmSearchFormula build and score it: d[0] for the
        // single-position groups, the first 2, 3 or all 5 numbers for the others, d[0] and d[4]
        // for 龙虎 and 庄闲.
        static readonly Dictionary<string, Func<int[], bool, bool>> Families = new Dictionary<string, Func<int[], bool, bool>>
        {
            ["任选"] = (d, h) => Check(h, () => Numbers.GetHaveRX(5, 3, d), () => Numbers.GetNotRX(5, 3, d), p => Numbers.IsRX(3, d, p)),
            ["基础"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(5, d[0]), () => Numbers.GetNotNumbers(5, d[0]), p => ("," + p + ",").IndexOf("," + d[0].ToString().PadLeft(2, '0') + ",") > -1),
            ["不定位"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(5, d[2]), () => Numbers.GetNotNumbers(5, d.Take(3).ToArray()), p => Numbers.IsBDWHave(d.Take(3).ToArray(), p)),
            ["定位"] = (d, h) => Check(h, () => Numbers.GetHaveArrayNumbers(5, d.Take(3).ToArray()), () => Numbers.GetNotArrayNumbers(5, d.Take(3).ToArray()), p => h ? Numbers.IsDWHave(d.Take(3).ToArray(), p) : !Numbers.IsDWNot(d.Take(3).ToArray(), p)),
            ["直选"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(5, d.Take(2).ToArray()), () => Numbers.GetNotNumbers(5, d.Take(2).ToArray()), p => Numbers.IsZXHave(d.Take(2).ToArray(), p)),
            ["组选"] = (d, h) => Check(h, () => Numbers.GetHaveNumbers(5, d.Take(2).ToArray()), () => Numbers.GetNotNumbers(5, d.Take(2).ToArray()), p => Numbers.IsZ2Z6Have(d.Take(2).ToArray(), p)),
            ["大小"] = (d, h) => Check(h, () => Numbers.GetHaveSize(d[0]), () => Numbers.GetNotSize(d[0]), p => Numbers.IsSize(d[0], p)),
            ["单双"] = (d, h) => Check(h, () => Numbers.GetHaveMono(d[0]), () => Numbers.GetNotMono(d[0]), p => Numbers.IsMono(d[0], p)),
            ["012路"] = (d, h) => Check(h, () => Numbers.GetHave012(2, d[0]), () => Numbers.GetNot012(2, d[0]), p => Numbers.Is012(d[0], p)),
            ["质合"] = (d, h) => Check(h, () => Numbers.GetHaveZhiHe(d[0]), () => Numbers.GetNotZhiHe(d[0]), p => Numbers.IsZhiHe(d[0], p)),
            ["余数"] = (d, h) => Check(h, () => Numbers.GetHaveYS(2, 4, d[0]), () => Numbers.GetNotYS(2, 4, d[0]), p => Numbers.IsYS(p, 4, d[0])),
            ["单选"] = (d, h) => Check(h, () => Numbers.GetHaveDanXuan(5, d.Take(3).ToArray()), () => Numbers.GetNotDanXuan(5, d.Take(3).ToArray()), p => Numbers.IsDanXuan(p, d.Take(3).ToArray())),
            ["龙虎"] = (d, h) => Check(h, () => Numbers.GetHaveLong(d[0], d[4]), () => Numbers.GetNotLong(d[0], d[4]), p => Numbers.IsLong(p, d[0], d[4])),
            ["庄闲"] = (d, h) => Check(h, () => Numbers.GetHaveZhuangXian(d[0], d[4]), () => Numbers.GetNotZhuangXian(d[0], d[4]), p => Numbers.IsZhuangXian(p, d[0], d[4])),
            ["顺子"] = (d, h) => Check(h, () => Numbers.GetHaveShun(2, true, d), () => Numbers.GetNotShun(2, true, d), p => Numbers.IsShun(p, true, d)),
            ["倒顺"] = (d, h) => Check(h, () => Numbers.GetHaveShun(2, false, d), () => Numbers.GetNotShun(2, false, d), p => Numbers.IsShun(p, false, d)),
            ["最大值"] = (d, h) => Check(h, () => Numbers.GetHaveJiZhi(3, true, d), () => Numbers.GetNotJiZhi(3, true, d), p => Numbers.IsJiZhi(p, true, d)),
            ["最小值"] = (d, h) => Check(h, () => Numbers.GetHaveJiZhi(3, false, d), () => Numbers.GetNotJiZhi(3, false, d), p => Numbers.IsJiZhi(p, false, d)),
            ["不同数"] = (d, h) => Check(h, () => Numbers.GetHaveBTS(2, d.Take(3).ToArray()), () => Numbers.GetNotBTS(2, d.Take(3).ToArray()), p => Numbers.IsBTS(p, d.Take(3).ToArray())),
            ["大个数"] = (d, h) => Check(h, () => Numbers.GetHaveDXGS(3, true, d), () => Numbers.GetNotDXGS(3, true, d), p => Numbers.IsDXGS(p, true, d)),
            ["小个数"] = (d, h) => Check(h, () => Numbers.GetHaveDXGS(3, false, d), () => Numbers.GetNotDXGS(3, false, d), p => Numbers.IsDXGS(p, false, d)),
            ["单个数"] = (d, h) => Check(h, () => Numbers.GetHaveDSGS(3, true, d), () => Numbers.GetNotDSGS(3, true, d), p => Numbers.IsDSGS(p, true, d)),
            ["双个数"] = (d, h) => Check(h, () => Numbers.GetHaveDSGS(3, false, d), () => Numbers.GetNotDSGS(3, false, d), p => Numbers.IsDSGS(p, false, d)),
            ["和尾"] = (d, h) => Check(h, () => Numbers.GetHaveHW(3, d), () => Numbers.GetNotHW(3, d), p => Numbers.IsHW(p, d)),
            ["和值"] = (d, h) => Check(h, () => Numbers.GetHaveHZ(3, d), () => Numbers.GetNotHZ(3, d), p => Numbers.IsHZ(p, d)),
            ["和值余数"] = (d, h) => Check(h, () => Numbers.GetHaveHZYS(2, 5, d), () => Numbers.GetNotHZYS(2, 5, d), p => Numbers.IsHZYS(p, 5, d)),
            ["跨度"] = (d, h) => Check(h, () => Numbers.GetHaveKD(3, d), () => Numbers.GetNotKD(3, d), p => Numbers.IsKD(p, d)),
            ["连号个数"] = (d, h) => Check(h, () => Numbers.GetHaveLHGS(2, d), () => Numbers.GetNotLHGS(2, d), p => Numbers.IsLHGS(p, d)),
            ["形态"] = (d, h) => Check(h, () => Numbers.GetHaveXT(d.Take(3).ToArray()), () => Numbers.GetNotXT(d.Take(3).ToArray()), p => Numbers.IsXT(p, d.Take(3).ToArray())),
        };

        public static IEnumerable<object[]> FamilyNames()
        {
            return Families.Keys.Select(k => new object[] { k });
        }

        /// <summary>
        /// On every rotation of each draw, the pick built to hold the drawn value passes its check
        /// and the pick built to avoid it fails (random picks: each is tried ten times).
        /// </summary>
        [Theory]
        [MemberData(nameof(FamilyNames))]
        public void HavePickHitsAndNotPickMisses(string family)
        {
            foreach (int[] draw in Draws)
            {
                for (int i = 0; i < draw.Length; i++)
                {
                    int[] d = draw.Skip(i).Concat(draw.Take(i)).ToArray();
                    for (int n = 0; n < 10; n++)
                    {
                        Assert.True(Families[family](d, true), family + " have " + string.Join(",", d));
                        Assert.False(Families[family](d, false), family + " not " + string.Join(",", d));
                    }
                }
            }
        }

        /// <summary>
        /// The formula search's 形态 rule: 0 when the key's three positions hold one number, else -1.
        /// </summary>
        [Fact]
        public void SearchXTIsZeroOnlyWhenTheThreePositionsHoldOneNumber()
        {
            var draw = new LotteryData { OpenCode = "03,03,03,05,07" };
            Assert.Equal(0, Numbers.IsSearchXT("Q3Z3Z6DM", draw));
            Assert.Equal(-1, Numbers.IsSearchXT("Z3Z3Z6DM", draw));
        }

        /// <summary>
        /// The group filter's typed conditions on the pick 03 08 09 10 07 (sum 37), with Values as
        /// the page sends them.
        /// </summary>
        [Fact]
        public void GroupConditionChecks()
        {
            // 06 (as a sum of 30) is 和, neither big nor small; the sum's last digit has no 和
            Assert.False(Numbers.IsSize(6, "大,小"));
            Assert.True(Numbers.IsSize(5, 5, "大", false));
            // sum remainders over loose numbers (H3HZC3: 9+10+7 = 26, 26 % 3 = 2)
            Assert.True(Numbers.IsHZYS("2", 3, 9, 10, 7));
            // span is a whole entry: 10-3 = 7, not the 7 of 17
            Assert.True(Numbers.IsKD("7", 3, 8, 9, 10, 7));
            Assert.False(Numbers.IsKD("17", 3, 8, 9, 10, 7));
        }
    }
}
