/*
 * Writes a grid's header texts and cell values into one sheet of a new .xls workbook at a path the
 * user picks, storing every value as text. The row count is checked before the save dialog opens,
 * the whole workbook is built in memory, and only the file create and write steps are guarded by
 * the try block.
 */
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using System.IO;
using NPOI.SS.UserModel;
using System.Media;

namespace MemorandumBook
{
    public class ExportDataToExcel
    {
        public static void ExportToExcel(DataGridView dgv, SaveFileDialog saveFileDialog1)
        {
            // An empty grid returns silently, without opening the dialog.
            if (dgv.Rows.Count == 0)
            {
                return;
            }
            // An .xls sheet holds 65536 rows and the header takes one, so at most 65535 data rows
            // fit.
            if (dgv.Rows.Count >= 65536)
            {
                MessageBox.Show("导出数量不能大于65536 !");
                return;
            }

            saveFileDialog1.Title = "请选择要导出的位置";
            saveFileDialog1.Filter = "Excel文件| *.xls";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {

                // An empty file name skips the export with no message.
                if (saveFileDialog1.FileName != "")
                {
                    HSSFWorkbook book = new HSSFWorkbook();//创建新Excel工作簿
                    ISheet sheet = book.CreateSheet("Sheet1");//创建新的一个表格
                    IRow headerRow = sheet.CreateRow(0); //创建一个行
                    DataGridViewColumnCollection columns = dgv.Columns;  //获取表格的列集合
                    for (int i = 0; i < columns.Count; i++) //循环给第一行单元格添加表头
                    {
                        headerRow.CreateCell(i).SetCellValue(columns[i].HeaderText);
                    }
                    for (int j = 0; j < dgv.Rows.Count; j++)  //添加其他行
                    {
                        // Data rows are shifted down by one because row 0 holds the headers.
                        IRow dataRow = sheet.CreateRow(j + 1);
                        for (int i = 0; i < columns.Count; i++)  //添加每一行添加单元格
                        {
                            // Null cells are exported as empty strings; the grid itself is left as it is.
                            object value = dgv.Rows[j].Cells[columns[i].Name].Value;
                            if (value == null)
                            {
                                value = "";
                            }
                            // Numbers and dates are written as their ToString text, not as numeric
                            // cells.
                            dataRow.CreateCell(i).SetCellValue(value.ToString());
                        }

                    }
                    FileStream file = null;
                    try
                    {
                        // An existing file at the chosen path is overwritten.
                        file = System.IO.File.Create(saveFileDialog1.FileName);  //创建xls文件，如果已存在则覆盖
                        book.Write(file);//向打开的这个xls文件中写入工作簿并保存。
                        file.Seek(0, SeekOrigin.Begin);
                        MessageBox.Show("导出成功");
                    }
                    catch
                    {
                        // Any exception from creating or writing the file ends up here.
                        MessageBox.Show("导出失败!");
                    }
                    finally
                    {
                        // The stream stays null when File.Create itself threw, so there is nothing
                        // to close.
                        if (file != null)
                            file.Close();
                    }
                }
            }

        }
    }
}
