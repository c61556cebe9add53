/*
 * Exercises WebForm's value conversion, quote escaping and script text, its reads of elements a
 * page lacks, calls from other threads, and its delayed and plain closing. PageForm gives the
 * window tests a page to load and activation raised by hand. Tests that show forms pump messages
 * with Application.DoEvents and poll with short sleeps, because the effects they check appear only
 * once queued messages run.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HarmonyLib;
using L.BrineLor.Controls;
using Xunit;

namespace L.BrineLor.Tests
{
    public class WebFormTests
    {
        private class PageForm : WebForm
        {
            public PageForm()
            {
                Text = "PageForm";
                LoadUrl = "Html\\frmMessageBox.html";
            }

            // Xvfb has no window manager to activate the form: raise what Windows raises
            public void RaiseActivation()
            {
                OnActivated(EventArgs.Empty);
                OnDeactivate(EventArgs.Empty);
            }
        }

        [Fact]
        public void ConvertValueGivesDefaultForEmptyValues()
        {
            using (WebForm form = new WebForm())
            {
                // Empty values give the type's default: DBNull, null, an empty string, or a string
                // of only spaces such as " ". A non-empty string is parsed, so "12" becomes 12L.
                Assert.Equal("", form.ConvertValue<string>(DBNull.Value));
                Assert.Equal(0, form.ConvertValue<int>(" "));
                Assert.Equal(0m, form.ConvertValue<decimal>(null));
                Assert.False(form.ConvertValue<bool>(DBNull.Value));
                Assert.Equal(new DateTime(), form.ConvertValue<DateTime>(""));
                Assert.Equal(12L, form.ConvertValue<long>("12"));
            }
        }

        [Fact]
        public void ConvertValueRejectsUnknownType()
        {
            using (WebForm form = new WebForm())
            {
                // A type outside the handled set throws a plain Exception with message 未知类型
                // instead of giving a default.
                Assert.Equal("未知类型", Assert.Throws<Exception>(() => form.ConvertValue<Guid>("x")).Message);
            }
        }

        [Fact]
        public void ReplaceHtmlEscapesQuotesForScripts()
        {
            using (WebForm form = new WebForm())
            {
                // ReplaceHtml escapes only the single quote, so a'b" becomes a\'b". ReplaceHtmlTwo
                // escapes only the double quote, so a'b" becomes a'b\".
                Assert.Equal("a\\'b\"", form.ReplaceHtml("a'b\""));
                Assert.Equal("a'b\\\"", form.ReplaceHtmlTwo("a'b\""));
            }
        }

        [Fact]
        public void ScriptsKeepBackslashesAndLineBreaksOfTheirText()
        {
            using (PageStandIn page = new PageStandIn(js => null))
            using (WebForm form = new WebForm())
            using (L.BrineLor.Controls.MessageBox box = new L.BrineLor.Controls.MessageBox("错误", "C:\\数据\\new\nline2"))
            {
                // The value is C:\数据\ then CR LF, x and a trailing backslash. In the verbatim
                // expectation each backslash is doubled and the break is written as \r\n, so the
                // script's string literal gives back the exact text.
                form.ExJsSetValue("#txtPath", "C:\\数据\\\r\nx\\");
                box.HTMLInitCompleted();
                Assert.Contains(@"$('#txtPath').val('C:\\数据\\\r\nx\\');", page.Scripts);
                // The box's message has its backslashes doubled the same way, but its line feed
                // becomes <br /> because it is set with html rather than val.
                Assert.Contains(@"$('#divMessage').html('C:\\数据\\new<br />line2');", page.Scripts);
            }
        }

        // the page's answer when a selector matches nothing: undefined, which reaches C# as null
        static bool Undefined(ref object __result)
        {
            // Setting __result and returning false makes Harmony skip the real ExJs, so the
            // patched call yields null.
            __result = null;
            return false;
        }

        [Fact]
        public void ReadsOfMissingElementsGiveEmptyText()
        {
            Harmony harmony = new Harmony("tests.undefined");
            harmony.Patch(typeof(WebForm).GetMethod("ExJs", new[] { typeof(string) }), new HarmonyMethod(typeof(WebFormTests).GetMethod("Undefined", BindingFlags.Static | BindingFlags.NonPublic)));
            try
            {
                using (WebForm form = new WebForm())
                {
                    Assert.Equal("", form.ExJsGetValue("#txtNone"));
                    Assert.Equal("", form.ExJsGetHTML("#divNone"));
                }
            }
            finally
            {
                // Unpatching by this instance's Id restores ExJs for the tests that follow, even
                // when an assertion fails.
                harmony.UnpatchAll(harmony.Id);
            }
        }

        [Fact]
        public void AsyncCallFromAnotherThreadRunsOnFormThread()
        {
            using (PageForm form = new PageForm())
            {
                form.Show();
                object[] got = null;
                // The caller thread is joined before got is read, yet got stays null until the
                // form's own thread runs the callback. The loop therefore pumps messages up to 100
                // times 20 ms, about two seconds.
                Thread thread = new Thread(() => form.AsyncCall(p => got = p, "a", 1));
                thread.Start();
                thread.Join();
                for (int i = 0; i < 100 && got == null; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.Equal(new object[] { "a", 1 }, got);
            }
        }

        [Fact]
        public void DelayCloseHidesFirstAndClosesLater()
        {
            PageForm form = new PageForm();
            // With IsDelayClose, Close at first only hides the form: after one pump it is
            // invisible, IsClosing is false and Closing has not fired.
            form.IsDelayClose = true;
            int closings = 0;
            form.Closing += (o, e) => closings++;
            form.Show();
            form.Close();
            Application.DoEvents();
            Assert.False(form.Visible);
            Assert.False(form.IsClosing);
            Assert.Equal(0, closings);
            // The real close comes later. The loop allows 400 rounds of 20 ms, about eight
            // seconds, and Closing must fire exactly once.
            for (int i = 0; i < 400 && !form.IsClosing; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(form.IsClosing);
            Assert.Equal(1, closings);
        }

        [Fact]
        public void WebFormShowsActivatesAndCloses()
        {
            PageForm form = new PageForm();
            form.Show();
            form.RaiseActivation();
            Application.DoEvents();
            Assert.True(form.Visible);
            form.Close();
            Application.DoEvents();
            Assert.True(form.IsClosing);
            Assert.Null(form.Web);
        }
    }
}
