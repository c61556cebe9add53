using L.BrineLor.Controls;
using L.BrineLor.KL8.Classes;
using L.BrineLor.KL8.Config;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace L.BrineLor.KL8
{
    /// <summary>
    /// 公式管理
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class frmFormulaManager : ProjectWebForm
    {

        /// <summary>
        /// 关键字
        /// </summary>
        private string _Key;

        /// <summary>
        /// 方案分组
        /// </summary>
        private string _Group;

        /// <summary>
        /// 方案名称
        /// </summary>
        private string _Name;

        /// <summary>
        /// 实例化公式管理窗口
        /// </summary>
        /// <param name="group">方案分组</param>
        /// <param name="name">方案名称</param>
        public frmFormulaManager(string group, string key, string name)
        {
            // Holds the formula names ticked in the page; AddFormula and ClearFormula fill it and
            // Delete reads it.
            SelectFormula = new List<string>();
            _Key = key;
            _Group = group;
            _Name = name;
            Text = "公式管理 - " + name;
            Size = new System.Drawing.Size(1000, 570);
            MinimumSize = Size;
            StartPosition = FormStartPosition.CenterParent;
            LoadUrl = "Html\\frmFormulaManager.html";
            // The window stays invisible until the page reports in through HTMLInitCompleted, so
            // no blank browser frame is shown first.
            Opacity = 0;
        }

        public bool IsChange;

        List<string> SelectFormula;

        public void HTMLInitCompleted()
        {
            // Called from the page script once the HTML has loaded; the list can only be filled
            // after that, because ExJs needs the table element.
            Opacity = 1;
            Activate();
            LoadFormula(null);
        }

        /// <summary>
        /// 加载公式列表
        /// </summary>
        public void LoadFormula(string array)
        {
            // Builds the table rows on a worker thread and pushes them into the page in one script
            // call. A null or empty array shows every formula.
            ShowTipLoading("加载中");
            ExThread(() => {
                frmMain frme = (frmMain)Owner;
                StringBuilder html = new StringBuilder();
                int rowindex = 0;
                foreach (var xd in Session.UserConfig.PlayInfoList[_Key].FormulaList)
                {
                    string str2 = frme.GetInfo(_Group, _Key, _Name, false, null, -1, true, xd.Key);
                    string[] strv = null;
                    int tdld = 0;
                    int tddq = 0;
                    int tdid = 0;
                    int tdtd = 0;
                    int tdlid = 0;
                    int tdztd = 0;
                    if (!string.IsNullOrEmpty(str2))
                    {
                        // The info string is split on '|': 0 is the hit rate in percent, 1 to 6
                        // are whole-number statistics and 7 is the text shown in the last column.
                        // Fewer than eight parts makes the row fail.
                        strv = str2.Split('|');
                        tddq = Convert.ToInt32(strv[2]);
                        tdld = Convert.ToInt32(strv[1]);
                        tdztd = Convert.ToInt32(strv[5]);
                        tdtd = Convert.ToInt32(strv[3]);
                        tdlid = Convert.ToInt32(strv[6]);
                        tdid = Convert.ToInt32(strv[4]);
                        bool flag = true;
                        if (!string.IsNullOrEmpty(array))
                        {
                            // Each criterion in array is "key,type,value" and criteria are
                            // separated by '|'. A negative type means at most, a positive type
                            // means at least and zero means equal. For example,
                            // "ZQL,1,60|DQLC,-1,3" keeps rows with a rate of 60 or more and a tdid
                            // of 3 or less.
                            decimal zql = Convert.ToDecimal(strv[0]);
                            foreach (string farr in array.Split('|'))
                            {
                                string[] farrv = farr.Split(',');
                                string key = farrv[0];
                                int type = Convert.ToInt32(farrv[1]);
                                int val = Convert.ToInt32(farrv[2]);
                                if (key == "ZQL")
                                {
                                    if (type < 0) flag = zql <= val;
                                    else if (type > 0) flag = zql >= val;
                                    else flag = zql == val;
                                }
                                else if (key == "WCZQ")
                                {
                                    if (type < 0) flag = tdld <= val;
                                    else if (type > 0) flag = tdld >= val;
                                    else flag = tdld == val;
                                }
                                else if (key == "DQSYZQ")
                                {
                                    if (type < 0) flag = tddq <= val;
                                    else if (type > 0) flag = tddq >= val;
                                    else flag = tddq == val;
                                }
                                else if (key == "DQLC")
                                {
                                    if (type < 0) flag = tdid <= val;
                                    else if (type > 0) flag = tdid >= val;
                                    else flag = tdid == val;
                                }
                                else if (key == "DQLD")
                                {
                                    if (type < 0) flag = tdtd <= val;
                                    else if (type > 0) flag = tdtd >= val;
                                    else flag = tdtd == val;
                                }
                                else if (key == "LSZDLC")
                                {
                                    if (type < 0) flag = tdlid <= val;
                                    else if (type > 0) flag = tdlid >= val;
                                    else flag = tdlid == val;
                                }
                                else if (key == "LSZDLD")
                                {
                                    if (type < 0) flag = tdztd <= val;
                                    else if (type > 0) flag = tdztd >= val;
                                    else flag = tdztd == val;
                                }
                                // Criteria are combined with AND, so the first failing one drops
                                // the row. An unknown key leaves flag unchanged and filters
                                // nothing.
                                if (!flag) break;
                            }
                        }
                        // Formulas with no info string skip filtering entirely, so they are always
                        // listed, with empty cells.
                        if (!flag) continue;
                    }
                    html.Append("<tr class=\"datagrid-row\" onmousedown=\"EasyGridRowMouseDown(this);\" onmousemove=\"EasyGridRowMouseMove(this);\" onmouseup=\"EasyGridRowMouseUp(this);\" Index=\"" + rowindex + "\">");
                    // Only the first row carries the width of the row-number column, which sets it
                    // for the grid.
                    html.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (rowindex == 0 ? "width:38px;" : "") + "text-align:center;\">" + (rowindex + 1) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + WebUtility.HtmlEncode(xd.Key) + "</td>");
                    html.Append("<td style=\"width:58px;text-align:center;\">" + (strv == null ? "" : strv[0]) + "%</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (strv == null ? "" : strv[1]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (strv == null ? "" : strv[2]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (strv == null ? "" : strv[3]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (strv == null ? "" : strv[4]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (strv == null ? "" : strv[5]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (strv == null ? "" : strv[6]) + "</td>");
                    // Without authorization the formula text is replaced by a red placeholder, and
                    // only the statistics stay visible.
                    html.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;color:" + (Session.IsAuthorize ? "black" : "red") + ";\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + (Session.IsAuthorize ? (strv == null ? "" : WebUtility.HtmlEncode(strv[7])) : "[未授权]") + "\" /></td>");
                    html.Append("</tr>");
                    // rowindex counts rows actually shown, so Index and the row number stay
                    // consecutive after filtering.
                    rowindex++;
                }
                // The HTML goes inside a single-quoted JavaScript string. Row markup uses only double
                // quotes, and the formula names and texts are HTML-encoded; backslashes, single
                // quotes and line breaks are escaped for the string.
                ExJs("$('#tableFormula').html('" + html.ToString().Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n") + "');");
                CloseLoading();
            });
        }

        /// <summary>
        /// 清空选中状态
        /// </summary>
        public void ClearFormula()
        {
            SelectFormula.Clear();
        }

        /// <summary>
        /// 选中公式
        /// </summary>
        /// <param name="name">公式名称</param>
        public void AddFormula(string name)
        {
            SelectFormula.Add(name);
        }

        /// <summary>
        /// 删除公式
        /// </summary>
        public void Delete()
        {
            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }
            bool isdelete = false;
            for (int x = 0; x < SelectFormula.Count; x++)
            {
                // The default formula is never removed, and names that are already gone are
                // skipped, so duplicates in the selection are harmless.
                if (SelectFormula[x] != SystemConfig.DefaultLFKey && Session.UserConfig.PlayInfoList[_Key].FormulaList.ContainsKey(SelectFormula[x]))
                {
                    Session.UserConfig.PlayInfoList[_Key].FormulaList.Remove(SelectFormula[x]);
                    // IsChange tells the caller after closing that the formula list was altered.
                    if (!IsChange) IsChange = true;
                    isdelete = true;
                }
                // The plan is saved once per selected entry, including entries that were skipped.
                Session.UserConfig.SavePlayInfo(_Key);
            }
            // The page reruns its own search, which calls back into LoadFormula with the current
            // criteria.
            if (isdelete) ExJs("Search();");
        }
    }
}
