using System;
using System.Windows.Forms;
using L.BrineLor.Runtime;
using L.BrineLor._11x5.Config;

namespace L.BrineLor._11x5
{
    /// <summary>
    /// 用途：组号方案输入框
    /// 日期：2013年8月15日
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class frmGroupNumberName : ProjectWebForm
    {
        #region [构造函数]
        /// <summary>
        /// 用途： 构造函数
        /// 日期： 2012-12-17
        /// </summary>
        public frmGroupNumberName()
        {
            GroupNumberName = "";
            Text = "请输入方案名称";
            Size = new System.Drawing.Size(250, 120);
            MinimizeBox = false;
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.CenterParent;
            LoadUrl = "Html\\frmGroupNumberName.html";
        }
        #endregion
        #region [属性]
        /// <summary>
        /// 方案名
        /// </summary>
        public string GroupNumberName;
        #endregion
        #region [HTML加载完毕之后执行]
        /// <summary>
        /// HTML加载完后执行
        /// </summary>
        public void HTMLInitCompleted()
        {
            //ESC关闭
            SetEscClose();

            // The name is escaped for a single-quoted JS string, and select() lets the user
            // overwrite the preset name at once.
            ExJs("$('#txtName').val('" + GroupNumberName.Replace("\\", "\\\\").Replace("'", "\\'") + "').select();");
        }
        #endregion
        #region [确定]
        /// <summary>
        /// 用途：确定
        /// 日期：2013年7月17日
        /// </summary>
        public void Sure()
        {
            GroupNumberName = ExJsGet("$('#txtName').val();").ToString().Trim();
            //是否满足创建方案条件
            if (GroupNumberName == "")
            {
                Msg("方案名称不能为空！");
                ExJs("$('#txtName').focus();");
                return;
            }
            // Names are compared with the plan dictionary's own key comparison, so an existing
            // plan cannot be overwritten from here.
            if (Session.UserConfig.GroupNumberPlan.GroupNumberPlanList.ContainsKey(GroupNumberName))
            {
                Msg("方案名称【" + GroupNumberName + "】已存在！");
                ExJs("$('#txtName').select();");
                return;
            }
            // Setting DialogResult closes the modal dialog, and the caller then reads
            // GroupNumberName.
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
