/*
 * Shows a single text message in a small dialog window and swaps skin images on its own close and
 * minimise icons as the mouse enters, leaves or presses them. It also lets the user drag the
 * window by pressing the left button anywhere on it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace _IXVOBEX
{
    public partial class SMessageBox : Window
    {
        public SMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run first, because infoTb only exists once the markup has
        /// loaded.
        /// </summary>
        public SMessageBox(string infoStr)
        {
            InitializeComponent();
            this.infoTb.Text = infoStr;
        }

        private void itnClose_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            itnClose.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\close_highlight.png", UriKind.Relative));
        }
        private void itnClose_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            itnClose.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\close_normal.png", UriKind.Relative));
        }
        private void itnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            itnClose.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\close_down.png", UriKind.Relative));
            this.Close();
        }
        private void itnMix_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_highlight.png", UriKind.Relative));
        }
        private void itnMix_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_normal.png", UriKind.Relative));
        }
        /// <summary>
        /// Minimising leaves the pressed image in place; itnMix_MouseUp puts the normal image back
        /// when the button is released over the icon.
        /// </summary>
        private void itnMix_MouseDown(object sender, MouseButtonEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_down.png", UriKind.Relative));
            this.WindowState = WindowState.Minimized;
        }
        private void itnMix_MouseUp(object sender, MouseButtonEventArgs e)
        {
            itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_normal.png", UriKind.Relative));
        }
        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Point point = e.GetPosition(this);
            // DragMove throws unless the left button is down, so the state is checked again here
            // before the drag starts.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The press must fall inside the window's rendered area: with an ActualWidth of
                // 300, a press at X 300 or at a negative X does not start a drag.
                if (point.X >= 0 &&
            point.X < this.ActualWidth &&
            point.Y >= 0 &&
            point.Y < this.ActualHeight)
                {
                    DragMove();
                }
            }
        }
    }
}
