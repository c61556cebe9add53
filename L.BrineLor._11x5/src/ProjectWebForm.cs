/*
 * Sets up a browser-hosted form with the app's icons, title and colours, and drives a modal
 * loading box inside the page by running jQuery script. LoadLoading appends the box's markup once,
 * the ShowLoading overloads fill in the text and open the box as a modal, and CloseLoading closes
 * it.
 */
using System;
using System.Windows.Forms;
using L.BrineLor._11x5.Config;
using L.BrineLor.Controls;
using System.Drawing;

namespace L.BrineLor._11x5
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ProjectWebForm : WebForm
    {
        public ProjectWebForm()
        {
            Icon = Properties.Resources.cb_32x32;
            IconImage = Properties.Resources.cb_24x24.ToBitmap();
            Web.PreviewKeyDown += Web_PreviewKeyDown;
            BacklightImg = Properties.Resources.main1;
            // The title is the software name plus the version, so a SoftVer of 1.2 gives the name
            // followed by " V1.2".
            Text = SystemConfig.SoftName + " V" + SystemConfig.SoftVer;
            TextColor = Color.White;
            BackColor = Color.White;
            WebPanel.BackColor = Color.White;
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void Web_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Outside debug mode, F5 is flagged as an input key for the browser control on each
            // press; in debug mode the key is left alone.
            if (!SystemConfig.IsDebug)
                if (e.KeyCode == Keys.F5)
                {
                    e.IsInputKey = true;
                }
        }

        public void LoadLoading()
        {
            // The box is appended only when no #loadingBox exists. The first call sees length 0
            // and adds it, and later calls see 1 and skip, so the id stays unique.
            if (Convert.ToInt32(ExJsGet("$('#loadingBox').length")) <= 0)
            {
                ExJs("$(document.body).append('" +
                "<div id=\"loadingBox\" style=\"display:none;\">" +
                    "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">" +
                        "<tr>" +
                            "<td height=\"30\" align=\"center\" valign=\"middle\">" +
                                "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" id=\"info_save\">" +
                                    "<tr>" +
                                        "<td style=\"padding:0 10px 0 10px;\">" +
                                            "<div id=\"up_load\"><img src=\"Images/Loading.gif\" width=\"16\" height=\"16\" align=\"absmiddle\" /><span id=\"spanLoading\">请稍候……</span></div>" +
                                        "</td>" +
                                    "</tr>" +
                                "</table>" +
                            "</td>" +
                        "</tr>" +
                    "</table>" +
                "</div>" +
                "');");
            }
        }

        public void ShowLoading()
        {
            ShowLoading("正在处理，请稍后……");
        }

        public void ShowLoading(string message)
        {
            LoadLoading();
            // The message goes through ReplaceHtml before it is placed inside the single-quoted
            // script string, and LoadLoading runs first so the box exists before modal() is called
            // on it.
            ExJs("$('#spanLoading').html('" + ReplaceHtml(message) + "');$('#loadingBox').modal();");
        }

        public void ShowTipLoading(string message)
        {
            ShowLoading(message + "……");
        }

        public void CloseLoading()
        {
            ExJs("$.modal.close();");
        }
    }
}
