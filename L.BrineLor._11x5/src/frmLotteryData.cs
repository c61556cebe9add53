using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using System.Net;
using L.BrineLor.Controls;
using L.BrineLor._11x5.Classes;
using L.BrineLor._11x5.Config;
using L.BrineLor._11x5.Interface;
namespace L.BrineLor._11x5
{
    /// <summary>
    /// 开奖数据窗体
    /// </summary>
    [ComVisible(true)]
    public class frmLotteryData : ProjectWebForm, IRefreshConfig, IRefreshLotteryData
    {
        #region 字段
        private System.Windows.Forms.OpenFileDialog OpenFileDialog;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
        #endregion

        #region 构造函数
        /// <summary>
        /// 开奖数据窗体
        /// </summary>
        public frmLotteryData()
        {
            this.Text = SystemConfig.Product.ProductName + " - 开奖数据";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Size = new System.Drawing.Size(700, 702);
            this.MinimumSize = new System.Drawing.Size(this.Size.Width, 200);
            this.StartPosition = FormStartPosition.CenterScreen;

            string filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
            this.OpenFileDialog = new OpenFileDialog() { FileName = SystemConfig.EIFileName, Multiselect = true, Filter = filter };
            this.SaveFileDialog = new SaveFileDialog() { FileName = SystemConfig.EIFileName, Filter = filter };

            this.LoadUrl = "Html\\frmLotteryData.html";
            this.Opacity = 0;
        }
        #endregion

        #region 窗体初始化
        /// <summary>
        /// 初始化窗体
        /// </summary>
        public void HTMLInitCompleted()
        {
            // The form stays invisible (opacity 0 from the constructor) until the page has loaded,
            // so the half-built page is never shown.
            this.Opacity = 1;
            this.Activate();
            this.RefreshConfig();
            this.RefreshLotteryData();
        }
        #endregion

        #region 导入
        /// <summary>
        /// 导入
        /// </summary>
        public void Import(bool isFg)
        {
            frmSettingDataPort frm = new frmSettingDataPort(Session.UserConfig.Import);
            frm.Text = "设置导入格式";
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (!Session.IsAuthorize)
                {
                    this.Warning("未授权！");
                    return;
                }
                Session.UserConfig.Import = frm.DataPort;
                Session.UserConfig.SaveImport();
                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.ShowTipLoading("正在导入数据");
                    this.ExThread(delegate
                    {
                        try
                        {
                            // The separators are read inside the worker, after SaveImport, so the
                            // format just chosen in the dialog is the one used.
                            string dataSplit = Session.UserConfig.Import.DataSplit;
                            string numberSplit = Session.UserConfig.Import.NumberSplit;
                            List<LotteryData> lotteryDataList = new List<LotteryData>();
                            for (int i = 0; i < OpenFileDialog.FileNames.Length; i++)
                            {
                                lotteryDataList.AddRange(ReadFile(OpenFileDialog.FileNames[i], dataSplit, numberSplit));
                            }
                            // Every file is parsed before the lock is taken, so the list is
                            // cleared (when isFg is true) and refilled in one locked step. If
                            // reading or parsing throws, the list is left as it was.
                            lock (Session.UserConfig.LotteryDataList)
                            {
                                // isFg chooses between replacing all draws and appending to them.
                                // Appended periods are not checked against periods already in the
                                // list.
                                if (isFg)
                                {
                                    Session.UserConfig.LotteryDataList.Clear();
                                }
                                Session.UserConfig.LotteryDataList.AddRange(lotteryDataList);
                            }
                            Session.UserConfig.RefreshLotteryData();
                            Session.RefreshLotteryData(this);
                            ExLoadData();
                        }
                        catch (Exception ex)
                        {
                            this.Msg("系统提示", "导入错误：" + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        finally
                        {
                            this.CloseLoading();
                        }
                    });
                }
            }
        }
        #endregion

