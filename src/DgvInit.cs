/*
 * Applies a fixed read-only, single-row-selection layout to a DataGridView and draws 1-based row
 * numbers in its row header. SetDataGridView configures a grid once, while dataGridView_AutoID
 * takes RowPostPaint event arguments plus the grid itself, so it runs per painted row and reads
 * the header width, font and colour from that grid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MemorandumBook 
{
    public class DgvInit
    {
        /// <summary>
        /// 设置DataGridView表格属性
        /// </summary>
        /// <param name="dataGridView"></param>
        public static void SetDataGridView(DataGridView dataGridView)
        {
            // Anchoring all four sides makes the grid stretch and shrink along with its parent
            // when the form is resized.
            dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            // 不自动生成列
            dataGridView.AutoGenerateColumns = false;  
            //禁止生成新的行
            dataGridView.AllowUserToAddRows = false;  
            //不能删除行
            dataGridView.AllowUserToDeleteRows = false;  
            //只读
            dataGridView.ReadOnly = true;
            //用户可以重排序列
            dataGridView.AllowUserToOrderColumns = true;
            // Turning off header visual styles lets the header cell style set below be used in
            // place of the system theme.
            dataGridView.EnableHeadersVisualStyles = false;
            //列标题高度不随用户改变   
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            //设置列标题的高度   
            dataGridView.ColumnHeadersHeight = 20;

            //列标题居中   
            dataGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // The header font is fixed by name at 9 points rather than inherited from the grid.
            dataGridView.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("宋体", 9);
            // 修改列标题的边框样式   
            dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            // 设置自动调整列宽   
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            //设置行高   
            dataGridView.RowTemplate.Height = 25;
            //禁用多行选择   
            dataGridView.MultiSelect = false;
            //设置整行选择   
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            //数据内容居中   
            dataGridView.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            //设置交替行背景颜色   
            dataGridView.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.LightCyan;
        }

        /// <summary>
        /// DataGridView表格自动编号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="dataGridView"></param>
        public static void dataGridView_AutoID(object sender, DataGridViewRowPostPaintEventArgs e, DataGridView dataGridView)
        {
            // The box starts at the row's left edge and is 4 pixels narrower than the row header;
            // with RowHeadersWidth 41 it is 37 wide, so the right-aligned number keeps a 4-pixel
            // gap from the header's edge.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                              e.RowBounds.Location.Y,
                              dataGridView.RowHeadersWidth - 4,
                              e.RowBounds.Height);

            // RowIndex is zero-based, so the first row shows "1" and the tenth shows "10"; drawing
            // after the row is painted keeps the number on top of the header.
            TextRenderer.DrawText(e.Graphics,
                               (e.RowIndex + 1).ToString(),
                                 dataGridView.RowHeadersDefaultCellStyle.Font,
                                rectangle,
                          dataGridView.RowHeadersDefaultCellStyle.ForeColor,
                                    TextFormatFlags.VerticalCenter |
                                    TextFormatFlags.Right);
        }

    }
}
