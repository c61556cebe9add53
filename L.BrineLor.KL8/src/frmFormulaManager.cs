/*
 * Shows the formulas of one play in an HTML grid hosted by a ProjectWebForm and lets the user
 * filter and delete them. HTMLInitCompleted reveals the form and runs LoadFormula with no filter.
 * LoadFormula asks the owning frmMain for each formula's statistics, builds table rows and pushes
 * them into the page with script. Page selection is mirrored into SelectFormula through
 * ClearFormula and AddFormula, and Delete removes those names from the user configuration, saves
 * it and asks the page to search again; IsChange records that something was removed.
 */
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
            // The key selects the entry in Session.UserConfig.PlayInfoList that every later method
            // reads, while group and name are only passed on to frmMain.GetInfo and used in the
            // title.
            SelectFormula = new List<string>();
            _Key = key;
            _Group = group;
            _Name = name;
            Text = "公式管理 - " + name;
            Size = new System.Drawing.Size(1000, 570);
            // MinimumSize equals the starting size, so the window can grow but never shrink below
            // it.
            MinimumSize = Size;
            StartPosition = FormStartPosition.CenterParent;
            LoadUrl = "Html\\frmFormulaManager.html";
            // Opacity stays at zero until HTMLInitCompleted runs, so the form is not seen while
            // the page is still loading.
            Opacity = 0;
        }

        /// <summary>
        /// Set to true by Delete when any formula is removed; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsChange;

        /// <summary>
        /// Names chosen in the page, collected by AddFormula and emptied by ClearFormula; Delete
        /// reads the list but leaves it as it is.
        /// </summary>
        List<string> SelectFormula;

        /// <summary>
        /// Reveals and focuses the window, then loads every formula with no filter, since
        /// LoadFormula treats a null array as having no criteria.
        /// </summary>
        public void HTMLInitCompleted()
        {
            Opacity = 1;
            Activate();
            LoadFormula(null);
        }

        /// <summary>
        /// 加载公式列表
        /// </summary>
        public void LoadFormula(string array)
        {
            // The loading tip is shown before the work starts and is closed by CloseLoading at the
            // end of the ExThread body.
            ShowTipLoading("加载中");
            ExThread(() => {
                // Owner must be the frmMain that opened this form; an owner of another type makes
                // this cast throw.
                frmMain mainForm = (frmMain)Owner;
                StringBuilder html = new StringBuilder();
                int rowindex = 0;
                foreach (var formula in Session.UserConfig.PlayInfoList[_Key].FormulaList)
                {
                    // GetInfo returns either an empty string or a '|'-separated record. Its fields
                    // are 0 correct rate, 1 okCycle, 2 lastPeriod, 3 currentLinkYes, 4
                    // currentLinkNo, 5 historyMaxLinkYes, 6 historyMaxLinkNo and 7 the formula
                    // text shown in the last column.
                    string info = mainForm.GetInfo(_Group, _Key, _Name, false, null, -1, true, formula.Key);
                    string[] infoParts = null;
                    int okCycle = 0;
                    int lastPeriod = 0;
                    int currentLinkNo = 0;
                    int currentLinkYes = 0;
                    int historyMaxLinkNo = 0;
                    int historyMaxLinkYes = 0;
                    // A formula with no info skips parsing and filtering, so it is always listed,
                    // with blank cells, even when a filter is given.
                    if (!string.IsNullOrEmpty(info))
                    {
                        infoParts = info.Split('|');
                        lastPeriod = Convert.ToInt32(infoParts[2]);
                        okCycle = Convert.ToInt32(infoParts[1]);
                        historyMaxLinkYes = Convert.ToInt32(infoParts[5]);
                        currentLinkYes = Convert.ToInt32(infoParts[3]);
                        historyMaxLinkNo = Convert.ToInt32(infoParts[6]);
                        currentLinkNo = Convert.ToInt32(infoParts[4]);
                        bool isShow = true;
                        if (!string.IsNullOrEmpty(array))
                        {
                            // Each criterion in array is "key,type,value" and criteria are
                            // separated by '|'. A negative type means at most, a positive type
                            // means at least and zero means equal. For example,
                            // "ZQL,1,60|DQLC,-1,3" keeps rows with a rate of 60 or more and a
                            // currentLinkNo of 3 or less.
                            decimal correctRate = Convert.ToDecimal(infoParts[0]);
                            // Each part must hold three comma-separated fields with a whole-number
                            // type and value, or the indexing and conversions throw. The rate is a
                            // decimal but is compared against an integer value.
                            foreach (string filter in array.Split('|'))
                            {
                                string[] filterParts = filter.Split(',');
                                string key = filterParts[0];
                                int type = Convert.ToInt32(filterParts[1]);
                                int val = Convert.ToInt32(filterParts[2]);
                                if (key == "ZQL")
                                {
                                    if (type < 0) isShow = correctRate <= val;
                                    else if (type > 0) isShow = correctRate >= val;
                                    else isShow = correctRate == val;
                                }
                                else if (key == "WCZQ")
                                {
                                    if (type < 0) isShow = okCycle <= val;
                                    else if (type > 0) isShow = okCycle >= val;
                                    else isShow = okCycle == val;
                                }
                                else if (key == "DQSYZQ")
                                {
                                    if (type < 0) isShow = lastPeriod <= val;
                                    else if (type > 0) isShow = lastPeriod >= val;
                                    else isShow = lastPeriod == val;
                                }
                                else if (key == "DQLC")
                                {
                                    if (type < 0) isShow = currentLinkNo <= val;
                                    else if (type > 0) isShow = currentLinkNo >= val;
                                    else isShow = currentLinkNo == val;
                                }
                                else if (key == "DQLD")
                                {
                                    if (type < 0) isShow = currentLinkYes <= val;
                                    else if (type > 0) isShow = currentLinkYes >= val;
                                    else isShow = currentLinkYes == val;
                                }
                                else if (key == "LSZDLC")
                                {
                                    if (type < 0) isShow = historyMaxLinkNo <= val;
                                    else if (type > 0) isShow = historyMaxLinkNo >= val;
                                    else isShow = historyMaxLinkNo == val;
                                }
                                else if (key == "LSZDLD")
                                {
                                    if (type < 0) isShow = historyMaxLinkYes <= val;
                                    else if (type > 0) isShow = historyMaxLinkYes >= val;
                                    else isShow = historyMaxLinkYes == val;
                                }
                                // Criteria are combined with AND, so the first failing one drops
                                // the row. An unknown key leaves isShow unchanged and filters
                                // nothing.
                                if (!isShow) break;
                            }
                        }
                        if (!isShow) continue;
                    }
                    // rowindex counts only rows that pass the filter, so the Index attribute (0,
                    // 1, 2) and the shown row number (1, 2, 3) stay consecutive even when formulas
                    // are skipped.
                    html.Append("<tr class=\"datagrid-row\" onmousedown=\"EasyGridRowMouseDown(this);\" onmousemove=\"EasyGridRowMouseMove(this);\" onmouseup=\"EasyGridRowMouseUp(this);\" Index=\"" + rowindex + "\">");
                    // Only the first row sets the width of the number cell.
                    html.Append("<td class=\"datagrid-td-rownumber\" style=\"" + (rowindex == 0 ? "width:38px;" : "") + "text-align:center;\">" + (rowindex + 1) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + WebUtility.HtmlEncode(formula.Key) + "</td>");
                    // The percent sign is added even when there is no info, so such rows show a
                    // lone %.
                    html.Append("<td style=\"width:58px;text-align:center;\">" + (infoParts == null ? "" : infoParts[0]) + "%</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (infoParts == null ? "" : infoParts[1]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (infoParts == null ? "" : infoParts[2]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (infoParts == null ? "" : infoParts[3]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (infoParts == null ? "" : infoParts[4]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (infoParts == null ? "" : infoParts[5]) + "</td>");
                    html.Append("<td style=\"width:68px;text-align:center;\">" + (infoParts == null ? "" : infoParts[6]) + "</td>");
                    // Without authorization the text cell shows the placeholder in red instead of
                    // the formula text, and index 7 is not read. With authorization, the record
                    // needs at least eight parts.
                    html.Append("<td style=\"text-align:left;border-right:0px;\"><input style=\"width:100%;border:0px;padding-left:8px;padding-right:8px;color:" + (Session.IsAuthorize ? "black" : "red") + ";\" readonly=\"readonly\" ContextMenu=\"false\" type=\"text\" value=\"" + (Session.IsAuthorize ? (infoParts == null ? "" : WebUtility.HtmlEncode(infoParts[7])) : "[未授权]") + "\" /></td>");
                    html.Append("</tr>");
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
            // Without authorization nothing is removed or saved; the user only gets a warning.
            if (!Session.IsAuthorize)
            {
                Warning("未授权！");
                return;
            }
            bool isdelete = false;
            // A selected name is removed only if it is not the default formula key and still
            // exists, so a repeated name or the default formula is skipped.
            for (int x = 0; x < SelectFormula.Count; x++)
            {
                if (SelectFormula[x] != SystemConfig.DefaultLFKey && Session.UserConfig.PlayInfoList[_Key].FormulaList.ContainsKey(SelectFormula[x]))
                {
                    Session.UserConfig.PlayInfoList[_Key].FormulaList.Remove(SelectFormula[x]);
                    if (!IsChange) IsChange = true;
                    isdelete = true;
                }
                // SavePlayInfo runs once for every selected name, inside the loop, whether or not
                // that name was removed; an empty selection saves nothing.
                Session.UserConfig.SavePlayInfo(_Key);
            }
            // The page is told to run its Search only when something was removed; otherwise the
            // grid is left as it is.
            if (isdelete) ExJs("Search();");
        }
    }
}