        #region 读取导入文件
        /// <summary>
        /// 读取导入文件中的开奖数据
        /// </summary>
        public static List<LotteryData> ReadFile(string fileName, string dataSplit, string numberSplit)
        {
            List<LotteryData> lotteryDataList = new List<LotteryData>();
            StreamReader sr = File.OpenText(fileName);
            string tmpStr = null;

            // Each line is one draw. Text before the first data separator is
            // the period; a line with no data separator is skipped, and so is
            // one that ends right after it, so that draw has no code.
            while ((tmpStr = sr.ReadLine()) != null)
            {
                int startInx = tmpStr.IndexOf(dataSplit);
                if (startInx != -1)
                {
                    LotteryData data = new LotteryData();
                    data.Expect = tmpStr.Substring(0, startInx).Trim();
                    startInx += dataSplit.Length;
                    if (startInx < tmpStr.Length)
                    {
                        tmpStr = tmpStr.Substring(startInx);
                        int tmpInt = 0;
                        StringBuilder sb = new StringBuilder();
                        if (numberSplit == "")
                        {
                            // With an empty number separator every two characters are
                            // one number, as the export writes the two-digit numbers, so
                            // "0123" becomes "01,23,". At most NumberCount numbers are
                            // taken, and only the text after them is appended below.
                            for (int j = 0; j < SystemConfig.NumberCount && tmpInt + 2 <= tmpStr.Length; j++)
                            {
                                sb.Append(tmpStr.Substring(tmpInt, 2) + ",");
                                tmpInt += 2;
                            }
                            tmpStr = tmpStr.Substring(tmpInt);
                        }
                        else
                        {
                            // At most NumberCount - 1 separated numbers are split off here.
                            // Whatever follows, up to the next data separator,
                            // is appended as the last number, so the code can
                            // hold NumberCount parts.
                            for (int j = 0; j < SystemConfig.NumberCount - 1; j++)
                            {
                                startInx = tmpStr.IndexOf(numberSplit);
                                if (startInx == -1)
                                {
                                    break;
                                }
                                sb.Append(tmpStr.Substring(0, startInx).Trim() + ",");
                                startInx += numberSplit.Length;
                                if (startInx >= tmpStr.Length)
                                {
                                    // Nothing follows the last separator, so nothing is left to append.
                                    tmpStr = "";
                                    break;
                                }
                                tmpStr = tmpStr.Substring(startInx);
                            }
                        }
                        // A second data separator ends the code, and the text
                        // after it, trimmed, becomes the open time. Without it
                        // the whole remainder joins the code and OpenTime is
                        // not set.
                        startInx = tmpStr.IndexOf(dataSplit);
                        if (startInx > -1)
                        {
                            sb.Append(tmpStr.Substring(0, startInx));
                            startInx += dataSplit.Length;
                            if (startInx < tmpStr.Length)
                            {
                                data.OpenTime = tmpStr.Substring(startInx).Trim();
                            }
                        }
                        else
                        {
                            sb.Append(tmpStr.Substring(0));
                        }
                        // Trailing commas from the loops are trimmed, so the
                        // code is always stored comma-separated whatever
                        // separator the file used.
                        data.OpenCode = sb.ToString().Trim().Trim(',');
                        lotteryDataList.Add(data);
                    }
                }
            }
            sr.Close();
            return lotteryDataList;
        }
        #endregion

        #region 获取开奖数据字符串
        /// <summary>
        /// 获取开奖数据字符串
        /// </summary>
        public string GetData()
        {
            StringBuilder sb = new StringBuilder();
            if (Session.UserConfig.LotteryDataList != null && Session.UserConfig.LotteryDataList.Count > 0)
            {
                lock (Session.UserConfig.LotteryDataList)
                {
                    for (int i = 0; i < Session.UserConfig.LotteryDataList.Count; i++)
                    {
                        // The Index attribute is the row's position in the list, so it only
                        // matches while the list order does not change between renders.
                        sb.Append("<tr class=\"datagrid-row\" ondblclick=\"Edit();\" onmousedown=\"EasyGridRowMouseDown(this);\" onmousemove=\"EasyGridRowMouseMove(this);\" onmouseup=\"EasyGridRowMouseUp(this);\" Index=\"" + i + "\">");
                        // Column widths are set on the first row only, which fixes the width of
                        // every column below it.
                        sb.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (i == 0 ? "width:38px;" : "") + "text-align:center;\">" + (i + 1) + "</td>");
                        sb.Append("<td style=\"" + (i == 0 ? "width:88px;" : "") + "text-align:center;\">" + WebUtility.HtmlEncode(Session.UserConfig.LotteryDataList[i].Expect) + "</td>");
                        sb.Append("<td style=\"" + (i == 0 ? "width:390px;" : "") + "text-align:center;\">" + WebUtility.HtmlEncode(Session.UserConfig.LotteryDataList[i].OpenCode.Replace(",", " ")) + "</td>");
                        sb.Append("<td style=\"" + (i == 0 ? "width:149px;" : "") + "text-align:center;\">" + WebUtility.HtmlEncode(Session.UserConfig.LotteryDataList[i].OpenTime) + "</td>");
                        sb.Append("<td style=\"border-right:0px;\">&nbsp;</td>");
                        sb.Append("</tr>");
                    }
                }
            }
            return sb.ToString();
        }
        #endregion

