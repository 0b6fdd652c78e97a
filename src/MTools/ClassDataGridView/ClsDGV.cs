/*
 * Static helpers that read and write a WinForms DataGridView by column name. getColumns and
 * getAllIP read rows through getCellValue, which logs a lookup failure instead of throwing.
 * getColumns collects only rows whose "selCol" cell holds true, as dictionaries keyed by column
 * name plus the grid row number under "index". That number and such a dictionary suit modifyRow.
 * setCellValue runs its write through Form.Invoke on the form's thread, while AddRow, Clear and
 * modifyRow change the grid directly.
 */
using MTools.ClassFastDG;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MTools.ClassDataGridView
{
    /// <summary>
    /// 各种对于DataGridView的操作。
    /// </summary>
    public class ClsDGV
    {
        /// <summary>
        /// 获取指定列名的值。
        /// </summary>
        /// <param name="dataG">System.Windows.Forms.DataGridView 类。</param>
        /// <param name="needColumnName">各行中需要得到的列－Header-Name</param>
        /// <returns>Dictionary＜列名，内容＞list</returns>
        public static List<Dictionary<string, object>> getColumns(DataGridView dataG, List<string> needColumnName)
        {
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
            // An exception anywhere ends the loop, and the rows gathered so far are still
            // returned.
            try
            {
                for (int i = 0; i < dataG.RowCount; i++)
                {
                    Dictionary<string, object> rowDic = new Dictionary<string, object>();
                    // A row whose selCol is empty or missing counts as not ticked.
                    bool selT = getCellValue(dataG.Rows[i], "selCol") as bool? == true; 
                    if (!selT)
                    {
                        continue;
                    }
                    for (int j = 0; j < needColumnName.Count; j++)
                    {
                        // A column name listed twice is read once. A column named "index" would
                        // clash with the key added below.
                        rowDic[needColumnName[j]] = getCellValue(dataG.Rows[i], needColumnName[j]);
                    }
                    // "index" is the row's position in the grid, not its position in result, so
                    // skipped rows leave gaps, e.g. ticked rows 0 and 3 give indexes 0 and 3.
                    rowDic.Add("index", i);
                    result.Add(rowDic);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("getColumns:" + ex.Message);
            }
            return result;
        }

        public static List<string> getAllIP(DataGridView dataG)
        {
            List<string> result = new List<string>();
            try
            {
                // Every row is read, ticked or not. An empty col_ip cell gives an empty string.
                for (int i = 0; i < dataG.RowCount; i++)
                {
                    result.Add(Convert.ToString(getCellValue(dataG.Rows[i], "col_ip")));
                }
            }
            catch (Exception ex)
            {
                // The log label reads "getColumns" here as well.
                Console.WriteLine("getColumns:" + ex.Message);
            }
            return result;
        }

        /// <param name="fm">表单句柄</param>
        /// <param name="curRow">该dataGirdView 当前行</param>
        /// <param name="columnHeaderName">该dataGirdView 当前列名</param>
        /// <param name="result">待刷新内容</param>
        public static bool setCellValue(Form fm, DataGridViewRow curRow, string columnHeaderName, object result)
        {
            try
            {
                // Invoke waits until the form's thread has made the assignment. A failure there,
                // such as an unknown column name or a form without a handle, comes back through
                // Invoke and gives false.
                fm.Invoke(new EventHandler(delegate { curRow.Cells[columnHeaderName].Value = result;}));
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("setCellValue : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 将指定DataGridView中的指定单元格值返回
        /// </summary>
        /// <param name="curRow">System.Windows.Forms.DataGridView的当前Row</param>
        /// <param name="columnHeaderName">列名称</param>
        /// <returns>返回指定行列交汇的单元格值</returns>
        public static object getCellValue(DataGridViewRow curRow, string columnHeaderName)
        {
            // When the lookup throws, this non-null placeholder object is returned. It is not a
            // bool, so getColumns treats such a row as not ticked.
            object result = new object();
            try
            {
                result = curRow.Cells[columnHeaderName].Value;
            }
            catch (Exception ex)
            {
                Console.WriteLine("getCellValue : " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 添加一行
        /// </summary>
        /// <param name="dataGV">dataGirdView 名称</param>
        /// <param name="cols">Cells类</param>
        /// <param name="hasCheckBox">有勾选框</param>
        /// <returns>该行的index</returns>
        public static int AddRow(DataGridView dataGV, List<object> cols, bool hasCheckBox)
        {
            DataGridViewRow r = new DataGridViewRow();
            int startOffset = 0;
            if (hasCheckBox)
            {
                // The check box becomes the first cell, so the values in cols shift one column
                // right: with a check box, cols [a, b] fill cells 1 and 2.
                DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                cell.Value = false;
                r.Cells.Add(cell);
                startOffset = 1;
            }
            else
                startOffset = 0;
            // The values are written after the row is in the grid, through the index that Add
            // returns. More values than the remaining columns throw out of AddRow.
            int index = dataGV.Rows.Add(r);
            for (int i = 0; i < cols.Count; i++)
            {
               dataGV.Rows[index].Cells[i + startOffset].Value = cols[i];
            }
             return index;
        }

        /// <summary>
        /// 清除所有行
        /// </summary>
        /// <param name="dataGV">dataGirdView 名称</param>
        public static void Clear(DataGridView dataGV)
        {
            dataGV.Rows.Clear();
        }

        /// <param name="dataGV">dataGirdView 名称</param>
        /// <param name="dataRow">待刷新对象：Directory＜列名，内容＞</param> 
        /// <param name="rowIndex">需要刷新的行号</param>
        public static bool modifyRow(DataGridView dataGV, Dictionary<string,object> dataRow, int rowIndex)
        {
            try
            {
                foreach (string colName in dataRow.Keys)
                { 
                    // Each key must be a column name. The first bad key stops the loop, so cells
                    // written before it keep their new values while false is returned.
                    dataGV.Rows[rowIndex].Cells[colName].Value = dataRow[colName];
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(" ModifyRow failed:" + ex.Message);
            }
            return false;
        }
    }
}
