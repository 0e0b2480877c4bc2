/*
 * Runs the login window. On construction it shows Helper.appName and opens Helper.webAddress,
 * while title-bar images act as close and minimize buttons and hover handlers swap their pictures.
 * The typed credentials are encoded with EncodingHelper.Encode and looked up in SysLogin; a match
 * fills static fields on Helper before MainWind opens. The remember-password checkbox and the
 * login handler both write through Helper.SavePassword, and leaving the user-name box reads back
 * through Helper.ReadPassword to fill the password box.
 */
using _IXVOBEX.App_Code;
using System;
using System.Data.Entity;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace _IXVOBEX
{
    public partial class Login : Window
    {
        public Login()
        {
            InitializeComponent();
            appNameLbl.Content = Helper.appName;
            // Runs every time the window is built, before the user can act; whatever
            // Helper.webAddress holds is handed to the shell to open.
            System.Diagnostics.Process.Start(Helper.webAddress);
        }

        private void itnInOut_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Each MouseEnter and MouseLeave pair below loads a fixed image from the relative Skin
        /// folder into the same Image control.
        /// </summary>
        private void itnInOut_MouseEnter(object sender, MouseEventArgs e)
        {
            this.itnInOut.Source = new BitmapImage(new Uri("Skin\\Images\\edit_.png", UriKind.Relative));
        }

        private void itnInOut_MouseLeave(object sender, MouseEventArgs e)
        {
            this.itnInOut.Source = new BitmapImage(new Uri("Skin\\Images\\edit.png", UriKind.Relative));
        }

        private void itnMan_MouseEnter(object sender, MouseEventArgs e)
        {
            this.itnMan.Source = new BitmapImage(new Uri("Skin\\Images\\ut.png", UriKind.Relative));
        }

        private void itnMan_MouseLeave(object sender, MouseEventArgs e)
        {
            this.itnMan.Source = new BitmapImage(new Uri("Skin\\Images\\ut_.png", UriKind.Relative));
        }

        private void itnCal_MouseEnter(object sender, MouseEventArgs e)
        {
            this.itnCal.Source = new BitmapImage(new Uri("Skin\\Images\\mid.png", UriKind.Relative));
        }

        private void itnCal_MouseLeave(object sender, MouseEventArgs e)
        {
            this.itnCal.Source = new BitmapImage(new Uri("Skin\\Images\\mid_.png", UriKind.Relative));
        }

        bool leftFlag = false;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (leftFlag)
            {
                leftFlag = false;
            }
        }

        private void itnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            this.itnClose.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\close_highlight.png", UriKind.Relative));
        }

        private void itnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            this.itnClose.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\close_normal.png", UriKind.Relative));
        }

        private void itnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.itnClose.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\close_down.png", UriKind.Relative));
            this.Close();
        }

        private void itnMix_MouseEnter(object sender, MouseEventArgs e)
        {
            this.itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_highlight.png", UriKind.Relative));
        }

        private void itnMix_MouseLeave(object sender, MouseEventArgs e)
        {
            this.itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_normal.png", UriKind.Relative));
        }

        private void itnMix_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_down.png", UriKind.Relative));
            // Minimizing leaves the pressed image showing; the MouseUp handler below puts the
            // normal one back.
            this.WindowState = WindowState.Minimized;
        }

        private void itnMix_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_normal.png", UriKind.Relative));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Point point = e.GetPosition(this);
            // DragMove only works while the left button is held, so this check keeps it from being
            // called in any other state.
            if (e.LeftButton == MouseButtonState.Pressed)//判断鼠标左键动作
            {
                // Any point inside the window's own bounds starts a drag, so the whole window
                // works as the drag area, not just a title strip.
                if (point.X >= 0 && point.X < this.ActualWidth && point.Y >= 0 && point.Y < this.ActualHeight)//拖动特殊区域实现效果
                {
                    this.DragMove();//调用方法拖动窗体
                }
            }
        }

        /// <summary>
        /// This function make't user login
        /// </summary>
        private void LoginBtn_Click(object sender, RoutedEventArgs e)
        {
            // Both the trimmed user name and the trimmed password must be non-empty; input made
            // only of whitespace counts as empty and goes to the else branch.
            if (!(string.IsNullOrEmpty(LoginTxt.Text.Trim()) || string.IsNullOrEmpty(PwdTxt.Password.Trim()))) 
            {
                // This is set to the encoded typed password before the database is queried, so it
                // keeps that value even when the lookup fails.
                Helper.loginUserPwd = EncodingHelper.Encode(PwdTxt.Password.Trim());
                try
                {
                    using (var efEntity = new FinaceMngEntities())
                    {
                        // Only rows with ZT true can match; FirstOrDefault gives null for an
                        // unknown login id, which leads to the same message as a wrong password.
                        var aLogin = efEntity.SysLogin.Where(u => u.LoginId == LoginTxt.Text.Trim() && u.ZT == true).FirstOrDefault();
                        // The comparison is done on encoded values, so SysLogin.Pwd must hold
                        // EncodingHelper.Encode output.
                        if (aLogin != null && aLogin.Pwd.Equals(Helper.loginUserPwd))
                        {
                            // The untrimmed name is stored here, while the trimmed one goes to the
                            // query and to SavePassword.
                            Helper.loginUserName = LoginTxt.Text;
                            Helper.loginRealName = aLogin.UserName;
                            Helper.loginUserPwd = aLogin.Pwd;
                            // Both branches call SavePassword, and the flag tells it whether to
                            // keep the password for this user; only the checked branch sets
                            // Helper.isSavedPwd.
                            if (SavePwdOrNot.IsChecked == true)
                            {
                                Helper.SavePassword(LoginTxt.Text.Trim(), Helper.loginUserPwd, true);
                                Helper.isSavedPwd = true;
                            }
                            else
                            {
                                Helper.SavePassword(LoginTxt.Text.Trim(), Helper.loginUserPwd, false);
                            }
                            // Today's date is formatted as yyyyMMdd and parsed as an integer, so
                            // dates compare in numeric order; if the value is not below the
                            // constant, no window opens and no message is shown.
                            if (int.Parse(DateTime.Now.ToString("yyyyMMdd")) < 21161115)
                            {
                                MainWind winMain = new MainWind();
                                winMain.Show();
                                this.Close();
                            }
                        }
                        else
                        {
                            MessageBox.Show("请输入正确的用户名和密码");
                        }
                    }
                }
                catch (Exception)
                {
                    // Every exception thrown inside the try block ends up here, including any from
                    // SavePassword or from building MainWind, not only connection failures.
                    MessageBox.Show("数据库连接服务异常");
                }
            }
            else
            {
                MessageBox.Show("用户名和密码不能为空");
            }
        }

        private void Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {

        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Pressing Enter anywhere in the window runs the same path as the login button.
                LoginBtn_Click(sender, e);
            }
        }

        private void ClearBtn_Click_1(object sender, RoutedEventArgs e)
        {
            // Only the input boxes are cleared; whatever SavePassword stored stays in place.
            LoginTxt.Clear();
            PwdTxt.Clear();
        }

        private void SavePwdOrNot_Checked(object sender, RoutedEventArgs e)
        {
            // This passes whatever Helper.loginUserPwd holds at that moment, which only a login
            // attempt sets.
            bool isUpdate = Helper.SavePassword(LoginTxt.Text.Trim(), Helper.loginUserPwd, true);
            if (!isUpdate)
            {
                MessageBox.Show("密码保存失败");
            }
        }

        private void SavePwdOrNot_Unchecked(object sender, RoutedEventArgs e)
        {
            // This mirrors the Checked handler, passing false so that SavePassword drops the
            // stored password for this user.
            bool isUpdate = Helper.SavePassword(LoginTxt.Text.Trim(), Helper.loginUserPwd, false);
            if (!isUpdate)
            {
                MessageBox.Show("密码清除失败");
            }
        }

        private void LoginTxt_LostFocus(object sender, RoutedEventArgs e)
        {
            string savedPwd = Helper.ReadPassword(LoginTxt.Text.Trim());
            // A non-empty result is the encoded password that login saved, so Decode turns it back
            // into text for the box.
            if (savedPwd != "")
            {
                PwdTxt.Password = EncodingHelper.Decode(savedPwd);
            }
        }
    }
}
