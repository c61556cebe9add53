using System;
using System.Windows.Forms;
using L.BrineLor.Controls.Properties;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace L.BrineLor.Controls
{
    [ComVisible(true)]
    public class MessageBox : WebForm
    {
        private string Title { get; set; }

        private string Message { get; set; }

        private MessageBoxButtons MessageButtons { get; set; }

        private MessageBoxIcon MessageIcon { get; set; }

        private int _Width = 300;
        private int _Height = 193;

        private int _Rows;

        private DialogResult _Result;

        /// <summary>
        /// 构造一个消息框
        /// </summary>
        /// <param name="message">消息</param>
        public MessageBox(string message)
        {
            InitForm("系统提示", message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 构造一个消息框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        public MessageBox(string title, string message)
        {
            InitForm(title, message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 构造一个消息框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="icon"></param>
        public MessageBox(string title, string message, MessageBoxIcon icon)
        {
            InitForm(title, message, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// 构造一个消息框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        public MessageBox(string title, string message, MessageBoxButtons buttons)
        {
            InitForm(title, message, buttons, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 构造一个消息框
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="message">消息</param>
        /// <param name="buttons">按钮类型</param>
        /// <param name="icon">图标</param>
        public MessageBox(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            InitForm(title, message, buttons, icon);
        }

        private void InitForm(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            this.DrawIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;

            this.Text = Title = string.IsNullOrEmpty(title) ? "" : title;
            Message = string.IsNullOrEmpty(message) ? "" : message;
            MessageIcon = icon;
            MessageButtons = buttons;

            message = Message.Replace("<br/>", "\r\n").Replace("<br />", "\r\n");
            _Rows = Regex.Split(message, "\r?\n", RegexOptions.IgnoreCase).Length;
            Graphics g = this.CreateGraphics();
            Font font = new Font("宋体", 9);
            SizeF size = g.MeasureString(message, font);
            int width = Convert.ToInt32(size.Width);
            font.Dispose();
            g.Dispose();
            if (width > 120)
            {
                _Width = 180 + width - 20;
            }
            if (_Rows > 4)
            {
                _Height += (_Rows - 4) * 20;
            }
            this.Size = new Size(_Width, _Height);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            Navigate(@"Html\frmMessageBox.html");
        }

        public void HTMLInitCompleted()
        {
            switch (MessageButtons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    _Result = DialogResult.Ignore;
                    break;
                case MessageBoxButtons.OK:
                    _Result = DialogResult.OK;
                    break;
                case MessageBoxButtons.OKCancel:
                    _Result = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.RetryCancel:
                    _Result = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.YesNo:
                    _Result = DialogResult.No;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    _Result = DialogResult.Cancel;
                    break;
                default:
                    _Result = DialogResult.None;
                    break;
            }
            ExJs("$('#" + MessageButtons + "').show();");

            string IconFile = string.Empty;
            switch (MessageIcon)
            {
                case MessageBoxIcon.None:
                    IconFile = "OK.gif";
                    break;
                case MessageBoxIcon.Error:
                    IconFile = "Error.gif";
                    break;
                case MessageBoxIcon.Information:
                    IconFile = "Information.gif";
                    break;
                case MessageBoxIcon.Question:
                    IconFile = "Question.gif";
                    break;
                case MessageBoxIcon.Warning:
                    IconFile = "Warning.gif";
                    break;
                default:
                    IconFile = "Information.gif";
                    break;
            }
            ExJs("$('#imgIcon').attr('src', 'Images/MessageBox/" + IconFile + "');");
            ExJs("$('#divMessage').html('" + ReplaceHtml(Regex.Replace(Message, "\r?\n", "<br />")) + "');");

            int HtmlRows = _Rows;
            if (HtmlRows == 2)
            {
                ExJs("$('#divMessage').css('top', 38);");
            }
            else if (HtmlRows > 2 && HtmlRows <= 4)
            {
                int t = 50 - (HtmlRows - 1) * 10;
                ExJs("$('#imgIcon').css('top', " + t + ");");
                ExJs("$('#divMessage').css('top', " + t + ");");
            }
            else if (HtmlRows > 4)
            {
                ExJs("$('#imgIcon').css('top', 20);");
                ExJs("$('#divMessage').css('top', 20);");
            }
        }

        public void Sure(string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                DialogResult = _Result;
                return;
            }
            DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), command);
        }
    }
}
