/*
 * Turns the protected DoubleBuffered property of a DataGridView on or off through reflection, as
 * an extension method, to cut flicker while many cells are redrawn.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace MTools.ClassFastDG
{
    static class ClassFastDataGridView
    {
        /// <summary>
        /// 将DataGridView启用DoubleBuffer模式
        /// </summary>
        /// <param name="dgv">DataGridView实体</param>
        public static void DoubleBuffered(this DataGridView dgv, Boolean setting)
        {
            //dgv 对象
            System.Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            //开启或关闭DataGridView 双寄缓冲
            pi.SetValue(dgv, setting, null);
        }
    }
}
