/*
 * Checks the PK10 number rules on 300 shuffles of 1-10. For each rule, the have pick must pass and
 * the not pick must fail. Single-number rules read the first number, and others read the first two
 * or three. A second fact covers the positional and group checks on fixed codes.
 */
using System;
using System.Linq;
using L.BrineLor.PK10.Classes;
using Xunit;

namespace L.BrineLor.Tests
{
    public class PK10NumbersTests
    {
        [Fact]
        public void HavePicksPassAndNotPicksFailTheirChecks()
        {
            // Seed 7 makes the 300 shuffles the same on every run, so a failure can be repeated.
            Random rnd = new Random(7);
            for (int t = 0; t < 300; t++)
            {
                // Ordering 1-10 by random keys gives a permutation, so the numbers in two and
                // three are always distinct.
                int[] d = Enumerable.Range(1, 10).OrderBy(x => rnd.Next()).ToArray();
                int n = d[0];
                int[] two = d.Take(2).ToArray(), three = d.Take(3).ToArray();
                Assert.True(Numbers.IsMono(n, Numbers.GetHaveMono(n)));
                Assert.False(Numbers.IsMono(n, Numbers.GetNotMono(n)));
                Assert.True(Numbers.IsSize(n, 5, Numbers.GetHaveSize(n, 5)));
                Assert.False(Numbers.IsSize(n, 5, Numbers.GetNotSize(n, 5)));
                Assert.True(Numbers.Is012(n, Numbers.GetHave012(2, n)));
                Assert.False(Numbers.Is012(n, Numbers.GetNot012(2, n)));
                Assert.True(Numbers.IsZhiHe(n, Numbers.GetHaveZhiHe(n)));
                Assert.False(Numbers.IsZhiHe(n, Numbers.GetNotZhiHe(n)));
                Assert.True(Numbers.IsLong(Numbers.GetHaveLong(two), two));
                Assert.False(Numbers.IsLong(Numbers.GetNotLong(two), two));
                // IsPX returns a count rather than a flag: the have pick must score above zero and
                // the not pick exactly zero.
                Assert.True(Numbers.IsPX(Numbers.GetHavePX(three), three) > 0);
                Assert.Equal(0, Numbers.IsPX(Numbers.GetNotPX(three), three));
                Assert.True(Numbers.IsJX(Numbers.GetHaveJX(three), three));
                Assert.False(Numbers.IsJX(Numbers.GetNotJX(three), three));
                // The flag selects the large or small side for JiZhi, DXGS and DSGS, and both
                // sides are checked on every shuffle.
                foreach (bool flag in new[] { true, false })
                {
                    Assert.True(Numbers.IsJiZhi(Numbers.GetHaveJiZhi(3, flag, three), flag, three));
                    Assert.False(Numbers.IsJiZhi(Numbers.GetNotJiZhi(3, flag, three), flag, three));
                    Assert.True(Numbers.IsDXGS(Numbers.GetHaveDXGS(2, flag, three), flag, three));
                    Assert.False(Numbers.IsDXGS(Numbers.GetNotDXGS(2, flag, three), flag, three));
                    Assert.True(Numbers.IsDSGS(Numbers.GetHaveDSGS(2, flag, three), flag, three));
                    Assert.False(Numbers.IsDSGS(Numbers.GetNotDSGS(2, flag, three), flag, three));
                }
                Assert.True(Numbers.IsHW(Numbers.GetHaveHW(3, two), two));
                Assert.False(Numbers.IsHW(Numbers.GetNotHW(3, two), two));
                Assert.True(Numbers.IsHZ(Numbers.GetHaveHZ(3, two), two));
                Assert.False(Numbers.IsHZ(Numbers.GetNotHZ(3, two), two));
                Assert.True(Numbers.IsKD(Numbers.GetHaveKD(3, three), three));
                Assert.False(Numbers.IsKD(Numbers.GetNotKD(3, three), three));
            }
        }

        [Fact]
        public void SearchZ2Z6FindsRepeatsOnlyInTheChosenPositions()
        {
            LotteryData ld = new LotteryData { OpenCode = "03,03,05,07,07,01,02,04,06,08" };
            // Q2Z2 and H2Z2 both give 0 on this code, while Z3Z6 gives -1. The code has 03,03 in
            // the first two places, 07,07 in the fourth and fifth, and all other numbers distinct.
            Assert.Equal(0, Numbers.IsSearchZ2Z6("Q2Z2", ld));
            Assert.Equal(0, Numbers.IsSearchZ2Z6("H2Z2", ld));
            Assert.Equal(-1, Numbers.IsSearchZ2Z6("Z3Z6", ld));
            // IsZXHave keeps order: 03,10 matches the draw 3,10, but 03,01 does not.
            Assert.True(Numbers.IsZXHave(new[] { 3, 10 }, "03,10"));
            Assert.False(Numbers.IsZXHave(new[] { 3, 10 }, "03,01"));
            // IsBDWHave needs only one shared number: 10 in the pick is enough.
            Assert.True(Numbers.IsBDWHave(new[] { 9, 10 }, "01,10"));
            // IsZ2Z6Have ignores order (10,09 matches 9,10), but every drawn number must be in the
            // pick, so 9,1 fails against 09,10.
            Assert.True(Numbers.IsZ2Z6Have(new[] { 9, 10 }, "10,09"));
            Assert.False(Numbers.IsZ2Z6Have(new[] { 9, 1 }, "09,10"));
        }
    }
}
