using System;

using System.Collections.Generic;
using System.Windows.Forms;
using L.BrineLor.Controls;
using System.Runtime.InteropServices;
using L.BrineLor._11x5.Config;
using L.BrineLor.Runtime;
using L.BrineLor._11x5.Service;
using L.BrineLor.XML;
using L.BrineLor._11x5.Classes;

namespace L.BrineLor._11x5
{
    /// <summary>
    /// 系统设置
    /// </summary>
    [ComVisible(true)]
    public class frmSystemSettings : ProjectWebForm
    {
        public frmSystemSettings()
        {
            this.Text = "系统设置";
            this.Size = new System.Drawing.Size(400, 300);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.StartPosition = FormStartPosition.CenterParent;


            this.LoadUrl = "Html\\frmSystemSettings.html";
        }


        public void HTMLInitCompleted()
        {
            SetEscClose();
            // Each stored option that is on is shown by firing the span's own sClick handler on
            // the page, so the page draws it as checked.
            if (Session.User.IsAutoLogin)
            {
                ExJs("$('#spanIsAutoLogin').trigger('sClick');");
            }

            if (Session.UserConfig.Config.IsSound)
            {
                ExJs("$('#spanIsSound').trigger('sClick');");
            }

            if (Session.UserConfig.Config.IsAutoQQSend)
            {
                ExJs("$('#spanIsAutoQQSend').trigger('sClick');");
            }

            if (Session.UserConfig.Config.IsAutoLotteryData)
            {
                ExJs("$('#spanIsAutoGet').trigger('sClick');");
            }
        }

        public void Save()
        {
            List<User> users = null;
            // The script turns the checked attribute into true or false so Convert.ToBoolean gets
            // a plain boolean.
            bool autolog = Convert.ToBoolean(ExJsGet("$('#spanIsAutoLogin').attr('checked') ? true : false;"));
            if (autolog != Session.User.IsAutoLogin)
            {
                users = UserConfig.ReadLoginUsers();
                Session.User.IsAutoLogin = autolog;
                if (users != null && users.Count > 0)
                {
                    for (int i = 0; i < users.Count; i++)
                    {
                        // Login names are matched case-insensitively, and only the first match is
                        // replaced with the live session user.
                        if (users[i].LoginName.ToLower() == Session.User.LoginName.ToLower())
                        {
                            users[i] = Session.User;
                            break;
                        }
                    }
                }
            }



            // isSave marks any change to the stored config; isConfigChange marks changes that also
            // affect runtime behaviour.
            bool isSave = false;
            bool isConfigChange = false;
            bool isSound = Convert.ToBoolean(ExJsGet("$('#spanIsSound').attr('checked') ? true : false;"));
            if (isSound != Session.UserConfig.Config.IsSound)
            {
                isSave = true;
                Session.UserConfig.Config.IsSound = isSound;
            }



            bool isAutoQQSend = Convert.ToBoolean(ExJsGet("$('#spanIsAutoQQSend').attr('checked') ? true : false;"));
            // Automatic sending needs a licence. Returning here skips every write and the Close
            // call, so the dialog stays open for the user to change the choice.
            if (isAutoQQSend && !Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }



            if (isAutoQQSend != Session.UserConfig.Config.IsAutoQQSend)
            {
                isConfigChange = true;
                isSave = true;
                Session.UserConfig.Config.IsAutoQQSend = isAutoQQSend;
            }


            bool isAutoGet = Convert.ToBoolean(ExJsGet("$('#spanIsAutoGet').attr('checked') ? true : false;"));
            if (isAutoGet != Session.UserConfig.Config.IsAutoLotteryData)
            {
                isConfigChange = true;
                isSave = true;
                Session.UserConfig.Config.IsAutoLotteryData = isAutoGet;
            }

            // users stays null unless the auto-login flag changed above; otherwise it holds the
            // stored login list with the current user's entry replaced.
            UserConfig.SaveLoginUsers(users);
            if (isSave)
            {
                Session.UserConfig.SaveConfig();
            }
            // Only the sending and fetching options need the running configuration refreshed; a
            // sound-only change is just saved.
            if (isConfigChange)
            {
                Session.RefreshConfig();
            }

            Close();
        }
    }
}
