/*
 * Runs a window for adding or editing a module entry, a name in MKMCtxt and a description in
 * MKMStxt. The constructor string becomes the window title, and Type_Click compares that title
 * with "添加" to add or "修改" to update, passing the entry to App_Code.Helper. A successful add also
 * puts the name in the shared G_ModeList and raises the G_Watcher change flag, and either kind of
 * success sets isSuccessOrNot.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace _IXVOBEX
{
    /// <summary>
    /// Only MKMC and MKMS are filled or read by ModeA; the update record built in Type_Click leaves
    /// every other property at its default.
    /// </summary>
    public class ModeDic
    {
        public int FId { get; set; }

        public string MKMC { get; set; }

        public string MKMS { get; set; }

        public string JLR { get; set; }

        public string CRSJ { get; set; }

        public string Fmemo { get; set; }

        public bool zt { get; set; }

        public DateTime? InnerTime { get; set; }

    }

    /// <summary>
    /// ModeA.xaml 的交互逻辑
    /// </summary>
    public partial class ModeA : Window
    {
        /// <summary>
        /// Starts as the constructor string; a successful add appends the new name, so "添加" plus
        /// "Sales" becomes "添加Sales". The ModeDic constructor leaves it null.
        /// </summary>
        public String type;
        /// <summary>
        /// Only ever set to true, after an add or update reports success; a later failure does not
        /// clear it.
        /// </summary>
        public Boolean isSuccessOrNot = false;

        public ModeA()
        {
            this.InitializeComponent();
        }
        public ModeA(string infoStr)
        {
            this.InitializeComponent();
            base.Title = infoStr;
            this.infoTitel.Text = infoStr;
            this.TypeTitle.Content = infoStr;
            type = infoStr;
        }

        public ModeA(string infoStr, bool isFromOthers)
        {
            this.InitializeComponent();
            base.Title = infoStr;
            this.infoTitel.Text = infoStr;
            this.TypeTitle.Content = infoStr;
            type = infoStr;
            // Stores the flag in the shared G_Watcher, not on this window.
            App_Code.Helper.G_Watcher.isFromOther = isFromOthers;//从外部传入
        }

        public ModeA(string infoStr, ModeDic md)
        {
            this.InitializeComponent();
            base.Title = infoStr;
            this.infoTitel.Text = infoStr;
            this.TypeTitle.Content = infoStr;
            MKMCtxt.Text = md.MKMC;
            // The name is locked so that the update in Type_Click sends the same MKMC that was
            // passed in.
            MKMCtxt.IsReadOnly = true;
            MKMStxt.Text = md.MKMS;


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
            base.Close();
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
            base.WindowState = WindowState.Minimized;
        }

        private void itnMix_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Restores the normal image after a press, since MouseDown left the pressed one while
            // minimizing.
            this.itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_normal.png", UriKind.Relative));
        }



        private void Type_Click(object sender, RoutedEventArgs e)
        {
            // An empty name only shows a prompt; nothing is saved.
            if (MKMCtxt.Text != "" && MKMCtxt.Text.Length > 0)
            {
                // A name already in G_ModeList under the add title matches neither branch, so
                // nothing is saved and no message changes.
                if (Title.Equals("添加") && !App_Code.Helper.G_ModeList.Contains(MKMCtxt.Text.ToString()))
                {
                    bool isOk;
                    if ((isOk = App_Code.Helper.addDicRecord(MKMCtxt.Text, MKMStxt.Text)))
                    {
                        warnInfoTxt.Text = "添加成功";
                        type += MKMCtxt.Text;
                       // Locks the shared list so that this Add does not race other code that
                       // locks the same list.
                       lock (App_Code.Helper.G_ModeList){ 
                         App_Code.Helper.G_ModeList.Add(MKMCtxt.Text);
                       }
                        isSuccessOrNot = true;
                        // Set only after a successful add, not after an update.
                        App_Code.Helper.G_Watcher.isUiModeChenged = true;//开启监听
                    }
                    else
                    {
                        warnInfoTxt.Text = "添加失败";
                    }

                }
                else if (Title.Equals("修改"))
                {
                    bool isOk;
                    if ((isOk = App_Code.Helper.updateDicRecord(new ModeDic { MKMC = MKMCtxt.Text, MKMS = MKMStxt.Text })))
                    {
                        warnInfoTxt.Text = "修改成功";
                        isSuccessOrNot = true;
                    }
                    else
                    {
                        warnInfoTxt.Text = "修改失败";
                    }

                }
            }
            else
            {
                warnInfoTxt.Text = "请重新输入模块名称";
            }
        }

        private void Cannel_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
    }
}
