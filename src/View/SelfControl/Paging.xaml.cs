/*
 * Splits a DataTable into fixed-size pages for a DataGrid. ShowPages stores the grid, the table
 * and the page size, then computes the page count. showPage copies one page's rows into a new
 * table bound to the grid, and all four buttons move through the pages with it.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace _IXVOBEX.View.SelfControl
{
    /// <summary>
    /// 分页控件：DataGrid每页显示numPerPage条记录
    /// </summary>
    public partial class Paging : UserControl
    {
        private DataGrid grid;
        private DataTable dt;
        private int numPerPage;
        private int pageIndex = 1;//当前页
        private int pageCount = 0;//总页数

        public Paging()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示dt的第一页；dt为空时表格为空，不显示页码
        /// </summary>
        public void ShowPages(DataGrid grid, DataTable dt, int numPerPage)
        {
            this.grid = grid;
            this.dt = dt;
            this.numPerPage = numPerPage;
            // Ceiling division: 25 rows at 10 per page gives (25+9)/10 = 3 pages, while a null
            // table gives 0.
            pageCount = (dt == null) ? 0 : (dt.Rows.Count + numPerPage - 1) / numPerPage;
            showPage(1);
        }

        private void showPage(int index)
        {
            if (pageCount == 0)
            {
                pageInfoTxt.Text = "";
                return;
            }
            // Clamping keeps Prev on page 1 and Next on the last page from leaving the range.
            pageIndex = Math.Max(1, Math.Min(index, pageCount));
            // Clone copies only the columns, and rows are then imported one by one: page 3 of 25
            // rows takes rows 20 to 24.
            DataTable page = dt.Clone();
            int end = Math.Min(pageIndex * numPerPage, dt.Rows.Count);
            for (int i = (pageIndex - 1) * numPerPage; i < end; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            grid.ItemsSource = page.DefaultView;
            pageInfoTxt.Text = "第" + pageIndex + "页/共" + pageCount + "页";
        }

        private void firstBtn_Click(object sender, RoutedEventArgs e)
        {
            showPage(1);
        }

        private void prevBtn_Click(object sender, RoutedEventArgs e)
        {
            showPage(pageIndex - 1);
        }

        private void nextBtn_Click(object sender, RoutedEventArgs e)
        {
            showPage(pageIndex + 1);
        }

        private void lastBtn_Click(object sender, RoutedEventArgs e)
        {
            showPage(pageCount);
        }
    }
}
