/*
 * Lists login accounts in a paged grid and lets the user add, edit, delete and search them. Row
 * checkboxes fill the shared lsUserFid list of ticked ids, which the edit and delete buttons read
 * and which loadDataGrid empties whenever it refills the grid. Every refresh goes through
 * loadDataGrid, which fetches a table from Helper.getSysLoginDataTable and hands it to
 * GridPaging.ShowPages. Closing the add or edit dialog, or a successful delete, triggers a full
 * unfiltered reload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using _IXVOBEX.View.SelfControl;
using _IXVOBEX.App_Code;
using System.Windows.Controls.Primitives;
namespace _IXVOBEX.View.SysMng
{
    /// <summary>
    /// 权限管理详细界面
    /// </summary>
    public partial class UserMngMain : UserControl
    {
        //存储选中用户FId的动态数组，在修改，删除时使用
        List<long> lsUserFid = new List<long>();
        /// <summary>
        /// 每页显示的记录数，为0时使用默认值.
        /// </summary>
        int dataGridPerNums = 0;
        /// <summary>
        /// 默认构造函数.
        /// </summary>
        public UserMngMain()
        {
            // The default constructor builds both the edit toolbar and the search toolbar, then
            // shows every user with the default page size.
            InitializeComponent();
            initNavMid();
            initQueryNav();
            loadDataGrid(true, "", "");
            SolidColorBrush scb = new SolidColorBrush(Colors.AliceBlue);
            this.Background = scb;
        }
        /// <summary>
        /// 外部引用构造函数,能够指定每页显示的记录数
        /// </summary>
        /// <param name="dataGridPerNums"></param>
        public UserMngMain(int dataGridPerNums)
        {
            InitializeComponent();
            // The page size must be stored before loadDataGrid runs, because that call reads it to
            // size the pages; for example, new UserMngMain(20) shows 20 rows per page.
            this.dataGridPerNums = dataGridPerNums;
            initNavMid();
            // initQueryNav is not called here. Instead, the queryBtn element declared in the
            // markup is made visible and wired through Click to the same search handler.
            queryBtn.Visibility = System.Windows.Visibility.Visible;
            queryBtn.Click += new RoutedEventHandler(queryBtn_MouseLeftButtonUp);
            loadDataGrid(true, "", "");
        }
        /// <summary>
        /// 初始化中间添加修改删除导航栏
        /// </summary>
        private void initNavMid()
        {
            // Each button reacts to MouseDown, so its action fires on press. The panel's
            // orientation and alignment are set more than once below, and only the last value of
            // each takes effect: a horizontal row, aligned left and centred vertically.
            SButtonC imgAddBtn = new SButtonC("添加",32,60,true);
            imgAddBtn.MouseDown += new MouseButtonEventHandler(imgAddBtn_MouseLeftButtonUp);
            this.navMidTop.Orientation = System.Windows.Controls.Orientation.Horizontal;
            navMidTop.Children.Add(imgAddBtn);

            SButtonC imgUpdateBtn = new SButtonC("修改",32,60, true);
            imgUpdateBtn.MouseDown += new MouseButtonEventHandler(imgUpdateBtn_MouseLeftButtonUp);
            this.navMidTop.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            this.navMidTop.Orientation = System.Windows.Controls.Orientation.Horizontal;
            navMidTop.Children.Add(imgUpdateBtn);

            SButtonC imgDeleteBtn = new SButtonC("删除",32,60, true);
            imgDeleteBtn.MouseDown += new MouseButtonEventHandler(imgDeleteBtn_MouseLeftButtonUp);
            this.navMidTop.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            this.navMidTop.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            this.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            this.navMidTop.Orientation = System.Windows.Controls.Orientation.Horizontal;
            navMidTop.Children.Add(imgDeleteBtn);
        }
        /// <summary>
        /// 导航栏添加按钮接口实现
        /// 新建一个AU界面
        /// 其中捕获关闭事件，关闭后刷新DataGrid
        /// </summary>
        private void imgAddBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            UserMngAu um = new UserMngAu("添加");
            // ShowDialog blocks until the window closes, so Closed must be subscribed first;
            // subscribing afterwards would miss the event, and the grid would not refresh.
            um.Closed+=new EventHandler(um_Closed);
            um.ShowDialog();
        }
        /// <summary>
        /// 捕获事件，刷新DataGrid
        /// </summary>
        private void um_Closed(object sender, EventArgs e)
        {
            loadDataGrid(true,"","");
        }
        /// <summary>
        /// 导航栏修改按钮实现
        /// 在LINQ中查出选中的用户记录，传到AU窗口，进行修改操作
        /// 订阅事件，实现刷新DataGrid
        /// </summary>
        private void imgUpdateBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // With no row ticked, the button does nothing.
            if (lsUserFid.Count > 0)
            {
                try
                {
                    using (FinaceMngEntities FinaceMngEntities = new FinaceMngEntities())
                    {
                        // When several rows are ticked, only the first ticked id is edited. It is
                        // narrowed to int so it can be compared with FId in the query.
                        int fid = (int)lsUserFid[0];
                        var result=FinaceMngEntities.SysLogin.Where(u=>u.FId==fid).FirstOrDefault();
                        // If no row matches the id, no dialog opens and nothing is reported.
                        if (result != null)
                        {
                            UserMngAu um = new UserMngAu("修改", result);
                            um.Closed += new EventHandler(fa_Closed);
                            um.ShowDialog();
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception in the try block ends up with this same message, including one
                    // raised while the dialog is open.
                    SMessageBox sms = new SMessageBox("数据库连接失败");
                    sms.ShowDialog();
                }
            }
        }
        /// <summary>
        /// 捕获事件，刷新DataGrid
        /// </summary>
        void fa_Closed(object sender, EventArgs e)
        {
            loadDataGrid(true,"","");
        }
        /// <summary>
        /// 导航栏删除按钮实现
        /// 对被选中的用户进行删除
        /// </summary>
        private void imgDeleteBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // The whole list of ticked ids, which may be empty, is passed in one call. The grid
            // reloads only when Helper reports success.
            if (Helper.deleteSysUser(lsUserFid))
            {
                loadDataGrid(true,"","");
            }
            else
            {
                SMessageBox sms = new SMessageBox("删除用户失败");
                sms.ShowDialog();
            }
        }
        /// <summary>
        /// 初始化查询导航栏
        /// </summary>
        private void initQueryNav()
        {
            SButtonC queryBtn = new SButtonC("查询",50,60);
            navQueryPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            navQueryPanel.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            queryBtn.MouseDown+=new MouseButtonEventHandler(queryBtn_MouseLeftButtonUp);
            navQueryPanel.Children.Add(queryBtn);
        }
        /// <summary>
        /// 处理点击查询事件
        /// </summary>
        private void queryBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // A search with both boxes empty is treated as show all. If only one box has text, the
            // other is passed on as an empty string.
            if (LoginIdTxt.Text == "" && UserNameTxt.Text == "")
            {
                loadDataGrid(true, "", "");
            }
            else
            {
                loadDataGrid(false, LoginIdTxt.Text, UserNameTxt.Text);
            }
        }
        /// <summary>
        /// 加载DataTable到DataGrid
        /// </summary>
        /// <param name="isAll"></param>
        /// <param name="loginId"></param>
        /// <param name="userName"></param>
        private void loadDataGrid(bool isAll, string loginId,string userName)
        {
            // The rows come back with new, unticked boxes, so the ticked ids are dropped too.
            lsUserFid.Clear();
            System.Data.DataTable dataTable = new System.Data.DataTable();
            dataTable = Helper.getSysLoginDataTable(isAll, loginId, userName);
            if (dataTable != null && dataTable.Rows.Count != 0)
            {
                // ItemsSource is cleared before Items.Clear because WPF throws an
                // InvalidOperationException when Items is modified while ItemsSource is set.
                this.FinacedataGrid.ItemsSource = null;
                this.FinacedataGrid.Items.Clear();
                this.FinacedataGrid.ItemsSource = dataTable.DefaultView;
                //根据默认或是传参情况，进行页码设置
                if (dataGridPerNums != 0)
                {
                    // A page size given to the constructor takes precedence; otherwise
                    // Helper.numPerPage is used.
                    GridPaging.ShowPages(FinacedataGrid, dataTable, dataGridPerNums);
                }
                else
                {
                    GridPaging.ShowPages(FinacedataGrid, dataTable, Helper.numPerPage);
                    
                }
            }
            else
            {
                //处理为空情况
                this.FinacedataGrid.ItemsSource = null;
                this.FinacedataGrid.Items.Clear();
                // In this branch the table can be null or empty, and the page size is always
                // Helper.numPerPage, even if the constructor set one.
                GridPaging.ShowPages(FinacedataGrid, dataTable, Helper.numPerPage);
            }
        }
        /// <summary>
        /// 处理每一行选择框的选中状态
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox box = sender as CheckBox;
            long fid;
            //处理box.Tag的数字转换，转换成功
            try
            {
                // The row id travels in the checkbox Tag. A missing Tag, or text that is not a
                // whole number, throws and lands in the catch, which shows a message and leaves
                // the list unchanged.
                fid = long.Parse(box.Tag.ToString());
                // The same handler serves ticking and unticking, so the current IsChecked value
                // decides whether the id is added or removed. Remove drops only the first matching
                // entry.
                if (box.IsChecked == true)
                {
                    lsUserFid.Add(fid);
                }
                else
                {
                    lsUserFid.Remove(fid);
                }
            }
            catch (Exception)
            {
                SMessageBox sms = new SMessageBox("NULL");
                sms.ShowDialog();
            }
        }
    }
}
