/*
 * Builds a small window with a three-column memo grid styled by DgvInit, numbers its rows on each
 * repaint, fills three sample rows and, when the button is clicked, exports them to an Excel file
 * through a save dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MemorandumBook;

// 示例：一个窗体，一个表格，一个导出按钮
static class Program
{
    [STAThread]
    static void Main()
    {
        Form form = new Form { Text = "备忘录", ClientSize = new Size(420, 240) };
        DataGridView grid = new DataGridView { Location = new Point(10, 10), Size = new Size(400, 180) };
        grid.Columns.Add("Date", "日期");
        grid.Columns.Add("Title", "标题");
        grid.Columns.Add("Note", "内容");
        DgvInit.SetDataGridView(grid);
        // Numbers are painted after each row draws, so they follow the current row order.
        grid.RowPostPaint += (sender, e) => DgvInit.dataGridView_AutoID(sender, e, grid);
        grid.Rows.Add("2026-12-01", "买菜", "鸡蛋、牛奶");
        grid.Rows.Add("2026-12-02", "开会", null);
        grid.Rows.Add("2026-12-03", "还书", "图书馆");

        Button export = new Button { Text = "导出Excel", Location = new Point(10, 200), Width = 100 };
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        export.Click += (sender, e) => ExportDataToExcel.ExportToExcel(grid, saveFileDialog);

        form.Controls.Add(grid);
        form.Controls.Add(export);
        Application.Run(form);
    }
}
