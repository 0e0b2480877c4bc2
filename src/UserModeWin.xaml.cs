/*
 * Builds a dialog window around one of two management controls chosen by a type string, and
 * handles its own close, minimize and drag behavior. A constructor given a type calls
 * initMainPanel, which adds a UserMngMain or ModeMngMain to mainPanel and sets both the window
 * title and infoTitel to that same string; any other string leaves the panel empty and the title
 * unchanged. The close and minimize images swap their Source between normal, highlight and down
 * bitmaps as the mouse enters, leaves and presses them, and a left press inside the window starts
 * a drag.
 */
using _IXVOBEX.View.SelfControl;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace _IXVOBEX
{
    /// <summary>
    /// UserModeWin.xaml 的交互逻辑
    /// </summary>
    public partial class UserModeWin : Window
    {
        /// <summary>
        /// With no type, mainPanel stays empty and the title and size come only from the XAML.
        /// </summary>
        public UserModeWin()
        {
            InitializeComponent();
            
        }
        public UserModeWin(string type)
        {
            InitializeComponent();
            // The one-argument form fixes the height at 300 and keeps the width from the XAML.
            initMainPanel(type);
        }
        public UserModeWin(string type,int height,int width)
        {
            InitializeComponent();
            // The caller decides both dimensions here, and the controls are built without the
            // argument 4 used by the one-argument path.
            initMainPanel(type,height,width);
        }
        private void initMainPanel(string type)
        {
            // Only the exact strings "用户管理" and "板块管理" match; an empty or unrecognised type adds
            // no control and leaves Title and Height as they were.
            if (type!=""&&type == "用户管理")
            {
                View.SysMng.UserMngMain um = new View.SysMng.UserMngMain(4);
                this.mainPanel.Children.Add(um);
                this.Height = 300;
                this.Title = type;
                this.infoTitel.Text = type;
            }else if (type != ""&&type=="板块管理")
            {
                View.SysMng.ModeMngMain mm = new View.SysMng.ModeMngMain(4);
                this.mainPanel.Children.Add(mm);
                this.Height = 300;
                this.Title = type;
                this.infoTitel.Text = type;
            }
        }
        /// <summary>
        /// The constructor always passes width, so the 550 default applies only to a call that
        /// leaves it out.
        /// </summary>
        private void initMainPanel(string type, int height, int width=550)
        {
            if (type != ""&&type == "用户管理")
            {
                View.SysMng.UserMngMain um = new View.SysMng.UserMngMain();
                this.mainPanel.Children.Add(um);
                this.Height = height;
                this.Width = width;
                this.Title = type;
                this.infoTitel.Text = type;
            }
            else if(type != ""&&type=="板块管理")
            {
                View.SysMng.ModeMngMain mm = new View.SysMng.ModeMngMain();
                this.mainPanel.Children.Add(mm);
                this.Height = height;
                this.Width = width;
                this.Title = type;
                this.infoTitel.Text = type;
            }
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            // The relative Uri is resolved against the application base, so the Skin folder must
            // sit beside the running program.
            itnClose.Source=new BitmapImage(new Uri("Skin\\Images\\sysbtn\\close_highlight.png",UriKind.Relative));
        }

        private void itnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            itnClose.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\close_normal.png", UriKind.Relative));
        }

        private void itnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The down image is set just before Close, so it is shown only until the window goes
            // away.
            itnClose.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\close_down.png", UriKind.Relative));
            this.Close();
        }
        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itnMix_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover image for the minimize button; MouseLeave and MouseUp both put back the normal
            // image.
            itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_highlight.png", UriKind.Relative));
        }

        private void itnMix_MouseLeave(object sender, MouseEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_normal.png", UriKind.Relative));
        }

        private void itnMix_MouseDown(object sender, MouseButtonEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_down.png", UriKind.Relative));
            // Minimizing on press rather than release means MouseUp may arrive after the window is
            // hidden, which is why MouseLeave also restores the normal image.
            this.WindowState = WindowState.Minimized;
        }

        private void itnMix_MouseUp(object sender, MouseButtonEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_normal.png", UriKind.Relative));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            
            base.OnMouseLeftButtonDown(e);
            System.Windows.Point mousePosition = e.GetPosition(this);
            // DragMove throws InvalidOperationException unless the left button is down, so the
            // state is checked again here.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The point is relative to the window, so it passes only inside its rendered size;
                // for a 550 by 300 window, (10, 5) starts a drag while (550, 5) does not, because
                // X must be below ActualWidth.
                if (mousePosition.X >= 0 && mousePosition.X < this.ActualWidth &&
                    mousePosition.Y >= 0 && mousePosition.Y < this.ActualHeight)
                {
                    DragMove();
                }
            }

        }
    }
}
