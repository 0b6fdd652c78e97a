/*
 * Tests the per-machine frequency and voltage grid against the Miners machines. Open shows the
 * form and waits for the button columns. Refresh clicks the fetch button and waits until no row is
 * still pending. ClickCell calls the grid's protected mouse-click handler through reflection, the
 * same way a click on a button cell would. Assertions read cells by column name, and some check
 * the machines' effi_pll, effi_volt and started fields to show that a set or reboot reached the
 * right machine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace MTools.Tests
{
    public class FormVolFreqTests
    {
        private static DataGridView Open(FormVolFreq form)
        {
            form.Show();
            DataGridView grid = Ui.Find<DataGridView>(form, "dataGV_VolFreq");
            // The btnReboot column serves as the sign that the form has finished building its
            // columns. Use the grid only after this wait.
            Ui.PumpUntil(() => grid.Columns.Contains("btnReboot"));
            return grid;
        }

        private static object Cell(DataGridView grid, int row, string column)
        {
            return grid.Rows[row].Cells[column].Value;
        }

        /// <summary>
        /// A row is still pending while col_bin is empty and col_SetResult shows the placeholder.
        /// Rows without data must change their result text, or the wait times out after 15 seconds.
        /// </summary>
        private static void Refresh(FormVolFreq form, DataGridView grid)
        {
            Ui.Find<Button>(form, "btn_getData").PerformClick();
            Ui.PumpUntil(() =>
            {
                foreach (DataGridViewRow row in grid.Rows)
                {
                    if (row.Cells["col_bin"].Value == null && (string)row.Cells["col_SetResult"].Value == "...") return false;
                }
                return true;
            });
        }

        /// <summary>
        /// Builds a left click at (5,5) inside the cell and invokes OnCellMouseClick directly on
        /// this thread, so no real mouse input or on-screen layout is needed.
        /// </summary>
        private static void ClickCell(DataGridView grid, int row, string column)
        {
            int columnIndex = grid.Columns[column].Index;
            Ui.Raise(grid, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(columnIndex, row, 5, 5,
                new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        [Fact]
        public void ShownWindowHasOneRowPerAddressWithButtonColumns()
        {
            using (FormVolFreq form = new FormVolFreq(new List<string> { "127.0.0.1:18081", "127.0.0.2:18081" }))
            {
                DataGridView grid = Open(form);

                // Rows exist before any refresh: one per address, in the order given.
                Assert.Equal(2, grid.RowCount);
                Assert.Equal("127.0.0.2:18081", Cell(grid, 1, "col_ip"));
                // Button cells take their caption from the column's NullValue.
                Assert.Equal("设置", grid.Columns["btnModify"].DefaultCellStyle.NullValue);
                Assert.Equal("重启", grid.Columns["btnReboot"].DefaultCellStyle.NullValue);
            }
        }

        [Fact]
        public void RefreshFillsEachMachinesRowAndMarksTheOthers()
        {
            // The rows are a hashing machine, a non-hashing machine and an address with no
            // listener, so each outcome of a refresh is covered.
            using (Miners miners = new Miners())
            using (FormVolFreq form = new FormVolFreq(new List<string> { miners[0].address, miners[2].address, Miners.Nowhere }))
            {
                DataGridView grid = Open(form);
                Refresh(form, grid);

                Assert.Equal("1", Cell(grid, 0, "col_bin"));
                // Machine 0 has two boards, so there are 2 counts and the total hash is 38 + 37 =
                // 75. Each per-board list ends with a comma and a space after every entry.
                Assert.Equal(2, Cell(grid, 0, "col_HashNum"));
                Assert.Equal(38.0 + 37.0, Cell(grid, 0, "col_AllHash"));
                Assert.Equal("38, 37, ", Cell(grid, 0, "col_SingleHash"));
                Assert.Equal("0, 0, ", Cell(grid, 0, "col_hErr"));
                Assert.Equal("1300, 1300, ", Cell(grid, 0, "col_Vol"));
                // The set values match machine 0's effi_pll of 500 and effi_volt of 1300.
                Assert.Equal(500, Cell(grid, 0, "col_FreqSet"));
                Assert.Equal(1300, Cell(grid, 0, "col_VolSet"));
                // col_RunTime is in hours, so a machine started moments ago shows 0.0.
                Assert.Equal(0.0, Cell(grid, 0, "col_RunTime"));
                // A row that got data keeps the placeholder. The non-hashing machine still gets
                // its bin but shows a separate result text, and the unreachable address shows an
                // error text.
                Assert.Equal("...", Cell(grid, 0, "col_SetResult"));
                Assert.Equal("无算力", Cell(grid, 1, "col_SetResult"));
                Assert.Equal("1", Cell(grid, 1, "col_bin"));
                Assert.Equal("错误", Cell(grid, 2, "col_SetResult"));
            }
        }

        [Fact]
        public void RowSetSendsTheRowsValuesAndReportsTheOutcome()
        {
            using (Miners miners = new Miners())
            using (FormVolFreq form = new FormVolFreq(new List<string> { miners[0].address, miners[1].address }))
            {
                DataGridView grid = Open(form);
                // New values are typed into the row's edit cells as strings, and the click sends
                // them to that row's machine.
                grid.Rows[0].Cells["col_FreqNew"].Value = "520";
                grid.Rows[0].Cells["col_VolNew"].Value = "1310";
                ClickCell(grid, 0, "btnModify");
                Assert.Equal("设置成功", Cell(grid, 0, "col_SetResult"));

                // A non-numeric frequency makes row 1's set fail.
                grid.Rows[1].Cells["col_FreqNew"].Value = "fast";
                grid.Rows[1].Cells["col_VolNew"].Value = "1310";
                ClickCell(grid, 1, "btnModify");
                Assert.Equal("设置失败", Cell(grid, 1, "col_SetResult"));

                // After the refresh, row 0 shows 520 and 1310 on each board, while machine 1 keeps
                // its 450, so the failed set changed nothing there.
                Refresh(form, grid);
                Assert.Equal(520, Cell(grid, 0, "col_FreqSet"));
                Assert.Equal("1310, 1310, ", Cell(grid, 0, "col_Vol"));
                Assert.Equal(450, Cell(grid, 1, "col_FreqSet"));

                // Clicking set on row 1 again after the refresh yields a single message box, which
                // Answer captures.
                List<string> messages = Ui.Answer(() => ClickCell(grid, 1, "btnModify"));
                Assert.Equal(new[] { "没有填写要设置的频率或电压" }, messages);
            }
        }

        [Fact]
        public void RowRebootRestartsTheMachinesUptime()
        {
            using (Miners miners = new Miners())
            using (FormVolFreq form = new FormVolFreq(new List<string> { miners[0].address, Miners.Nowhere }))
            {
                // Moving started back two hours makes the next refresh show 2.0 hours of run time.
                miners[0].started = DateTime.Now.AddHours(-2);
                DataGridView grid = Open(form);
                Refresh(form, grid);
                Assert.Equal(2.0, Cell(grid, 0, "col_RunTime"));

                // Rebooting machine 0 resets its start time, so the later refresh reads 0.0. The
                // unreachable row reports failure.
                ClickCell(grid, 0, "btnReboot");
                Assert.Equal("重启成功", Cell(grid, 0, "col_SetResult"));
                ClickCell(grid, 1, "btnReboot");
                Assert.Equal("重启失败", Cell(grid, 1, "col_SetResult"));

                Refresh(form, grid);
                Assert.Equal(0.0, Cell(grid, 0, "col_RunTime"));
            }
        }

        [Fact]
        public void SetAllSendsTheBoxesToEveryRow()
        {
            using (Miners miners = new Miners())
            using (FormVolFreq form = new FormVolFreq(new List<string> { miners[0].address, miners[1].address, Miners.Nowhere }))
            {
                DataGridView grid = Open(form);
                // With only the frequency box filled, Set All raises the missing-value message
                // box.
                Ui.Find<TextBox>(form, "tbox_freqAll").Text = "480";
                Assert.Equal(new[] { "没有填写要设置的频率或电压" }, Ui.Answer(() => Ui.Find<Button>(form, "btn_SetAll").PerformClick()));

                Ui.Find<TextBox>(form, "tbox_volAll").Text = "1280";
                Ui.Find<Button>(form, "btn_SetAll").PerformClick();
                // The unreachable row gets a result with an error prefix. Both reachable rows must
                // reach success before the machines' fields are checked.
                Ui.PumpUntil(() => ((string)Cell(grid, 2, "col_SetResult")).StartsWith("错误："));
                Ui.PumpUntil(() => (string)Cell(grid, 0, "col_SetResult") == "设置成功" && (string)Cell(grid, 1, "col_SetResult") == "设置成功");

                // Both box values go to every reachable row, and one field per machine is checked.
                Assert.Equal(480, miners[0].effi_pll);
                Assert.Equal(1280, miners[1].effi_volt);
            }
        }

        [Fact]
        public void RebootAllRebootsEveryRow()
        {
            using (Miners miners = new Miners())
            using (FormVolFreq form = new FormVolFreq(new List<string> { miners[0].address, miners[1].address, Miners.Nowhere }))
            {
                // Machine 1 is moved back two hours, so a start time within the last minute proves
                // it was rebooted.
                miners[1].started = DateTime.Now.AddHours(-2);
                DataGridView grid = Open(form);
                Ui.Find<Button>(form, "btn_RebootAll").PerformClick();
                Ui.PumpUntil(() => ((string)Cell(grid, 2, "col_SetResult")).StartsWith("错误："));
                Ui.PumpUntil(() => (string)Cell(grid, 0, "col_SetResult") == "重启成功" && (string)Cell(grid, 1, "col_SetResult") == "重启成功");

                Assert.True(DateTime.Now - miners[1].started < TimeSpan.FromMinutes(1));
            }
        }
    }
}
