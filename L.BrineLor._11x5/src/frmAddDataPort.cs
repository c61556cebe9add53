using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;



namespace L.BrineLor._11x5
{
    /// <summary>
    /// 添加删除编辑开奖数据
    /// </summary>
    [ComVisible(true)]
    public class frmAddDataPort : ProjectWebForm
    {
        /// <summary>
        /// 开奖数据
        /// </summary>
        public Classes.LotteryData LotteryData;

        /// <summary>
        /// 构造函数
        /// </summary>
        public frmAddDataPort(Classes.LotteryData lotteryData)
        {
            // A null draw means this dialog creates a new record; otherwise the passed record is
            // edited in place and is the same object the caller holds.
            this.LotteryData = lotteryData;
            this.Text = (this.LotteryData == null ? "新增开奖数据" : "编辑开奖数据");
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Size = new System.Drawing.Size(330, 378);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;//设置窗口居中
            this.LoadUrl = @"Html\frmAddDataPort.html";
            // Kept invisible until the page reports it has loaded, so the user never sees an empty
            // window.
            this.Opacity = 0;
        }

        /// <summary>
        /// HTML加载完成后调用该方法
        /// </summary>
        public void HTMLInitCompleted()
        {
            this.Opacity = 1;
            this.Activate();
            this.SetEscClose();
            if (this.LotteryData != null)
            {
                // In edit mode the draw number is locked, so the duplicate check in Sure only has
                // to allow the record's own number. Single quotes are escaped because the value is
                // placed inside a JavaScript string literal.
                this.ExJs("$('#txtPeriod').attr('readonly', true).css('background-color', '#F1EDED').val('" + this.LotteryData.Expect.Replace("'", @"\'") + "');");
                string[] openNumbers = this.LotteryData.OpenCode.Split(',');
                int index = 1;
                for (int i = 0; i < openNumbers.Length; i++)
                {
                    string number = openNumbers[i].Trim();
                    // Blank entries, such as from a trailing comma, are skipped so the numbered
                    // boxes stay consecutive from txtNumber1.
                    if (number == "") continue;
                    this.ExJs("$('#txtNumber" + (index++) + "').val('" + number + "');");
                }
                this.ExJs("$('#txtDate').val('" + this.LotteryData.OpenTime + "');");
            }
            else
            {
                if (Session.UserConfig.LotteryDataList.Count > 0)
                {
                    Classes.LotteryData lotteryData = Session.UserConfig.LotteryDataList.Last();
                    string period = lotteryData.Expect;//上期开奖期号
                    try
                    {
                        // Suggests the next draw number, e.g. "2024001" becomes "2024002". A
                        // non-numeric number makes the conversion throw, and the previous draw
                        // number is then shown unchanged.
                        period = (Convert.ToInt64(lotteryData.Expect) + 1).ToString();
                    }
                    catch { }
                    this.ExJs("$('#txtPeriod').val('" + period.Replace("'", @"\'") + "');");
                    this.ExJs("$('#txtDate').val('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "');");
                }
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="period">期数</param>
        /// <param name="numbers">投注号码</param>
        /// <param name="date">开奖时间</param>
        public void Sure(string period, string numbers, string date)
        {
            bool exists = false;
            string[] items = numbers.Split(',');
            numbers = "";
            for (int i = 0; i < items.Length; i++)
            {
                // Each number is trimmed and padded to two digits, e.g. " 5, 12" becomes "05,12".
                numbers += items[i].Trim().PadLeft(2, '0') + (i == items.Length - 1 ? "" : ",");
            }
            if (LotteryData != null)
            {
                // When editing, a match on the record's own current number is not counted as a
                // duplicate.
                exists = Session.UserConfig.LotteryDataList.Exists(p => p.Expect == period && p.Expect != this.LotteryData.Expect);
            }
            else
            {
                exists = Session.UserConfig.LotteryDataList.Exists(p => p.Expect == period);
            }
            if (exists)
            {
                this.Error("开奖期数【" + period + "】已存在！");
                this.ExJs("$('#txtPeriod').focus();");
                return;
            }
            if (this.LotteryData == null)
            {
                this.LotteryData = new Classes.LotteryData();
            }
            // The fields are set only after the duplicate check passes, so a rejected entry leaves
            // the record unchanged.
            this.LotteryData.Expect = period;
            this.LotteryData.OpenCode = numbers;
            this.LotteryData.OpenTime = date;
            // Setting DialogResult closes the modal dialog and tells the caller to save the
            // record.
            this.DialogResult = DialogResult.OK;
        }
    }
}
