using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using L.BrineLor._11x5.Classes;

namespace L.BrineLor._11x5
{
    /// <summary>
    /// 项目窗口方法
    /// </summary>
    [ComVisibleAttribute(true)]
    public class frmSettingDataPort : ProjectWebForm
    {
        /// <summary>
        /// 获取设置好的格式对象(用于查看已有的格式信息)
        /// </summary>
        public DataPort DataPort { get; set; }
        /// <summary>
        /// 初始化项目窗口(使用新格式)
        /// </summary>
        public frmSettingDataPort()
        {
            Init();
        }
        /// <summary>
        /// 初始化项目窗口(查看已有格式)
        /// </summary>
        /// <param name="dataPort">设置好的格式对象</param>
        public frmSettingDataPort(DataPort dataPort)
        {
            DataPort = dataPort;
            Init();
        }
        /// <summary>
        /// 窗口初始化信息
        /// </summary>
        private void Init()
        {
            this.Text = "设置导入/导出格式";
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Size = new Size(330, 290);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            LoadUrl = "Html\\frmSettingDataPort.html";
            // Stays hidden until the page finishes loading and HTMLInitCompleted sets Opacity back
            // to 1.
            Opacity = 0;
        }
        /// <summary>
        /// Html页面加载完成时调用的方法
        /// </summary>
        public void HTMLInitCompleted()
        {
            Opacity = 1;
            this.Activate();
            SetEscClose();
            ExJs("$('#aTooltipDATENUM').tooltip({content:\"<p style='line-height:16px;'>自定义符号，例如“/”，格式为“" + DateTime.Now.ToString("yyyyMMdd") + "001/1,2,3,4,5/" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "”</p>\"});");
            ExJs("$('#aTooltipNUM').tooltip({content:\"<p style='line-height:16px;'>自定义符号，例如“-”，开奖号码格式为“1-2-3-4-5”</p>\"});");
            ExJs("$('#aDateTime').tooltip({position:\"top\",content:\"导入文件数据中可以不包含开奖时间\"});");
            if (DataPort != null)
            {
                // A null or empty data separator and a null number separator fall back to a space
                // and a comma, the same defaults shown for a new format. An empty number separator
                // is the "none" option. The caller's object is left as it is.
                string dataSplit = DataPort.DataSplit == null || DataPort.DataSplit == "" ? " " : DataPort.DataSplit;
                string numberSplit = DataPort.NumberSplit ?? ",";
                // Comma and space map to the preset options. Any other string selects the custom
                // option and is written into its text box, with backslashes and single quotes
                // escaped so the script string literal stays intact.
                if (dataSplit == ",") ExJs("$('[name=rdo_qk]:eq(0)').trigger('sClick');");
                else if (dataSplit == " ") ExJs("$('[name=rdo_qk]:eq(1)').trigger('sClick');");
                else ExJs("$('[name=rdo_qk]:eq(2)').trigger('sClick');$('#txtDATENUM').val('" + dataSplit.Replace("\\", "\\\\").Replace("'","\\'") + "');");
                if (numberSplit == "") ExJs("$('[name=rdo_kk]:eq(0)').trigger('sClick');");
                else if (numberSplit == ",") ExJs("$('[name=rdo_kk]:eq(1)').trigger('sClick');");
                else if (numberSplit == " ") ExJs("$('[name=rdo_kk]:eq(2)').trigger('sClick');");
                else ExJs("$('[name=rdo_kk]:eq(3)').trigger('sClick');$('#txtNUM').val('" + numberSplit.Replace("\\", "\\\\").Replace("'", "\\'") + "');");
                ShowFormat(dataSplit, numberSplit);
            }
            else
            {
                ShowFormat(" ", ",");
            }
        }
        /// <summary>
        /// 显示示例格式
        /// </summary>
        public void ShowFormat(string dataSplit, string numberSplit)
        {
            // With a space and a comma this reads "yyyyMMdd001 1,2,3,4,5 yyyy-MM-dd 00:00:00",
            // using today's date. The separators are escaped for the script string literal.
            dataSplit = dataSplit.Replace("\\", "\\\\").Replace("'", "\\'");
            numberSplit = numberSplit.Replace("\\", "\\\\").Replace("'", "\\'");
            ExJs("$('#txtFormart').val('" + DateTime.Now.ToString("yyyyMMdd") + "001"+dataSplit+"1"+numberSplit+"2"+numberSplit+"3"+numberSplit+"4"+numberSplit+"5"+dataSplit+DateTime.Now.ToString("yyyy-MM-dd 00:00:00") + "');");
        }
        /// <summary>
        /// 确定按钮方法
        /// </summary>
        public void Sure(string dataSplit, string numberSplit)
        {
            // This replaces any DataPort passed to the constructor. Setting DialogResult closes
            // the modal dialog, so callers read DataPort only after an OK result.
            DataPort = new DataPort() { DataSplit = dataSplit, NumberSplit = numberSplit };
            DialogResult = DialogResult.OK;
        }
    }
}
