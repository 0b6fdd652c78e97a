using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace MTools.Tests
{
    public class FormVolFreqTests
    {
        [Fact]
        public void ShownWindowHasOneRowPerAddressWithButtonColumns()
        {
            using (FormVolFreq form = new FormVolFreq(new List<string> { "127.0.0.1:18081", "127.0.0.2:18081" }))
            {
                form.Show();
                DataGridView grid = Ui.Find<DataGridView>(form, "dataGV_VolFreq");
                Ui.PumpUntil(() => grid.Columns.Contains("btnReboot"));

                Assert.Equal(2, grid.RowCount);
                Assert.Equal("127.0.0.2:18081", grid.Rows[1].Cells["col_ip"].Value);
                Assert.Equal("设置", grid.Columns["btnModify"].DefaultCellStyle.NullValue);
                Assert.Equal("重启", grid.Columns["btnReboot"].DefaultCellStyle.NullValue);
            }
        }
    }
}
