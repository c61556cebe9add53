using System;
using System.Windows.Forms;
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
                Assert.Equal("未知类型", Assert.Throws<Exception>(() => form.ConvertValue<Guid>("x")).Message);
            }
        }

        [Fact]
        public void ReplaceHtmlEscapesQuotesForScripts()
        {
            using (WebForm form = new WebForm())
            {
                Assert.Equal("a\\'b\"", form.ReplaceHtml("a'b\""));
                Assert.Equal("a'b\\\"", form.ReplaceHtmlTwo("a'b\""));
            }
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
