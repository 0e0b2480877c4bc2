/*
 * Main window of a WPF finance-record program. It builds a left column of section buttons from the
 * ModeDic table and fills customer and salesperson combo boxes for the chosen section. It then
 * loads that section's records into a paged grid, with headline totals read from Helper.G_GM.
 * State is shared through static Helper members: G_checkedList holds ticked record ids, G_ModeList
 * the section names, and G_Watcher flags that another window uses to ask for a rebuild of the
 * section buttons. A one-second timer, started once the window has loaded, keeps the clock text
 * current and acts on those flags.
 */
using _IXVOBEX.App_Code;
using _IXVOBEX.Model;
using _IXVOBEX.View.SelfControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace _IXVOBEX
{
    /// <summary>
    /// MainWind.xaml 的交互逻辑
    /// </summary>
    public partial class MainWind : Window
    {
        /// <summary>
        /// Name of the section whose records are shown. It starts as 全部 to match the constructor's
        /// first load, and sb_MouseDown compares against it to skip reloading the section already
        /// on screen.
        /// </summary>
        private string curMode = "全部";
        /// <summary>
        /// System.Timers.Timer with a 1000 ms interval. Its Elapsed event runs on a thread-pool
        /// thread, which is why every UI change in uiTimer_Elapsed goes through a Dispatcher.
        /// </summary>
        private Timer uiTimer = new Timer(1000);

        /// <summary>
        /// False means the next click on the maximize image maximizes the window, and true means it
        /// restores it. Only itnMax_MouseDown changes this flag, so it follows those clicks rather
        /// than reading WindowState.
        /// </summary>
        private bool isMaxFirstClick = false;

        /// <summary>
        /// Order matters here: the date pickers are set and loadCombox fills both combo boxes
        /// before loadDataGrid reads their values as query filters. The timer is started later, in
        /// Window_Loaded.
        /// </summary>
        public MainWind()
        {
            InitializeComponent();

            // Display strings come from static fields on Helper.
            appNameTxt.Text = Helper.appName;
            this.Title = Helper.appName;
            slogon1Txt.Text = Helper.slogan1;
            slogon2Txt.Text = Helper.slogan2;
            webAddress.Text = Helper.webAddress;

            //默认查询统计不可见
            CXXSBoder.Visibility = Visibility.Hidden;
            CXXSPanel.Visibility = Visibility.Hidden;
            // The default range is the last 15 days up to now.
            datePickerCtS.SelectedDate = DateTime.Now.AddDays(-15);
            datePickerCtD.SelectedDate = DateTime.Now;

            // loadTimerTb writes the starting date, weekday and time. After that, the timer
            // updates only the time text.
            loadTimerTb();
            loadNavLeft();
            initQueryNav();
            loadCombox("全部");
            loadDataGrid("全部");
        }

        /// <summary>
        /// Shows the date as four-digit year, month and day joined by dots, the weekday name in the
        /// current culture, and the time in the culture's long time pattern ("T").
        /// </summary>
        private void loadTimerTb()
        {
            tb_DQRQ.Text = DateTime.Now.ToString("yyyy.MM.dd");
            tb_DQXQ.Text = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DateTime.Now.DayOfWeek);
            tb_DQSJ.Text = string.Format("{0:T}", DateTime.Now);
        }

        /// <summary>
        /// AutoReset true makes Elapsed fire every second instead of once. This runs from
        /// Window_Loaded.
        /// </summary>
        private void initUiTimer()
        {
            this.uiTimer.Elapsed += new ElapsedEventHandler(uiTimer_Elapsed);
            this.uiTimer.AutoReset = true;
            this.uiTimer.Enabled = true;
            this.uiTimer.Start();
        }

        /// <summary>
        /// Runs once a second on a pool thread and has two independent steps, each in its own try
        /// block. A failure in the clock update shows a message and the timer keeps running. A
        /// failure in the watcher check stops the timer.
        /// </summary>
        void uiTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Invoke is synchronous, so the pool thread waits until the UI thread has set the
                // text.
                this.tb_DQSJ.Dispatcher.Invoke(new Action(delegate
                {
                    tb_DQSJ.Text = string.Format("{0:T}", DateTime.Now);
                }));
            }
            catch (Exception)
            {
                // This thread is not the UI thread, so the message box is shown through the
                // Dispatcher.
                this.Dispatcher.BeginInvoke(new Action(delegate
                {
                    SMessageBox sMsgBox = new SMessageBox("线程异常");
                    sMsgBox.ShowDialog();
                }));
            }

            try
            {
                // The lock is taken on the object Helper.G_Watcher refers to, because the
                // assignment expression yields that reference.
                UiWatcher tempWatcher = null;

                lock (tempWatcher = Helper.G_Watcher)
                {
                    // Both flags must be set. They are reset inside the UI-thread delegate right
                    // after loadNavLeft, and since Invoke waits, that still happens while the lock
                    // is held.
                    if (Helper.G_Watcher.isFromOther && Helper.G_Watcher.isUiModeChenged)
                    {
                        this.NavLeftGrid.Dispatcher.Invoke(new Action(delegate
                        {
                            // loadNavLeft must run on the UI thread because it replaces
                            // NavLeftGrid's children.
                            loadNavLeft();
                            Helper.G_Watcher.isFromOther = false;
                            Helper.G_Watcher.isUiModeChenged = false;
                        }));
                    }
                }
            }
            catch (Exception)
            {
                // Stopping the timer keeps the error dialog from coming back every second. It also
                // stops the clock text from updating.
                this.uiTimer.Stop();
                this.Dispatcher.BeginInvoke(new Action(delegate
                {
                    SMessageBox sMsgBox = new SMessageBox("线程异常");
                    sMsgBox.ShowDialog();
                }));
            }
        }

        /// <summary>
        /// Queries the enabled section names, copies them into Helper.G_ModeList and rebuilds
        /// NavLeftGrid with one SButtonC per name plus 全部, separated by thin gray borders. If the
        /// query finds no sections, nothing is cleared, so the old buttons and G_ModeList stay as
        /// they were.
        /// </summary>
        private void loadNavLeft()
        {
            SolidColorBrush greyBrush = new SolidColorBrush(Colors.Gray);
            double borderHeight = 1.2;
            int buttonHeight = 120;
            int buttonWidth = 190;

            List<string> tempModeNameList = new List<string>();

            using (FinaceMngEntities db = new FinaceMngEntities())
            {
                // Only sections with zt true are listed, in the order they were added, and a repeated
                // name produces a single button.
                tempModeNameList = db.ModeDic.OrderBy(u => u.FId).Where(u => u.zt == true).Select(u => u.MKMC).ToList().Distinct().ToList();
            }

            int count = tempModeNameList.Count;

            if (count > 0)
            {
                // Existing buttons are removed only after at least one section has been found.
                if (NavLeftGrid.Children.Count > 0)
                    NavLeftGrid.Children.Clear();

                // The shared list is cleared and refilled under a lock on itself. Any reader that
                // locks the same list sees either the old names or the new ones, never a partly
                // filled list.
                lock (Helper.G_ModeList)
                {
                    Helper.G_ModeList.Clear();
                    Helper.G_ModeList.AddRange(tempModeNameList);
                }

                // The 全部 button goes ahead of the sections. It is not a section, so it is added
                // only after G_ModeList has been filled.
                tempModeNameList.Insert(0, "全部");
                count++;

                for (int i = 0; i < count; i++)
                {
                    // Each button is 120 high and 190 wide. Its label and SLHName are the section
                    // name, and sb_MouseDown uses SLHName to choose the section.
                    SButtonC sb = new SButtonC(tempModeNameList[i], buttonHeight, buttonWidth);
                    NavLeftGrid.HorizontalAlignment = HorizontalAlignment.Center;
                    NavLeftGrid.VerticalAlignment = VerticalAlignment.Top;
                    sb.SLHName = tempModeNameList[i];
                    sb.MouseDown += new MouseButtonEventHandler(sb_MouseDown);
                    this.NavLeftGrid.Children.Add(sb);

                    // Separators go only between buttons. For example, 3 sections give 4 buttons,
                    // 全部 included, and 3 borders.
                    if (i < count - 1)
                    {
                        System.Windows.Controls.Border border = new System.Windows.Controls.Border();
                        border.Height = borderHeight;
                        border.Width = buttonWidth;
                        border.Background = greyBrush;
                        NavLeftGrid.HorizontalAlignment = HorizontalAlignment.Center;
                        NavLeftGrid.VerticalAlignment = VerticalAlignment.Top;
                        this.NavLeftGrid.Children.Add(border);
                    }
                }
            }
        }

        /// <summary>
        /// Switching sections reloads the combo boxes before the grid, because the grid query
        /// filters by their text, and only then updates curMode. For example, with curMode 全部,
        /// clicking section A loads A's lists and records and sets curMode to A. Clicking A again
        /// does nothing, so the 查询 button is the way to rerun the same section.
        /// </summary>
        void sb_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SButtonC tmpSb = sender as SButtonC;
            if (curMode != tmpSb.SLHName)
            {
                loadCombox(tmpSb.SLHName);
                loadDataGrid(tmpSb.SLHName);
                curMode = tmpSb.SLHName;
            }
        }

        /// <summary>
        /// The query button is a 50 by 60 SButton placed in navQueryPanel.
        /// </summary>
        private void initQueryNav()
        {
            //添加查询按钮
            SButton sButton = new SButton("查询", 50, 60);
            navQueryPanel.HorizontalAlignment = HorizontalAlignment.Center;
            navQueryPanel.VerticalAlignment = VerticalAlignment.Center;
            sButton.MouseDown += new MouseButtonEventHandler(sbQuery_MouseDown);
            this.navQueryPanel.Children.Add(sButton);

            //默认隐藏查询统计
            navMidMid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Reruns the query for the current section using the current combo and date filters.
        /// </summary>
        void sbQuery_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (curMode != "")
            {
                loadDataGrid(curMode);
            }
        }

        /// <summary>
        /// Refreshes the headline totals first, then asks Helper.getFinaceDataTable for records
        /// filtered by section, customer text, salesperson text and date range. A non-empty table
        /// is bound to the grid, paged by GridPaging.ShowPages at Helper.numPerPage rows, and the
        /// query's count and total are shown. A null or empty result hides that summary, but
        /// ShowPages is still called with the same result.
        /// </summary>
        private void loadDataGrid(string modeType)
        {
            loadGuideData();
            // The rows come back with new, unticked boxes, so the ticked ids are dropped too.
            Helper.G_checkedList.Clear();
            System.Data.DataTable dt = new System.Data.DataTable();
            // A cleared date picker leaves that end of the date range open.
            dt = Helper.getFinaceDataTable(modeType, MCCombox.Text.ToString(), YWYCombox.Text.ToString(), datePickerCtS.SelectedDate ?? DateTime.MinValue, datePickerCtD.SelectedDate ?? DateTime.MaxValue);
            if (dt != null && dt.Rows.Count != 0)
            {
                // ItemsSource is cleared before Items.Clear because WPF throws when Items is
                // changed while an ItemsSource is bound.
                FinacedataGrid.ItemsSource = null;
                FinacedataGrid.Items.Clear();
                FinacedataGrid.ItemsSource = dt.DefaultView;
                GridPaging.ShowPages(FinacedataGrid, dt, Helper.numPerPage);
                // The count and total are read from Helper.G_GM after the query call.
                TxtCXXS.Text = Helper.G_GM.TxtCXXS.ToString();
                TxtCXZE.Text = Helper.G_GM.TxtCXZE.ToString();
                CXXSBoder.Visibility = Visibility.Visible;
                CXXSPanel.Visibility = Visibility.Visible;
            }
            else
            {
                FinacedataGrid.ItemsSource = null;
                FinacedataGrid.Items.Clear();
                GridPaging.ShowPages(FinacedataGrid, dt, Helper.numPerPage);
                CXXSBoder.Visibility = Visibility.Hidden;
                CXXSPanel.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// When Helper.getGuideData returns true, six pairs of figures are copied from Helper.G_GM
        /// into the text blocks. If an exception occurs partway, the blocks already set keep their
        /// new values and the rest keep their old ones. When it returns false, a message box
        /// reports the failure.
        /// </summary>
        private void loadGuideData()
        {
            bool ret = Helper.getGuideData();
            if (ret)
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
                catch (Exception)
                {

                }

            }
            else
                Model.MessageBox.Show("汇总概况失败");

        }

        /// <summary>
        /// Fills both combo boxes for a section. Key 0 is 全部, and the trimmed names from Helper
        /// follow with keys 1 to n. For example, [" A", "B "] becomes {0: 全部, 1: A, 2: B}. The keys
        /// are positions, so duplicate names do not collide in the dictionary. Exceptions are
        /// rethrown to the caller.
        /// </summary>
        private void loadCombox(string modeType)
        {
            Dictionary<int, string> tempComboxDictionary = new Dictionary<int, string>();

            Dictionary<int, string> tempComboxDictionary1 = new Dictionary<int, string>();

            List<string> mclist = new List<string>();
            List<string> ywylist = new List<string>();

            //加载客户combox
            try
            {
                mclist = Helper.getMCListForComb(modeType);
                tempComboxDictionary.Add(0, "全部");
                for (int i = 0; i < mclist.Count; i++)
                {
                    tempComboxDictionary.Add(i + 1, mclist[i].Trim().ToString());
                }
                // Setting null first detaches the previous dictionary before the new one is bound.
                MCCombox.ItemsSource = null;
                MCCombox.ItemsSource = tempComboxDictionary;
                // The selected value is the integer key while Text shows the name. loadDataGrid
                // reads Text, so the query receives names such as 全部, not keys.
                MCCombox.SelectedValuePath = "Key";
                MCCombox.DisplayMemberPath = "Value";
                MCCombox.SelectedIndex = 0;          //初始显示项 
            }
            catch (Exception)
            {
                throw;
            }

            //加载业务员combox
            try
            {
                ywylist = Helper.getYWYListForComb(modeType);
                tempComboxDictionary1.Add(0, "全部");
                for (int i = 0; i < ywylist.Count; i++)
                {
                    tempComboxDictionary1.Add(i + 1, ywylist[i].Trim().ToString());
                }
                YWYCombox.ItemsSource = null;
                YWYCombox.ItemsSource = tempComboxDictionary1;
                YWYCombox.SelectedValuePath = "Key";
                YWYCombox.DisplayMemberPath = "Value";
                // Selecting value 0 picks 全部, the same entry MCCombox reaches with index 0.
                YWYCombox.SelectedValue = 0;          //初始显示项 
            }
            catch (Exception)
            {
                throw;
            }
        }

        //点击关闭
        private void itnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            // The caption images are swapped between highlight, normal and down images, loaded by
            // relative paths under Skin\Images\sysbtn.
            itnClose.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\close_highlight.png", UriKind.Relative));
        }

        private void itnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            itnClose.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\close_normal.png", UriKind.Relative));
        }

        private void itnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            itnClose.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\close_down.png", UriKind.Relative));
            // Closing this window ends the main view. Any dialog opened from it has already been
            // closed, because each one is shown modally.
            this.Close();
        }
        //点击最小化
        private void itnMix_MouseEnter(object sender, MouseEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\min_highlight.png", UriKind.Relative));
        }

        private void itnMix_MouseLeave(object sender, MouseEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\min_normal.png", UriKind.Relative));
        }

        private void itnMix_MouseDown(object sender, MouseButtonEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\min_down.png", UriKind.Relative));
            // The image is set back to normal on MouseUp or MouseLeave.
            this.WindowState = WindowState.Minimized;
        }

        private void itnMix_MouseUp(object sender, MouseButtonEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\min_normal.png", UriKind.Relative));
        }

        //点击最大化
        private void itnMax_MouseEnter(object sender, MouseEventArgs e)
        {
            itnMax.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\restore_highlight.png", UriKind.Relative));
        }

        private void itnMax_MouseLeave(object sender, MouseEventArgs e)
        {
            itnMax.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\restore_normal.png", UriKind.Relative));
        }

        /// <summary>
        /// Each click swaps between maximized and normal, following isMaxFirstClick rather than the
        /// current WindowState.
        /// </summary>
        private void itnMax_MouseDown(object sender, MouseButtonEventArgs e)
        {
            itnMax.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\restore_down.png", UriKind.Relative));
            if (!isMaxFirstClick)
            {
                this.WindowState = WindowState.Maximized;
                isMaxFirstClick = true;
            }
            else
            {
                this.WindowState = WindowState.Normal;
                isMaxFirstClick = false;
            }
        }

        private void itnMax_MouseUp(object sender, MouseButtonEventArgs e)
        {
            itnMax.Source = new BitmapImage(new Uri(@"Skin\Images\sysbtn\restore_normal.png", UriKind.Relative));
        }

        /// <summary>
        /// Lets the user drag the window by pressing the left button anywhere inside it. The base
        /// call runs first so normal handling still takes place. DragMove starts only while the
        /// button is still pressed and the point lies within the window's actual size.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Point p = e.GetPosition(this);
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                if (p.X >= 0 && p.X < this.ActualWidth && p.Y >= 0 && p.Y < this.ActualHeight)
                {
                    DragMove();
                }
            }
        }

        //Window_Loaded
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Starting the timer after Loaded means its first Dispatcher calls find the window's
            // controls already in place.
            initUiTimer();
        }

        /// <summary>
        /// Handles row check boxes, choosing add or remove from IsChecked. The Tag is parsed as the
        /// record id. Ticking adds the id to Helper.G_checkedList and unticking removes one
        /// occurrence. A missing or non-numeric Tag, or a sender that is not a CheckBox, lands in
        /// the catch and shows a message.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox cb = sender as System.Windows.Controls.CheckBox;
            try
            {
                long tag = Int64.Parse(cb.Tag.ToString());
                if (cb.IsChecked == true)
                {
                    Helper.G_checkedList.Add(tag);
                }
                else
                {
                    Helper.G_checkedList.Remove(tag);
                }
            }
            catch (Exception)
            {
                SMessageBox sMsgBox = new SMessageBox("NULL");
                sMsgBox.ShowDialog();
            }
        }

        //tb_Mouse事件
        private void tb_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering makes a link-style text block show a hand cursor and light green text.
            // Leaving turns the text back to white.
            System.Windows.Controls.TextBlock tb = sender as System.Windows.Controls.TextBlock;
            tb.Cursor = Cursors.Hand;
            SolidColorBrush greenBrush = new SolidColorBrush(Colors.LightGreen);
            tb.Foreground = greenBrush;
        }

        private void tb_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Controls.TextBlock tb = sender as System.Windows.Controls.TextBlock;
            SolidColorBrush whiteBrush = new SolidColorBrush(Colors.White);
            tb.Foreground = whiteBrush;
        }

        //点击打印：打印当前显示的记录表格
        private void tb_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                // PrintVisual prints the grid as it is currently drawn, so the output is the page
                // on screen.
                printDialog.PrintVisual(FinacedataGrid, Helper.appName);
            }
        }

        //点击查询统计
        private void tbQuery_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The block's own text serves as the toggle state. 查询统计 shows the query panel and
            // check-box column and switches the label to 隐藏查询, and the reverse happens on the next
            // click. Any other text changes nothing.
            System.Windows.Controls.TextBlock tb = sender as System.Windows.Controls.TextBlock;
            if (tb.Text.Equals("查询统计"))
            {
                navMidMid.Visibility = Visibility.Visible;
                CheckBoxColumn.Visibility = Visibility.Visible;
                tb.Text = "隐藏查询";
            }
            else if (tb.Text.Equals("隐藏查询"))
            {
                navMidMid.Visibility = Visibility.Hidden;
                CheckBoxColumn.Visibility = Visibility.Hidden;
                tb.Text = "查询统计";
            }
        }

        //点击添加
        private void tbAdd_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // fa_Closed is attached before ShowDialog, so it runs when the modal dialog closes,
            // before ShowDialog returns.
            FinaceAU faWin = new FinaceAU("添加");
            faWin.Closed += fa_Closed;
            faWin.ShowDialog();
        }

        /// <summary>
        /// Shared by the add and edit dialogs. Data is refreshed only when the dialog reports
        /// isSuccessOrNot true. The error text starts with the dialog's type string, so it names
        /// the action that was attempted.
        /// </summary>
        void fa_Closed(object sender, EventArgs e)
        {
            FinaceAU faWin = sender as FinaceAU;
            if (faWin.isSuccessOrNot == true)
            {
                try
                {
                    if (curMode != "")
                    {
                        loadDataGrid(curMode);
                    }
                    loadGuideData();
                    Helper.G_checkedList.Clear();
                }
                catch (Exception)
                {
                    SMessageBox sMsgBox = new SMessageBox(faWin.type + "后主窗体UI数据刷新失败，数据库异常");
                    sMsgBox.ShowDialog();
                }
            }
        }

        //点击编辑
        private void tbEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //选中的可能只有1个记录，默认取1
            if (Helper.G_checkedList.Count > 0)
            {
                try
                {
                    using (FinaceMngEntities db = new FinaceMngEntities())
                    {
                        // The first ticked id is used even when several are ticked. If no record
                        // has that id, no dialog opens.
                        int fid = (int)Helper.G_checkedList[0];
                        FinaceRecord fr = db.FinaceRecord.FirstOrDefault(u => u.FId == fid);
                        if (fr != null)
                        {
                            // ShowDialog blocks inside the using block, so the context that loaded
                            // the record stays open until the dialog closes.
                            FinaceAU faWin = new FinaceAU("修改", fr);
                            faWin.Closed += fa_Closed;
                            faWin.ShowDialog();
                        }
                    }
                }
                catch (Exception)
                {
                    SMessageBox sMsgBox = new SMessageBox("数据库连接失败");
                    sMsgBox.ShowDialog();
                }
            }
        }


        //修改登录密码
        private void tbEditPwd_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The account values passed to UserMngAu in 修改 mode come from the current login data
            // held on Helper.
            SysLogin sl = new SysLogin();
            sl.UserName = Helper.loginRealName;
            sl.LoginId = Helper.loginUserName;
            sl.Pwd = Helper.loginUserPwd;
            if (sl != null)
            {
                UserMngAu faWin = new UserMngAu("修改", sl);
                faWin.ShowDialog();
            }
        }

        //点击删除
        private void tbDelete_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Helper.deleteFinaceRecord is called with no arguments. On true, the grid for curMode
            // and the totals are reloaded and ticked ids are cleared. On false, nothing on this
            // window changes.
            bool ret = Helper.deleteFinaceRecord();
            if (ret)
            {
                loadDataGrid(curMode);
                //删除成功即刷新标题说明情况
                loadGuideData();
                Helper.G_checkedList.Clear();
            }
        }

        //点击用户管理
        private void tbUserMng_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The same UserModeWin class is opened modally, with its title string selecting user
            // or section management. This handler does not rebuild the section buttons. The timer
            // does that when the G_Watcher flags are set.
            UserModeWin umWin = new UserModeWin("用户管理");
            umWin.ShowDialog();
        }

        //点击板块管理
        private void tbModeMng_MouseDown(object sender, MouseButtonEventArgs e)
        {
            UserModeWin umWin = new UserModeWin("板块管理");
            umWin.ShowDialog();
        }
    }
}
