/*
 * Edits a login account in a borderless window. Constructor three copies a stored SysLogin into
 * the text boxes, decoding its password. Type_Click validates the boxes and builds a new SysLogin.
 * The window title, which the constructors set from the type argument, picks whether the record is
 * added or updated through Helper. The custom close and minimize images swap pictures on hover and
 * press, because the window draws its own title-bar buttons.
 */
using _IXVOBEX.App_Code;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace _IXVOBEX
{
    /// <summary>
    /// UserMngAu.xaml 的交互逻辑
    /// </summary>
    public partial class UserMngAu : System.Windows.Window
    {
        /// <summary>
        /// Stays an empty default unless constructor three replaces it; only initUserMngAuContent
        /// reads it, and saving never does.
        /// </summary>
        SysLogin innerUser = new SysLogin();
        /// <summary>
        /// Sets no title and loads no user data, so the window text comes only from the XAML.
        /// </summary>
        public UserMngAu()
        {
            InitializeComponent();

        }
        /// <summary>
        /// 构造函数二：初始化标题栏
        /// </summary>
        /// <param name="type"></param>
        public UserMngAu(string type)
        {
            InitializeComponent();
            // The title is later compared in Type_Click, so the type string must match one of the
            // two titles there for Save to do anything.
            this.Title = type;
            this.TypeTitle.Content = type;
            this.infoTitel.Text = type;

          
        }

        /// <summary>
        /// 构造函数三：
        /// </summary>
        /// <param name="type">标题</param>
        /// <param name="user">数据库中的数据（滑动列表中选中项）</param>
        public UserMngAu(string type,SysLogin user)
        {
            InitializeComponent();
            this.Title = type;
            this.TypeTitle.Content = type;
            this.innerUser = user;
            this.infoTitel.Text = type;
            // Must run after InitializeComponent, because it writes into the text boxes, and after
            // innerUser is assigned.
            this.initUserMngAuContent();
        }

        //自定义关闭按钮
        private void itnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            // Each hover state loads a new bitmap from a relative path under Skin\Images\sysbtn.
            System.Windows.Media.ImageSource imageSource = new BitmapImage(new Uri(@"..\..\Skin\Images\sysbtn\close_highlight.png", UriKind.Relative));
            itnClose.Source = imageSource;
        }

        private void itnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Media.ImageSource imageSource = new BitmapImage(new Uri(@"..\..\Skin\Images\sysbtn\close_normal.png", UriKind.Relative));
            itnClose.Source = imageSource;
        }

        private void itnClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The pressed image is set just before Close, so it is rarely seen.
            System.Windows.Media.ImageSource imageSource = new BitmapImage(new Uri(@"..\..\Skin\Images\sysbtn\close_down.png", UriKind.Relative));
            itnClose.Source = imageSource;
            this.Close();
        }

        //自定义界面缩小按钮
        private void itnMix_MouseEnter(object sender, MouseEventArgs e)
        {
            System.Windows.Media.ImageSource imageSource = new BitmapImage(new Uri(@"..\..\Skin\Images\sysbtn\min_highlight.png", UriKind.Relative));
            itnMix.Source = imageSource;
        }

        private void itnMix_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Media.ImageSource imageSource = new BitmapImage(new Uri(@"..\..\Skin\Images\sysbtn\min_normal.png", UriKind.Relative));
            itnMix.Source = imageSource;
        }

        private void itnMix_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.ImageSource imageSource = new BitmapImage(new Uri(@"..\..\Skin\Images\sysbtn\min_down.png", UriKind.Relative));
            itnMix.Source = imageSource;
            // The pressed image stays until MouseUp below puts back the normal one.
            this.WindowState = WindowState.Minimized;
        }

        private void itnMix_MouseUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Media.ImageSource imageSource = new BitmapImage(new Uri(@"..\..\Skin\Images\sysbtn\min_normal.png", UriKind.Relative));
            itnMix.Source = imageSource;
        }

        /// <summary>
        /// 填充界面内容：从数据库表中获取信息将其显示界面文本框中
        /// </summary>
       private void initUserMngAuContent()
        {
            this.LoginIdTxt.Text=this.innerUser.LoginId;
            this.UserNameTxt.Text = this.innerUser.UserName;
            
            // An empty stored password is not decoded, so both password boxes keep their XAML
            // contents.
            if (innerUser.Pwd != "")
            {
                try
                {
                    // Pwd2txt is copied only after a successful decode; if Decode throws, Pwdtxt
                    // is cleared and Save reports a password mismatch until both boxes are typed
                    // again.
                    this.Pwdtxt.Text = EncodingHelper.Decode(innerUser.Pwd);
                    this.Pwd2txt.Text = this.Pwdtxt.Text;
                }catch(Exception)
              {
                   this.Pwdtxt.Text = "";
              }
            }

        }


        /// <summary>
        /// 添加用户至登录表中（2017-01-11：删除用户管理模块表，用户直接存储至登录表中）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Type_Click(object sender, RoutedEventArgs e)
        {
            //判断密码是否相同
            if(this.Pwdtxt.Text==this.Pwd2txt.Text&&this.Pwd2txt.Text!="")
            {
            //判断登录id是否为空
                if (this.LoginIdTxt.Text != "")
                {
                //获取用户登录信息
                    SysLogin userLogin = new SysLogin();
                    // A fresh object is built instead of editing innerUser, so the update path
                    // sends only LoginId, Pwd, UserName and ZT.
                    userLogin.LoginId = this.LoginIdTxt.Text;
                    // Pwd2txt is safe to use here because the check above proved it equals Pwdtxt.
                    userLogin.Pwd = EncodingHelper.Encode(this.Pwd2txt.Text);
                    userLogin.UserName = this.UserNameTxt.Text;
                    userLogin.ZT = true;
                    //添加按钮被点击，则添加用户
                    if (this.Title.Equals("添加"))
                    {
                        // Creation time, the creating user and the date string in yyyy-MM-dd form
                        // are filled only when adding.
                        userLogin.InnerTime = DateTime.Now;
                        userLogin.JLR = Helper.loginUserName;
                        userLogin.CRSJ = DateTime.Now.ToString("yyyy-MM-dd");
                        // A false result is always shown to the user as a duplicate login name.
                        if (Helper.addSysUser(userLogin))
                        {
                            this.warnInfoTxt.Text = "添加成功";
                        }else{
                            SMessageBox sMessageBox = new SMessageBox("添加失败，用户名已存在，请重新输入");
                            sMessageBox.ShowDialog();
                        }
                        
                    }else if (this.Title.Equals("修改"))
                    {
                       
                        if (Helper.updateSysUser(userLogin))
                        {
                        this.warnInfoTxt.Text = "修改成功";
                            //修改当前登录用户则更新内存中
                        if (userLogin.LoginId == Helper.loginUserName)
                        {
                            Helper.loginRealName = userLogin.UserName;
                            Helper.loginUserPwd = userLogin.Pwd;
                            Helper.SavePassword(Helper.loginUserName, Helper.loginUserPwd, true);
                        }

                        }else{
                            SMessageBox sMessageBox = new SMessageBox("修改失败，请重新输入");
                            sMessageBox.ShowDialog();
                        }
                    }
                }else
                {
                    // Reached when the passwords match but the login id box is empty.
                    this.warnInfoTxt.Text = "请输入登录名";
                }
            }else
            {
                   // Covers both mismatched passwords and an empty confirmation box.
                   this.warnInfoTxt.Text = "请重新输入密码";
            }
        }

        private void Cannel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without saving, even if fields were edited.
            this.Close();
        }
    }
}
