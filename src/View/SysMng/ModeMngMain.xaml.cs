/*
 * Lists module records in a paged grid and lets the user add, change, delete and filter them.
 * loadDataGrid fills the grid and is called again after each successful action, while the row
 * check boxes collect the ticked ids in lsModeFid. Add and change open a ModeA dialog whose Closed
 * event reloads the grid on success, and delete hands the id list to Helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using _IXVOBEX.View.SelfControl;
using _IXVOBEX.App_Code;
using System.Data;

namespace _IXVOBEX.View.SysMng
{
    /// <summary>
    /// ModeMngMain.xaml 的交互逻辑
    /// </summary>
    public partial class ModeMngMain : UserControl
    {
        /// <summary>
        /// Rows per page; 0 means Helper.numPerPage is used instead.
        /// </summary>
        int perNumsInDataGrid = 0;
        public ModeMngMain()
        {
            InitializeComponent();

            initNavMid();
            initQueryNav();
            this.loadDataGrid(true, "", "");
            SolidColorBrush sb = new SolidColorBrush();
            sb.Color = Colors.AliceBlue;
            this.Background = sb;

        }
        /// <summary>
        /// Unlike the default constructor, this one skips initQueryNav and the background colour,
        /// and instead shows the queryBtn from the markup and wires its Click to the same query
        /// handler.
        /// </summary>
        public ModeMngMain(int perNumsInDataGrid)
        {
            InitializeComponent();
            this.perNumsInDataGrid = perNumsInDataGrid;
            initNavMid();
            queryBtn.Visibility = Visibility.Visible;
            queryBtn.Click += new RoutedEventHandler(queryBtn_MouseLeftButtonUp);
            this.loadDataGrid(true, "", "");
        }
        /// <summary>
        /// Builds the add, change and delete buttons and puts them, in that order, into navMidTop
        /// laid out horizontally; each is hooked on MouseDown, so it acts on press.
        /// </summary>
        private void initNavMid()
        {
            //添加
            SButtonC addBtn = new SButtonC("添加", 32, 60, true);
            addBtn.MouseDown += new MouseButtonEventHandler(imgAddBtn_MouseLeftButtonUp);

            //修改
            SButtonC updateBtn = new SButtonC("修改", 32, 60, true);
            updateBtn.MouseDown += new MouseButtonEventHandler(imgUpdateBtn_MouseLeftButtonUp);

            //删除
            SButtonC deleteBtn = new SButtonC("删除", 32, 60, true);
            deleteBtn.MouseDown += new MouseButtonEventHandler(imgDeleteBtn_MouseLeftButtonUp);
            navMidTop.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            navMidTop.Orientation = Orientation.Horizontal;
            navMidTop.Children.Add(addBtn);
            navMidTop.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            navMidTop.Orientation = Orientation.Horizontal;
            navMidTop.Children.Add(updateBtn);
            navMidTop.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            navMidTop.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            this.FlowDirection = FlowDirection.LeftToRight;
            navMidTop.Orientation = Orientation.Horizontal;
            navMidTop.Children.Add(deleteBtn);


        }
        #region 添加按钮事件
        /// <summary>
        /// 添加按钮事件
        /// </summary>
        private void imgAddBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            ModeA ma = new ModeA("添加", true);
            ma.Closed += new EventHandler(ma_Closed);
            ma.ShowDialog();
        }
        void ma_Closed(object sender, EventArgs e)
        {
            ModeA ma = sender as ModeA;
            // Only a dialog that reports success triggers a reload, so cancelling leaves the grid
            // and the ticked ids as they were.
            if (ma.isSuccessOrNot)
            {
                this.loadDataGrid(true, "", "");
            }
        }
        #endregion
        #region 修改按钮
        /// <summary>
        /// 修改按钮事件
        /// </summary>
        private void imgUpdateBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // Only the earliest ticked id still in the list is edited, and it is cast to int for
            // the FId comparison; with nothing ticked nothing happens.
            if (lsModeFid.Count > 0)
            {
                try
                {
                    using (FinaceMngEntities db = new FinaceMngEntities())
                    {
                        int fid = (int)lsModeFid[0];
                        ModeDic finace = (from m in db.ModeDic
                                          where m.FId == fid
                                          select m).FirstOrDefault();
                        if (finace != null)
                        {
                            ModeA ma = new ModeA("修改", finace);
                            ma.Closed += new EventHandler(ma_Closed);
                            ma.ShowDialog();
                        }

                    }
                }
                catch (Exception)
                {
                    SMessageBox SMB = new SMessageBox("数据库连接失败");
                    SMB.ShowDialog();
                }
            }
        }
        #endregion
        #region 删除按钮
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        private void imgDeleteBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // The whole id list, possibly empty, goes to Helper; a false result shows an error box
            // and keeps the ticked ids.
            if (Helper.deleteModeDic(lsModeFid))
            {
                this.loadDataGrid(true, "", "");
                lsModeFid.Clear();
            }
            else
            {
                SMessageBox SMB = new SMessageBox("删除用户失败");
                SMB.ShowDialog();
            }
        }

        #endregion
        #region 初始化查询panel
        private void initQueryNav()
        {
            //查询按钮
            SButton queryBtn = new SButton("查询", 50, 60);
            navQueryPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            navQueryPanel.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            queryBtn.MouseDown += new MouseButtonEventHandler(queryBtn_MouseLeftButtonUp);
            navQueryPanel.Children.Add(queryBtn);
        }
        private void queryBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // Both boxes empty selects the unfiltered load; if either has text, both values are
            // passed as entered.
            if (LoginIdTxt.Text == "" && UserNameTxt.Text == "")
            {
                this.loadDataGrid(true, "", "");
            }
            else
            {
                this.loadDataGrid(false, LoginIdTxt.Text, UserNameTxt.Text);
            }
        }
        #endregion
        /// <summary>
        /// 加载模块内容
        /// </summary>
        /// <param name="isALL">是否查询全部内容</param>
        private void loadDataGrid(bool isALL, string mkmc, string mkms)
        {
            // The rows come back with new, unticked boxes, so the ticked ids are dropped too.
            lsModeFid.Clear();
            DataTable dt = new DataTable();
            dt = Helper.getSysModeDataTable(isALL, mkmc, mkms);
            if (dt != null && dt.Rows.Count != 0)
            {
                // ItemsSource is cleared before Items.Clear, because WPF refuses to clear Items
                // directly while an ItemsSource is bound.
                FinacedataGrid.ItemsSource = null;
                FinacedataGrid.Items.Clear();
                FinacedataGrid.ItemsSource = dt.DefaultView;              

                // Example: the default constructor leaves perNumsInDataGrid at 0, so pages use
                // Helper.numPerPage; constructing with 20 gives 20 rows per page.
                if (perNumsInDataGrid != 0)
                {
                    GridPaging.ShowPages(FinacedataGrid, dt, perNumsInDataGrid);
                }
                else
                {
                    GridPaging.ShowPages(FinacedataGrid, dt, Helper.numPerPage);
                }
            }
            else
            {

                // A null or empty table still reaches GridPaging, here with Helper.numPerPage even
                // when a custom page size was given.
                FinacedataGrid.ItemsSource = null;
                FinacedataGrid.Items.Clear();

                GridPaging.ShowPages(FinacedataGrid, dt, Helper.numPerPage);
            }
        }
        /// <summary>
        /// 多选
        /// </summary>
        List<long> lsModeFid = new List<long>();
        /// <summary>
        /// Reads the row id from the check box Tag and adds or removes it according to IsChecked; a
        /// missing or non-numeric Tag shows an error box and leaves the list unchanged.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox ckb = sender as CheckBox;
            try
            {
                long fid = long.Parse(ckb.Tag.ToString());

                if (ckb.IsChecked == true)
                {
                    lsModeFid.Add(fid);
                }
                else
                {
                    lsModeFid.Remove(fid);
                }
            }
            catch (Exception)
            {
                SMessageBox smb = new SMessageBox("NULL");
                smb.ShowDialog();
            }
        }
    }
}
