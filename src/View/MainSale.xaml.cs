/*
 * Drives the finance record view: a left column of mode buttons loaded from ModeDic, a toolbar for
 * add, edit and delete, two filter combos with a date range, a paged data grid, and summary text
 * fields copied from Helper.G_GM. The selected mode is kept in curMode and passed to Helper to
 * fill the combos and query the grid, and each grid load also refreshes the summary through
 * loadGuideData. Ids of checked rows collect in the shared Helper.G_checkedList, which the edit
 * handler reads and which is cleared after a successful change. A two-second timer polls
 * Helper.G_Watcher and rebuilds the mode buttons on the UI thread when another source flags a mode
 * change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using _IXVOBEX.Model;
using _IXVOBEX.View.SelfControl;
using _IXVOBEX.App_Code;
using System.Data.Entity;
using System.Timers;

namespace _IXVOBEX.View
{
    /// <summary>
    /// mainSale.xaml 的交互逻辑
    /// </summary>
    public partial class MainSale : UserControl
    {
        /// <summary>
        /// Starts as "全部" to match the initial loadCombox and loadDataGrid calls and the SLHName of
        /// the all-modes button, so clicking that button first reloads nothing.
        /// </summary>
        private string curMode = "全部";
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread every 2000 ms, not on the UI
        /// thread.
        /// </summary>
        System.Timers.Timer uiTimer = new System.Timers.Timer(2000);

        public MainSale()
        {
            InitializeComponent();
            initNavMid();
            initQueryNav();
            // The query summary stays hidden until loadDataGrid finds rows.
            this.CXXSBoder.Visibility = Visibility.Collapsed;
            CXXSPanel.Visibility = Visibility.Collapsed;
            // The default range runs from the same time of day yesterday to now.
            datePickerCtS.SelectedDate = DateTime.Now.AddDays(-1);
            datePickerCtD.SelectedDate = DateTime.Now;
            loadNavLeft();
            // loadCombox must run before loadDataGrid, because the grid query reads the Text of
            // MCCombox and YWYCombox.
            loadCombox("全部");
            loadDataGrid("全部");
            // The timer starts last, so the first poll finds the mode buttons already built.
            initUiTimer();
            
            
        }
        private void initUiTimer()
        {
            uiTimer.Elapsed += new ElapsedEventHandler(uiTimer_Elapsed);
            // AutoReset keeps it firing every two seconds instead of only once.
            uiTimer.AutoReset = true;
            uiTimer.Enabled = true;
            uiTimer.Start();
        }

        private void uiTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                lock (Helper.G_Watcher)
                {
                    // Both flags must be set; a mode change without isFromOther set is left for
                    // the poll to ignore.
                    if (Helper.G_Watcher.isFromOther && Helper.G_Watcher.isUiModeChenged)
                    {
                        // Invoke waits for the UI thread, so the lock on G_Watcher is held until
                        // the buttons are rebuilt and both flags are reset, and no other locker
                        // can see a half-reset state.
                        this.NavLeftGrid.Dispatcher.Invoke(new Action(() =>
                        {
                            loadNavLeft();
                            Helper.G_Watcher.isFromOther = false;
                            Helper.G_Watcher.isUiModeChenged = false;
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                // Elapsed runs off the UI thread: the timer stops first, and the message box is
                // shown through the Dispatcher.
                uiTimer.Stop();
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    SMessageBox messageBox = new SMessageBox("线程异常");
                    messageBox.ShowDialog();
                }));
            }
        }

        /***
         * 加载部门
         * **/
        private void loadNavLeft()
        {
            using (FinaceMngEntities db = new FinaceMngEntities())
            {
                // Takes active rows (zt true) ordered by FId and keeps the MKMC names; duplicates
                // are removed in memory after the query runs.
                List<string> modeDic = db.ModeDic.OrderBy(u => u.FId).Where(u => u.zt == true).Select(u => u.MKMC).ToList().Distinct().ToList();
                // Clearing first keeps a reload from adding a second set of buttons.
                if (NavLeftGrid.Children.Count > 0) NavLeftGrid.Children.Clear();
                if (modeDic.Count > 0)
                {
                    SButton button = new SButton("全  部",50,120);
                    NavLeftGrid.HorizontalAlignment = HorizontalAlignment.Center;
                    NavLeftGrid.VerticalAlignment = VerticalAlignment.Top;
                    // SLHName is "全部" without the spaces used in the displayed caption, because
                    // SLHName is what gets passed on as the mode.
                    button.SLHName = "全部";
                    lock (Helper.G_ModeList)
                    {
                        // The shared mode list is replaced inside the lock so another thread
                        // locking G_ModeList sees either the old list or the whole new one.
                        Helper.G_ModeList.Clear();
                        Helper.G_ModeList.AddRange(modeDic);
                    }
                    
                    NavLeftGrid.Visibility = Visibility.Visible;
                    button.imgBtn_Click += new RoutedEventHandler(imgModeDicBtn_MouseLeftButtonUp);
                    NavLeftGrid.Children.Add(button);
                    for (int i = 0; i < modeDic.Count; i++)
                    {
                        SButton mkDic = new SButton(modeDic[i], 50, 120);
                        NavLeftGrid.HorizontalAlignment = HorizontalAlignment.Center;
                        NavLeftGrid.VerticalAlignment = VerticalAlignment.Top;
                        mkDic.SLHName = modeDic[i];
                        // Every mode button, including the all-modes one, goes through the same
                        // click handler, which tells them apart by SLHName.
                        mkDic.imgBtn_Click += new RoutedEventHandler(imgModeDicBtn_MouseLeftButtonUp);
                        NavLeftGrid.Children.Add(mkDic);
                    }
                    SolidColorBrush mySolidColorBrush = new SolidColorBrush();
                    mySolidColorBrush.Color = Colors.AliceBlue;
                    // The background changes only when at least one active mode exists.
                    this.Background = mySolidColorBrush;
                      
                }
            }
            // The add button is placed after the mode buttons, even when the query returned none,
            // and goes to a different handler.
            SButton add = new SButton("十", 50, 120);
                    NavLeftGrid.HorizontalAlignment = HorizontalAlignment.Center;
                    NavLeftGrid.VerticalAlignment = VerticalAlignment.Top;
                    add.SLHName = "添加";
                    add.imgBtn_Click += new RoutedEventHandler(imgModeDicAddBtn_MouseLeftButtonUp);
                    NavLeftGrid.Children.Add(add);
        }
        /****初始化导航栏**/
        private void initNavMid()
        {
            // The toolbar buttons are added in the order add, edit, delete, left to right.
            SImgButton btnAdd = new SImgButton("../../Skin/button/add.png", "添加", 32, 95);
            btnAdd.imgBtn_Click += new RoutedEventHandler(imgAddBtn_MouseLeftButtonUp);
            navMidTop.Orientation = Orientation.Horizontal;
            navMidTop.Children.Add(btnAdd);
            SImgButton btnUpdate = new SImgButton("../../Skin/button/edit.png", "修改", 32, 95);
            btnUpdate.imgBtn_Click += new RoutedEventHandler(imgUpdateBtn_MouseLeftButtonUp);
            navMidTop.VerticalAlignment = VerticalAlignment.Center;
            navMidTop.Orientation = Orientation.Horizontal;
            navMidTop.Children.Add(btnUpdate);
            SImgButton btnDelete = new SImgButton("../../Skin/button/minus.png", "删除", 32, 95);
            btnDelete.imgBtn_Click += new RoutedEventHandler(imgDeleteBtn_MouseLeftButtonUp);
            navMidTop.HorizontalAlignment = HorizontalAlignment.Right;
            navMidTop.VerticalAlignment = VerticalAlignment.Center;
            this.FlowDirection = FlowDirection.LeftToRight;
            navMidTop.Orientation = Orientation.Horizontal;
            navMidTop.Children.Add(btnDelete);
        }
        private void initQueryNav()
        {
            SButton button = new SButton("查询", 50, 60);
            navQueryPanel.HorizontalAlignment = HorizontalAlignment.Center;
            navQueryPanel.VerticalAlignment = VerticalAlignment.Center;
            button.imgBtn_Click += new RoutedEventHandler(queryBtn_MouseLeftButtonUp);
            navQueryPanel.Children.Add(button);
        }

        private void queryBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            if (curMode != "")
            {
                // Re-running the query keeps the current mode but picks up the combo selections
                // and dates as they are now.
                loadDataGrid(curMode);
            }
        }

        private void loadCombox(string modeType)
        {
            Dictionary<int, string> arrComMCList = new Dictionary<int, string>();
            Dictionary<int, string> arrComYWYList = new Dictionary<int, string>();
            List<string> YWYList = new List<string>();
            List<string> MCList = new List<string>();
            try
            {
                // Any exception from Helper is rethrown unchanged to the caller, either the
                // constructor or a mode button click.
                MCList = Helper.getMCListForComb(modeType);
                // Key 0 is always the "全部" entry and names follow from key 1 in list order; for
                // example ["North ", "South"] gives {0: "全部", 1: "North", 2: "South"}, with
                // whitespace trimmed. Keys are positions, so a repeated name cannot collide.
                arrComMCList.Add(0, "全部");
                for (int i = 0; i < MCList.Count; i++)
                {
                    arrComMCList.Add(i + 1, MCList[i].Trim().ToString());
                }
                // Resetting ItemsSource to null first makes the combo drop its old items before
                // binding to the new dictionary.
                MCCombox.ItemsSource = null;
                MCCombox.ItemsSource = arrComMCList;
                MCCombox.SelectedValuePath = "Key";
                MCCombox.DisplayMemberPath = "Value";
                MCCombox.SelectedIndex = 0;
            }
            catch (Exception)
            {
                throw;
            }
            try
            {
                YWYList = Helper.getYWYListForComb(modeType);
                arrComYWYList.Add(0, "全部");
                for (int i = 0; i < YWYList.Count; i++)
                {
                    arrComYWYList.Add(i + 1, YWYList[i].Trim().ToString());
                }
                YWYCombox.ItemsSource = null;
                YWYCombox.ItemsSource = arrComYWYList;
                YWYCombox.SelectedValuePath = "Key";
                YWYCombox.DisplayMemberPath = "Value";
                // Through SelectedValuePath this selects by Key, so 0 picks the "全部" entry, the
                // same as SelectedIndex 0 above.
                YWYCombox.SelectedValue = 0;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void loadDataGrid(string modeType)
        {
            loadGuideData();
            DataTable dt = new DataTable();
            // The displayed text of each combo is passed, not its Key; a cleared date picker
            // becomes DateTime.MinValue or MaxValue, leaving that end of the range open.
            dt = Helper.getFinaceDataTable(modeType,MCCombox.Text.ToString(), YWYCombox.Text.ToString(), datePickerCtS.SelectedDate ?? DateTime.MinValue, datePickerCtD.SelectedDate ?? DateTime.MaxValue);

            if (dt!=null&&dt.Rows.Count != 0)
            {
                FinacedataGrid.ItemsSource = null;
                // Items.Clear is allowed only once ItemsSource is null; with a bound source it
                // throws InvalidOperationException, so the order of these two lines matters.
                FinacedataGrid.Items.Clear();
                FinacedataGrid.ItemsSource = dt.DefaultView;
                GridPaging.ShowPages(FinacedataGrid, dt, Helper.numPerPage);
                // The query totals are read from Helper.G_GM after getFinaceDataTable has run.
                TxtCXXS.Text = Helper.G_GM.TxtCXXS.ToString();
                TxtCXZE.Text = Helper.G_GM.TxtCXZE.ToString();
                this.CXXSBoder.Visibility = Visibility.Visible;
                CXXSPanel.Visibility = Visibility.Visible;


            }
            else
            {
                FinacedataGrid.ItemsSource = null;
                FinacedataGrid.Items.Clear();
                // ShowPages is still called for a null or empty table, so the paging control is
                // reset along with the grid.
                GridPaging.ShowPages(FinacedataGrid, dt, Helper.numPerPage);
                this.CXXSBoder.Visibility = Visibility.Collapsed;
                CXXSPanel.Visibility = Visibility.Collapsed;
            }
        }
        private void loadGuideData()
        {

            // Values are copied from Helper.G_GM only when getGuideData returns true; an exception
            // part way through stops the copy, so the remaining fields keep their earlier text.
            bool isSucess = Helper.getGuideData();
            if (isSucess)
            {
                try
                {
                    TxtJRXS.Text = Helper.G_GM.TxtJRXS.ToString();
                    TxtJRZE.Text = Helper.G_GM.TxtJRZE.ToString();
                    TxtZRXS.Text = Helper.G_GM.TxtZRXS.ToString();
                    TxtZRZE.Text = Helper.G_GM.TxtZRZE.ToString();
                    TxtBZXS.Text = Helper.G_GM.TxtBZXS.ToString();
                    TxtBZZE.Text = Helper.G_GM.TxtBZZE.ToString();
                    TxtBYXS.Text = Helper.G_GM.TxtBYXS.ToString();
                    TxtBYZE.Text = Helper.G_GM.TxtBYZE.ToString();
                    TxtBNXS.Text = Helper.G_GM.TxtBNXS.ToString();
                    TxtBNZE.Text = Helper.G_GM.TxtBNZE.ToString();
                    TxtSYXS.Text = Helper.G_GM.TxtSYZXS.ToString();
                    TxtSYZE.Text = Helper.G_GM.TxtSYZE.ToString();
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                _IXVOBEX.Model.MessageBox.Show("汇总概况失败");
            }
        }
        private void imgModeDicBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // Only SButtons are subscribed to this handler, so the cast holds; clicking the mode
            // that is already current skips both reloads.
            var btn = sender as SButton;
            if (curMode != btn.SLHName)
            {
                loadCombox(btn.SLHName);
                loadDataGrid(btn.SLHName);
                // curMode changes only after both loads return, so an exception rethrown from
                // loadCombox leaves the previous mode in place.
                curMode = btn.SLHName;
            }
        }
        private void imgModeDicAddBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            ModeA ma = new ModeA("添加");
            ma.Closed += new EventHandler(ma_Closed);
            // ShowDialog blocks until the dialog closes, and ma_Closed runs as it closes.
            ma.ShowDialog();
        }
        /// <summary>
        /// 模块添加回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ma_Closed(object sender, EventArgs e)
        {
            // The dialog's isSuccessOrNot decides between rebuilding the mode list and showing the
            // add-failed message.
            ModeA mw = sender as ModeA;
            if (mw.isSuccessOrNot)
            {
                NavLeftGrid.Children.Clear();
                loadNavLeft();
            }
            else
            {
                SMessageBox sm = new SMessageBox("模块添加失败，该模块或已存在");
                sm.ShowDialog();
            }
        }
        private void imgAddBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // The same FinaceAU dialog serves add and edit, and both paths refresh through
            // fa_Closed.
            FinaceAU fam = new FinaceAU("添加");
            fam.Closed += new EventHandler(fa_Closed);
            fam.ShowDialog();
        }
        /// <summary>
        /// 财务添加修改回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fa_Closed(object sender, EventArgs e)
        {
            FinaceAU fam = sender as FinaceAU;
            if (fam.isSuccessOrNot)
            {
                try
                {
                    if (curMode != "")
                    {
                        // loadDataGrid also calls loadGuideData, so the summary is refreshed again
                        // on the next line.
                        loadDataGrid(curMode);
                    }
                    loadGuideData();//刷新概况
                    // The checked list is cleared because the grid has been rebuilt with fresh,
                    // unchecked rows.
                    Helper.G_checkedList.Clear();
                }
                catch (Exception ex)
                {
                    SMessageBox messageBox = new SMessageBox(fam.type + "后主窗体UI数据刷新失败，数据库异常");
                    messageBox.ShowDialog();
                }
                

            }
        }

        private void messboxTest()
        {
        }

        private void imgDeleteBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // The grid and summary refresh only when deleteFinaceRecord returns true.
            if (Helper.deleteFinaceRecord())
            {
                loadDataGrid(curMode);
                loadGuideData();
                Helper.G_checkedList.Clear();
            }
            
        }

        private void imgUpdateBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // Only the first id in the checked list is edited; with ids [12, 7] checked in that
            // order, record 12 opens.
            if (Helper.G_checkedList.Count > 0)
            {
                try
                {
                    using (FinaceMngEntities db = new FinaceMngEntities())
                    {
                        var fid = (int)Helper.G_checkedList[0];
                        // FirstOrDefault returns null when no record has that FId, and then no
                        // dialog opens. The dialog is shown inside the using block, so the context
                        // stays open while it is up.
                        FinaceRecord fr = db.FinaceRecord.FirstOrDefault(u => u.FId == fid);
                        if (fr != null)
                        {
                            FinaceAU fam = new FinaceAU("修改", fr);
                            fam.Closed += new EventHandler(fa_Closed);
                            fam.ShowDialog();
                        }
                    }
                }
                catch (Exception e1)
                {

                    SMessageBox mb = new SMessageBox("数据库连接失败");
                    mb.ShowDialog();
                }
            }
        }
        /// <summary>
        /// UI对勾用来获取当前FID
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            
            // The row's record id is read from the CheckBox Tag, and the IsChecked branch lets one
            // handler serve both checking and unchecking.
            CheckBox chkBox=sender as CheckBox;
            long fid;
                try
                {
                    // A Tag of "15" adds 15 when checked and removes it when unchecked; Add
                    // appends even if the id is already there, and Remove takes out only the first
                    // match. A null or non-numeric Tag raises an exception and shows the "NULL"
                    // message.
                    fid=long.Parse(chkBox.Tag.ToString());
                    if (chkBox.IsChecked==true)
                    {
                        Helper.G_checkedList.Add(fid);
                    }
                    else
                    {
                        Helper.G_checkedList.Remove(fid);
                    }
                }
                catch (Exception e1)
                {
                    SMessageBox mb = new SMessageBox("NULL");
                    mb.ShowDialog();
                }
        }
    }
}