        #region 刷新开奖号码
        /// <summary>
        /// 刷新开奖号码
        /// </summary>
        public void ExLoadData()
        {
            this.ExJs("$('#LotteryTable tr').remove()");
            // The HTML is put inside a single-quoted JavaScript string. Backslashes are escaped
            // before quotes, because doing it the other way round would double the backslashes
            // added for the quotes.
            this.ExJs("$('#LotteryTable').html('" + GetData().Replace("\\", "\\\\").Replace("'", "\\'") + "');");
            // Scrolls to the bottom so the latest period, the last in the list, is visible.
            this.ExJs("$('#divTable').scrollTop($('#LotteryTable').height());");
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑
        /// </summary>
        public void Edit(string period)
        {
            // Two draws can share the period after an appending import; the first of them is edited.
            LotteryData ld = Session.UserConfig.LotteryDataList.FirstOrDefault(p => p.Expect == period);
            if (ld == null)
            {
                this.Warning(string.Concat("没有找到开奖期数【", period, "】！"));
                return;
            }
            // 编辑副本：授权检查通过后才改动列表中的开奖数据
            frmAddDataPort frm = new frmAddDataPort(new LotteryData { Expect = ld.Expect, OpenCode = ld.OpenCode, OpenTime = ld.OpenTime });
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (!Session.IsAuthorize)
                {
                    this.Warning("未授权！");
                    return;
                }
                ld.Expect = frm.LotteryData.Expect;
                ld.OpenCode = frm.LotteryData.OpenCode;
                ld.OpenTime = frm.LotteryData.OpenTime;
                this.ExThread(delegate
                {
                    lock (Session.UserConfig.LotteryDataList)
                    {
                        // If the draw was removed from the list while the dialog was open, it is
                        // added back and the list is re-sorted by period. The sort compares Expect
                        // as a string, so "10" comes before "9".
                        LotteryData tmpLd = Session.UserConfig.LotteryDataList.FirstOrDefault(p => p.Expect == ld.Expect);
                        if (tmpLd == null)
                        {
                            Session.UserConfig.LotteryDataList.Add(ld);
                            List<LotteryData> list = Session.UserConfig.LotteryDataList.OrderBy(p => p.Expect).ToList();
                            Session.UserConfig.LotteryDataList.Clear(); // 在原列表上重排，锁对象不变
                            Session.UserConfig.LotteryDataList.AddRange(list);
                        }
                        Session.UserConfig.SaveLotteryData();
                    }
                    Session.RefreshLotteryData(this);
                    // Only the row being edited (editObj) is updated in the page, not the whole
                    // table. Text is HTML-encoded before it is escaped for JavaScript.
                    this.ExJs("editObj.find('td:eq(2)').html('" + WebUtility.HtmlEncode(ld.OpenCode.Replace(",", " ")).Replace("\\", "\\\\").Replace("'", "\\'") + "');editObj.find('td:eq(3)').html('" + WebUtility.HtmlEncode(ld.OpenTime).Replace("\\", "\\\\").Replace("'", "\\'") + "');editObj=null;");
                });
            }
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增
        /// </summary>
        public void Add()
        {
            try
            {
                frmAddDataPort frm = new frmAddDataPort(null);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (!Session.IsAuthorize)
                    {
                        this.Warning("未授权！");
                        return;
                    }
                    this.ShowTipLoading("正在加载开奖数据");
                    this.ExThread(delegate
                    {
                        try
                        {
                            lock (Session.UserConfig.LotteryDataList)
                            {
                                // The new draw is added without a duplicate check. The load and
                                // close calls below run even when adding fails.
                                Session.UserConfig.LotteryDataList.Add(frm.LotteryData);
                            }
                            Session.UserConfig.RefreshLotteryData();
                        }
                        catch (Exception ex)
                        {
                            this.Error("错误：" + ex.Message);
                        }
                        Session.RefreshLotteryData(this);
                        ExLoadData();
                        this.CloseLoading();
                    });
                }
            }
            catch (Exception ex)
            {
                this.Error("新增错误：" + ex.Message);
            }
        }
        #endregion

