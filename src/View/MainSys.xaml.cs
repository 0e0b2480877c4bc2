/*
 * Builds a system-management screen: a left navigation panel with two buttons and a main panel
 * that shows one management view at a time. Both buttons share one click handler, which tells them
 * apart by their SLHName text and swaps the matching view into navMainPanel. Each view is created
 * on first use, stored in a field and reused after that. The constructor runs InitializeComponent
 * first so the XAML panels exist, then adds the buttons, then shows the user management view by
 * default.
 */
using System.Windows;
using System.Windows.Controls;
using _IXVOBEX.View.SelfControl;
using System.Windows.Media;
using System;
using _IXVOBEX.View.SysMng;
namespace _IXVOBEX.View
{
    /// <summary>
    /// MainSys.xaml 的交互逻辑
    /// </summary>
    public partial class MainSys : UserControl
    {
        #region 系统管理
        /// <summary>
        /// Cached views, so switching back shows the same instance with its state kept; Umm is
        /// already filled by the constructor, while Mmm stays null until its button is first
        /// clicked.
        /// </summary>
        SysMng.UserMngMain Umm = null;
        SysMng.ModeMngMain Mmm = null;

        #endregion
       
        #region 初始化部分
        public MainSys()
        {
            this.InitializeComponent();
            initNavLeftChildren();
            initNavMainFirstChildren();

            SolidColorBrush brush = new SolidColorBrush(Colors.AliceBlue);
            this.Background = brush;
        }
         
        /// <summary>
        /// 初始化导航的左子栏数据
        /// </summary>
        private void initNavLeftChildren()
        {
            // Any failure while building the buttons shows a dialog instead of failing
            // construction; buttons added before the failure stay in the panel.
            try
            {
                #region 用户管理
                //创建导航栏用户管理按钮
                SButton nav_Umm = new SButton("用户管理", 50, 120);

                //设置样式
                navLeftPanel.HorizontalAlignment = HorizontalAlignment.Center;
                navLeftPanel.VerticalAlignment = VerticalAlignment.Top;

                //设置按钮名称
                nav_Umm.SLHName = "用户管理";
                //绑定事件
                nav_Umm.imgBtn_Click += new RoutedEventHandler(imgModeBtn_MouseLeftButtonUp);
                //添加到到子项列表
                navLeftPanel.Children.Add(nav_Umm);
                #endregion

                #region 模块管理
                //创建导航栏模块管理按钮
                SButton nav_Mmm = new SButton("模块管理", 50, 120);

                //设置样式
                navLeftPanel.HorizontalAlignment = HorizontalAlignment.Center;
                navLeftPanel.VerticalAlignment = VerticalAlignment.Top;

                //设置按钮名称
                nav_Mmm.SLHName = "模块管理";
                //绑定事件
                nav_Mmm.imgBtn_Click += new RoutedEventHandler(imgModeBtn_MouseLeftButtonUp);
                //添加到到子项列表
                navLeftPanel.Children.Add(nav_Mmm);
                #endregion
                
            }
            catch (Exception)
            {
                SMessageBox msgbox = new SMessageBox("导航初始化失败");
                msgbox.ShowDialog();
            }
        }
        /// <summary>
        /// Fills Umm at startup, so the first click on the user management button reuses this
        /// instance.
        /// </summary>
        private void initNavMainFirstChildren()
        {
            Umm = new SysMng.UserMngMain();
            this.navMainPanel.Children.Clear();
            this.navMainPanel.Children.Add(Umm);
        }
        #endregion


        #region 事件处理
        /// <summary>
        /// 模块管理，系统设置：可以通过导航条进入各个模块
        /// </summary>
        private void imgModeBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // The SLHName values must match the strings compared below exactly; a name matching
            // neither branch leaves the main panel unchanged.
            SButton btn = sender as SButton;
            try
            {
                //用户管理
                if (btn.SLHName.Equals("用户管理"))
                {
                    if (Umm!=null)
                    {
                        // Clearing first keeps only one view in the panel and detaches the cached
                        // view, since a WPF element can have only one parent.
                        this.navMainPanel.Children.Clear();
                        this.navMainPanel.Children.Add(Umm);
                    }
                    else
                    {
                        Umm = new UserMngMain();
                        this.navMainPanel.Children.Clear();
                        this.navMainPanel.Children.Add(Umm);
                    }
                }
                //模块管理
                else if (btn.SLHName.Equals("模块管理"))
                {
                    if (Mmm!=null)
                    {
                        this.navMainPanel.Children.Clear();
                        this.navMainPanel.Children.Add(Mmm);
                    }
                    else
                    {
                        Mmm = new ModeMngMain();
                        this.navMainPanel.Children.Clear();
                        this.navMainPanel.Children.Add(Mmm);
                    }
                }

            }
            catch (Exception)
            {
                // Reports which view failed by using the clicked button's name.
                System.Windows.MessageBox.Show("初始化" + btn.SLHName + "异常");
            }
        }

       
        #endregion
    }
}
