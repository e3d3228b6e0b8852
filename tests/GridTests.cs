/*
 * Checks the grid styling helper, the row-number painting and the Excel export. Export calls open
 * a modal save dialog and message boxes, so each runs through Answer, which polls the open forms
 * from a UI timer while the call blocks and records what appeared. Exported files go to unique
 * temp paths and are read back with NPOI to compare cell text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MemorandumBook;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Parallel runs are switched off because Answer scans every open form in the process and could
/// answer another test's dialogs.
/// </summary>
public class GridTests
{
    // Answers each dialog or message box the call opens, with Accept or Cancel; returns what was seen.
    static List<string> Answer(Action call, bool accept)
    {
        var seen = new List<string>();
        // A Windows Forms timer fires only while a message loop runs, which here is the modal loop
        // of the form opened inside call.
        var timer = new Timer { Interval = 100 };
        int ticks = 0;
        timer.Tick += (s, e) =>
        {
            // After 100 ticks, about ten seconds, polling stops so a form that never appears
            // cannot keep the timer alive.
            if (++ticks > 100) timer.Stop();
            foreach (Form form in Application.OpenForms)
            {
                // Message box text is read from a private field by reflection; a file dialog is
                // recorded only as dialog.
                if (form.GetType().Name == "MessageBoxForm")
                    seen.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                else if (form.GetType().Name == "DialogForm")
                    seen.Add("dialog");
                else continue;
                ((Button)(accept || seen[seen.Count - 1] != "dialog" ? form.AcceptButton : form.CancelButton)).PerformClick();
                // One form is answered per tick, and a message box that follows the dialog is
                // picked up on a later tick. Message boxes are always accepted; only dialogs
                // honour the accept flag.
                return;
            }
        };
        timer.Start();
        // The finally block stops the timer even if the call throws, so it cannot answer forms in
        // the next test.
        try { call(); }
        finally { timer.Stop(); }
        return seen;
    }

    static DataGridView Grid(params object[][] rows)
    {
        var grid = new DataGridView();
        grid.Columns.Add("Date", "日期");
        grid.Columns.Add("Note", "内容");
        DgvInit.SetDataGridView(grid);
        foreach (var row in rows) grid.Rows.Add(row);
        return grid;
    }

    static string NewPath() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");

    [Fact]
    public void SetDataGridViewGivesTheUniformLook()
    {
        var grid = new DataGridView { Dock = DockStyle.Fill };
        DgvInit.SetDataGridView(grid);
        Assert.True(grid.ReadOnly);
        Assert.False(grid.MultiSelect);
        Assert.Equal(DataGridViewSelectionMode.FullRowSelect, grid.SelectionMode);
        Assert.Equal(20, grid.ColumnHeadersHeight);
        Assert.Equal(DataGridViewColumnHeadersHeightSizeMode.DisableResizing, grid.ColumnHeadersHeightSizeMode);
        Assert.Equal(DataGridViewContentAlignment.MiddleCenter, grid.DefaultCellStyle.Alignment);
        Assert.Equal(Color.LightCyan, grid.AlternatingRowsDefaultCellStyle.BackColor);
        Assert.Equal(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, grid.Anchor);
    }

    [Fact]
    public void AutoIdDrawsOneForTheFirstRow()
    {
        var grid = Grid(new object[] { "a", "b" });
        var bounds = new Rectangle(0, 0, 200, 25);
        Bitmap Draw(Action<Graphics> paint)
        {
            var bitmap = new Bitmap(200, 25);
            using (var g = Graphics.FromImage(bitmap)) { g.Clear(Color.White); paint(g); }
            return bitmap;
        }
        // Row index 0 painted on a blank bitmap must match 1 drawn right-aligned within the row
        // header width less 4 pixels, and must differ from no text.
        Bitmap drawn = Draw(g => DgvInit.dataGridView_AutoID(grid, new DataGridViewRowPostPaintEventArgs(grid, g, bounds, bounds, 0,
            DataGridViewElementStates.Visible, "", grid.DefaultCellStyle, true, true), grid));
        Func<string, Bitmap> text = s => Draw(g => TextRenderer.DrawText(g, s, grid.RowHeadersDefaultCellStyle.Font,
            new Rectangle(0, 0, grid.RowHeadersWidth - 4, 25), Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.Right));
        bool Same(Bitmap a, Bitmap b)
        {
            for (int x = 0; x < 200; x++)
                for (int y = 0; y < 25; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }
        Assert.True(Same(drawn, text("1")));
        Assert.False(Same(drawn, text("")));
    }

    [Fact]
    public void ExportWritesHeadersAndRowsWithNullAsEmpty()
    {
        var grid = Grid(new object[] { "2026-12-01", "买菜" }, new object[] { "2026-12-02", null });
        var dialog = new SaveFileDialog { FileName = NewPath() };
        Assert.Equal(new[] { "dialog", "导出成功" }, Answer(() => ExportDataToExcel.ExportToExcel(grid, dialog), true));
        // The null cell stays null in the grid and becomes an empty string only in the sheet.
        Assert.Null(grid.Rows[1].Cells["Note"].Value);
        using (var file = File.OpenRead(dialog.FileName))
        {
            ISheet sheet = new HSSFWorkbook(file).GetSheetAt(0);
            string[][] expected = { new[] { "日期", "内容" }, new[] { "2026-12-01", "买菜" }, new[] { "2026-12-02", "" } };
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 2; c++)
                    Assert.Equal(expected[r][c], sheet.GetRow(r).GetCell(c).StringCellValue);
            // Row 0 holds the header texts and nothing follows the two data rows.
            Assert.Null(sheet.GetRow(3));
        }
        dialog.FileName = "/proc/memo.xls"; // a folder nobody may write to
        Assert.Equal(new[] { "dialog", "导出失败!" }, Answer(() => ExportDataToExcel.ExportToExcel(grid, dialog), true));
    }

    [Fact]
    public void ExportSkipsEmptyGridsRefusesTooManyRowsAndHonoursCancel()
    {
        var dialog = new SaveFileDialog { FileName = NewPath() };
        // An empty grid returns without any dialog or message.
        Assert.Empty(Answer(() => ExportDataToExcel.ExportToExcel(Grid(), dialog), true));

        var big = Grid();
        // 65536 data rows plus the header would exceed the 65536 rows an .xls sheet holds, so
        // export is refused before the dialog opens.
        big.RowCount = 65536;
        Assert.Equal(new[] { "导出数量不能大于65536 !" }, Answer(() => ExportDataToExcel.ExportToExcel(big, dialog), true));

        // Cancelling ends the export with no message and no file.
        Assert.Equal(new[] { "dialog" }, Answer(() => ExportDataToExcel.ExportToExcel(Grid(new object[] { "a", "b" }), dialog), false));
        Assert.False(File.Exists(dialog.FileName));
    }
}