        #region 删除开奖数据
        /// <summary>
        /// 删除开奖数据
        /// </summary>
        public void Delete(string periods)
        {
            this.ShowTipLoading("正在删除");
            this.ExThread(delegate
            {
                lock (Session.UserConfig.LotteryDataList)
                {
                    // periods is a list joined by "~". Wrapping both sides in "~" makes only whole
                    // periods match, so "12" does not remove "123". A period that itself contains
                    // "~" cannot be matched this way.
                    Session.UserConfig.LotteryDataList.RemoveAll(p => ("~" + periods + "~").IndexOf("~" + p.Expect + "~") > -1);
                    Session.UserConfig.SaveLotteryData();
                }
                Session.RefreshLotteryData(this);
                this.ExLoadData();
                this.CloseLoading();
            });
        }
        #endregion

        #region 清空所有开奖数据
        /// <summary>
        /// 清空所有开奖数据
        /// </summary>
        public void DeleteAll()
        {
            if (this.MsgYesNo("系统提示", "是否要清空所有开奖数据？"))
            {
                this.ShowTipLoading("正在删除，请稍后");
                this.ExThread(delegate
                {
                    lock (Session.UserConfig.LotteryDataList)
                    {
                        Session.UserConfig.LotteryDataList.Clear();
                        Session.UserConfig.SaveLotteryData();
                    }
                    Session.RefreshLotteryData(this);
                    // Clears the table in the page directly instead of building an empty table.
                    this.ExJs("$('#LotteryTable tr').remove()");
                    this.CloseLoading();
                });
            }
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        public void Export()
        {
            frmSettingDataPort frm = new frmSettingDataPort(Session.UserConfig.Export);
            frm.Text = "设置导出格式";
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (!Session.IsAuthorize)
                {
                    this.Warning("未授权！");
                    return;
                }
                try
                {
                    Session.UserConfig.Export = frm.DataPort;
                    Session.UserConfig.SaveExport();
                    if (SaveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string dataSplit = Session.UserConfig.Export.DataSplit;
                        string numberSplit = Session.UserConfig.Export.NumberSplit;
                        WriteFile(SaveFileDialog.FileName, dataSplit, numberSplit);
                        this.MsgOK("导出成功！");
                    }
                }
                catch (Exception ex)
                {
                    this.Error("导出错误：" + ex.Message);
                }
            }
        }
        #endregion

        #region 写出导出文件
        /// <summary>
        /// 把开奖数据写入导出文件
        /// </summary>
        public static void WriteFile(string fileName, string dataSplit, string numberSplit)
        {
            // A line is written as period, separator, code, separator, time. This is
            // the same layout the import reads, so files round-trip when the import
            // and export separators match.
            // The writer is closed even when a write throws.
            using (StreamWriter sw = File.CreateText(fileName))
            {
                lock (Session.UserConfig.LotteryDataList)
                {
                    for (int i = 0; i < Session.UserConfig.LotteryDataList.Count; i++)
                    {
                        sw.WriteLine(Session.UserConfig.LotteryDataList[i].Expect + dataSplit + Session.UserConfig.LotteryDataList[i].OpenCode.Replace(",", numberSplit) + dataSplit + Session.UserConfig.LotteryDataList[i].OpenTime);
                    }
                }
            }
        }
        #endregion

        #region 设置是否自动开奖
        /// <summary>
        /// 设置是否自动开奖
        /// </summary>
        public void SetAuto(bool isAuto)
        {
            Session.UserConfig.Config.IsAutoLotteryData = isAuto;
            Session.UserConfig.SaveConfig();
            Session.RefreshConfig(this);
        }
        #endregion

        #region 刷新配置
        /// <summary>
        /// 刷新配置
        /// </summary>
        public void RefreshConfig()
        {
            object spanAuto = this.ExJsGet("$('#spanAuto').attr('checked') ? true : false;");
            // The checkbox state is read as true or false; null or DBNull count as unchecked.
            bool isAuto = spanAuto != null && !(spanAuto is DBNull) && Convert.ToBoolean(spanAuto);
            // The click is triggered only when the states differ, which keeps the page in step
            // with the config without toggling it back.
            if (Session.UserConfig.Config.IsAutoLotteryData != isAuto)
            {
                this.ExJs("$('#spanAuto').trigger('sClick');");
            }
        }
        #endregion

        #region 刷新开奖数据
        /// <summary>
        /// 刷新开奖数据
        /// </summary>
        public void RefreshLotteryData()
        {
            this.ShowTipLoading("正在加载开奖数据");
            this.ExThread(delegate
            {
                this.ExLoadData();
                this.CloseLoading();
            });
        }
        #endregion
    }
}
