/*
 * Implements a clickable user control that shows an image above a caption. It raises its own
 * imgBtn_Click event on left-button release. Each constructor calls InitializeComponent and then
 * one initBtn overload, which sets the picture, caption and size and attaches the hover and click
 * handlers once. Hovering paints the LayoutRoot border slate gray with a hand cursor; leaving
 * makes that brush transparent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;

namespace _IXVOBEX.View.SelfControl
{
    /// <summary>
    /// 带图片的按钮
    /// 自定义组件类名：SImgButton
    /// 该按钮内嵌图片，显示图片和说明
    /// 2017-01-03：新增构造函数，传入参数分别，imgurl（图片路径）、imgtitle（图片标题），其余按照标准比例确定
    /// 2017-1-4：新增构造函数，可指定按钮大小
    /// </summary>
    public partial class SImgButton : UserControl
    {
        public string SLHImgSource, SLHName;//记录按钮
        /// <summary>
        /// Consumers subscribe here instead of to a Click event; the control raises it from its own
        /// mouse handler.
        /// </summary>
        public event RoutedEventHandler imgBtn_Click;//鼠标点击事件
        /// <summary>
        /// 构造函数1
        /// 初始化按钮
        /// </summary>
        public SImgButton()
        {
            InitializeComponent();
            // Uses a fixed navigation image and a placeholder caption, and leaves the size from
            // the XAML.
            this.initBtn();
           
        }


        /// <summary>
        /// 构造函数2
        /// 重载构造函数，初始化按钮，传入图片路径，图片标题
        /// </summary>
        /// <param name="imgSource"></param>
        /// <param name="imgTitle"></param>
        public SImgButton(string imgSource,string imgTitle)
        {
            InitializeComponent();
            // Forwards 95 and 32 as height and width, so LayoutRoot becomes 95 high and 32 wide.
            this.initBtn(imgSource, imgTitle,95,32);
        }

        /// <summary>
        /// 构造函数3
        /// 可指定按钮大小
        /// </summary>
        /// <param name="imgSource"></param>
        /// <param name="imgTitle"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public SImgButton(string imgSource, string imgTitle,int height,int width)
        {
            InitializeComponent();
            this.initBtn(imgSource, imgTitle,height,width);
        }

        /// <summary>
        /// 构造函数4
        /// 2017-1-5
        /// 可指定图片为None
        /// </summary>
        /// <param name="imgTitle"></param>
        public SImgButton(string imgTitle)
        {
            InitializeComponent();
            // Passing "None" hides the image and skips the size assignment, so the 95 and 32 here
            // have no effect.
            this.initBtn("None", imgTitle,95,32);
        }
        //初始化按钮
        private void initBtn()
        {
            //初始化按钮图片
            Uri uri = new Uri("../../Skin/button/NavOperMng.png", UriKind.Relative);
            ImageSource imgSource = new BitmapImage(uri);
            this.btnImg.SetValue(Image.SourceProperty, imgSource);
            //初始化按钮文本
            this.btnContent.Text = "未命名";

            //初始化事件
            this.initEvent();


        }
        //加载事件

        private void initEvent()
        {
            // Hover handlers go on LayoutRoot, but the click handler goes on the whole control.
            this.LayoutRoot.MouseEnter+=new MouseEventHandler(imgBorder_Enter);//鼠标移入事件
            this.LayoutRoot.MouseLeave += new MouseEventHandler(imgBorder_Leave);//鼠标移出事件
            this.MouseLeftButtonUp += new MouseButtonEventHandler(imgBtn_MouseLeftButtonUp);//鼠标左键抬起事件
        }


        private void imgBorder_Enter(object sender, MouseEventArgs e)
        {
            // The cast assumes LayoutRoot is a Border; any other sender would give null here.
            Border imgBorder = sender as Border;
            imgBorder.Background = new SolidColorBrush(Colors.LightSlateGray);
            imgBorder.Cursor = Cursors.Hand;
        }
        private void imgBorder_Leave(object sender, MouseEventArgs e)
        {
            Border imgBorder = sender as Border;
            // Fades the current brush rather than replacing it; the next Enter installs a new gray
            // brush, so the color returns.
            imgBorder.Background.Opacity =0;
             
        }

        //初始化按钮
        private void initBtn(string imgUri, string btnTitel,int height=95,int width=32)
        {
            //初始化按钮图片
            if (imgUri.ToString().Equals("None"))
            {
                // Collapsed removes the image from layout, so only the caption takes up space.
                this.btnImg.Visibility=System.Windows.Visibility.Collapsed;
                
            }else{

            Uri uri = new Uri(imgUri, UriKind.Relative);
            ImageSource imgSource = new BitmapImage(uri);
            this.btnImg.SetValue(System.Windows.Controls.Image.SourceProperty, imgSource);
            // Size is applied only when an image is shown.
            this.LayoutRoot.Height = height;
            this.LayoutRoot.Width = width;
            
            }
                //初始化按钮文本
                this.btnContent.Text = btnTitel;

               
                //初始化事件
                this.initEvent();
        }


        private void imgBtn_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // The null check lets a click with no subscribers pass silently; handlers receive this
            // control as sender and a new RoutedEventArgs, not the mouse event.
            if (imgBtn_Click != null)
            imgBtn_Click(this, new RoutedEventArgs());
        }
    }
}
