/*
 * Dialog for adding or editing one FinaceRecord. The one-argument constructor prepares an empty
 * form, and the two-argument one fills the form from an existing record. Type_Click validates the
 * inputs and, depending on the title text, saves through Helper.addFinaceRecord or
 * Helper.updateFinaceRecord. initCombox fills the mode list from the shared Helper.G_ModeList, and
 * ZE_TextCal keeps the total field in step with quantity and price.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using _IXVOBEX.App_Code;
using System.Windows.Controls;
using System.Collections.Generic;

namespace _IXVOBEX
{
    /// <summary>
    /// FinaceAU.xaml 的交互逻辑
    /// </summary>
    public partial class FinaceAU : Window
    {
        public String type;

        /// <summary>
        /// Record being edited. The update path copies its FId, JLR and Innertime, so the row
        /// identity, the recorder and the first insert time stay unchanged.
        /// </summary>
        FinaceRecord innerFinaceRecord = new FinaceRecord();

        /// <summary>
        /// Set to true after any successful add or update, and never set back to false in this
        /// class, so after several saves it means at least one save succeeded.
        /// </summary>
        public bool isSuccessOrNot = false;

        public FinaceAU()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 添加业务调用否则不作处理
        /// </summary>
        /// <param name="infoStr"></param>
        public FinaceAU(String infoStr)
        {
            // The controls must exist before initWindowsInfo sets the title and today's date and
            // before initCombox("-1") selects the first mode. The total stays hidden until
            // ZE_TextCal can compute it.
            InitializeComponent();
            initWindowsInfo(infoStr);
            initCombox("-1");
            type = infoStr;
            ZEtxt.Visibility = Visibility.Hidden;
            ZELbl.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 该构造方法专门提供给修改业务使用
        /// </summary>
        /// <param name="infoStr"></param>
        /// <param name="fr"></param>
        public FinaceAU(String infoStr, FinaceRecord fr)
        {
            InitializeComponent();
            infoTitel.Text = infoStr;
            this.Title = infoStr;
            this.TypeTitle.Content = infoStr;
            this.innerFinaceRecord = fr;
            this.type = infoStr;
            try
            {
                // All steps in this try share one catch, so a failure at any step skips the rest.
                // Examples are DateTime.Parse rejecting CRSJ, or a null SSMK when its Length is
                // read.
                this.MCtxt.Text = fr.MC;
                this.JGtxt.Text = fr.JG+"";
                this.SLtxt.Text = fr.SL+"";
                this.YWYtxt.Text = fr.YWY;
                this.TCtxt.Text = fr.TC+"";
                /**加载下拉框*/
                if ((fr.SSMK != "") && (fr.SSMK.Length>0))
                {
                    // A non-empty SSMK is matched by name against the mode list.
                    this.initCombox(fr.SSMK);
                }
                else {
                    this.initCombox("-1");
                }
                // CRSJ is text; records saved by Type_Click store it as yyyy-MM-dd, which
                // DateTime.Parse reads back.
                this.DatePicker.SelectedDate = DateTime.Parse(fr.CRSJ);

            }
            catch (Exception ) {
                this.warnInfoTxt.Text = "初始化记录失败";
            }
            try {
                // SL and JG are nullable, so if either is null the product is null and the total
                // shows empty but stays visible. With SL 3 and JG 2.5 it reads 7.5.
                this.ZEtxt.Text = ((fr.SL * fr.JG)+"");
                this.ZELbl.Visibility = Visibility.Visible;
                this.ZEtxt.Visibility = Visibility.Visible;
            }catch (Exception ) {
                this.ZEtxt.Text = "";
                this.ZELbl.Visibility = Visibility.Hidden;
                this.ZEtxt.Visibility = Visibility.Hidden;
            }
        }


        #region "关闭，最小化按钮处理"
        private void initWindowsInfo(String infoStr)
        {
            this.infoTitel.Text = infoStr;
            this.Title = infoStr;
            this.TypeTitle.Content = infoStr;
            this.DatePicker.SelectedDate = DateTime.Now;
        }

        /// <summary>
        /// The close and minimise icons switch between normal, highlight and pressed images as the
        /// mouse enters, leaves and presses them.
        /// </summary>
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
            this.WindowState = WindowState.Minimized;
        }

        private void itnMix_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.itnMix.Source = new BitmapImage(new Uri("Skin\\Images\\sysbtn\\min_normal.png", UriKind.Relative));
        }

        #endregion
        /// <summary>
        /// Checks the fields in a fixed order: price, quantity, commission, name, then salesperson.
        /// Only the first failure is shown, because later fields are checked only after earlier
        /// ones pass.
        /// </summary>
        private void Type_Click(object sender, RoutedEventArgs e)
        {
            warnInfoTxt.Text = "";
            if (this.JGtxt.Text != "" && RegexHelper.IsNumeric(this.JGtxt.Text))
            {
                if (this.SLtxt.Text != "" && RegexHelper.IsInt(this.SLtxt.Text))
                {
                    if (TCtxt.Text != "" && RegexHelper.IsNumeric(this.TCtxt.Text))
                    {
                        if ((this.MCtxt.Text != "") && (this.MCtxt.Text.Length > 0)) {
                            if ((this.YWYtxt.Text != "") && (this.YWYtxt.Text.Length > 0))
                            {
                                /**清空全局临时记录*/
                                Helper.G_TempFR = null;
                                try
                                {
                                    // Helper.G_TempFR has already been cleared by this point, even
                                    // if the save then fails.
                                    FinaceRecord fr = new FinaceRecord();
                                    fr.MC = this.MCtxt.Text.Trim();
                                    // The mode is stored as the combo's displayed name, not as the
                                    // dictionary key set by initCombox.
                                    fr.SSMK = this.LXcombox.Text.ToString();
                                    fr.JG = double.Parse(this.JGtxt.Text);
                                    fr.SL = int.Parse(this.SLtxt.Text);
                                    fr.YWY = this.YWYtxt.Text.Trim();
                                    fr.TC = double.Parse(this.TCtxt.Text);
                                    // SelectedDate.Value throws when no date is picked, and the
                                    // catch below shows that message. The date is stored as text
                                    // in yyyy-MM-dd form.
                                    fr.CRSJ = DatePicker.SelectedDate.Value.ToString("yyyy-MM-dd");
                                    // On add, the logged-in user becomes the recorder; the update
                                    // branch replaces this with the original recorder.
                                    fr.JLR = Helper.loginUserName;
                                    fr.ZT = true;
                                    // Content is compared exactly with 添加 and 修改. Any other
                                    // non-null title passes validation but saves nothing and shows
                                    // no message.
                                    if (this.TypeTitle.Content.Equals("添加"))
                                    {
                                        fr.Innertime = DateTime.Now;
                                        bool t = Helper.addFinaceRecord(fr);
                                        if (t)
                                        {
                                            warnInfoTxt.Text = ("添加成功，可继续添加");
                                            isSuccessOrNot = true;
                                        }
                                        else
                                        {
                                            warnInfoTxt.Text = ("添加失败");
                                        }
                                    }
                                    //如果是修改则调用更新处理方法
                                    else if (this.TypeTitle.Content.Equals("修改"))
                                    {
                                        //注意属性的赋值
                                        fr.FId = this.innerFinaceRecord.FId;
                                        fr.JLR = this.innerFinaceRecord.JLR;
                                        fr.Innertime = this.innerFinaceRecord.Innertime;
                                        bool t = Helper.updateFinaceRecord(fr);
                                        if (t)
                                        {
                                            this.warnInfoTxt.Text = ("修改成功");
                                            isSuccessOrNot = true;
                                        }
                                        else
                                        {
                                            this.warnInfoTxt.Text = ("修改失败");
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception thrown inside the try, from parsing or from
                                    // the Helper calls, is shown as its raw message.
                                    warnInfoTxt.Text = ex.Message;

                                }
                            }
                            else
                            {
                                warnInfoTxt.Text = ("请输入\"业务员\"");
                            }
                        }
                        else {
                            warnInfoTxt.Text = ("请输入\"名称\"");
                        }
                    }
                    else
                    {
                        this.warnInfoTxt.Text = ("\"提成\"请输入数字");
                    }
                }
                else
                {
                    warnInfoTxt.Text = ("\"数量\"请输入一个整数");
                }
            }
            else
            {
                warnInfoTxt.Text = ("\"价格\"请输入一个数字");
            }
            

        }
        private void updateFinaceRecord()
        {
        }

        //取消执行的操作
        private void Cannel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without saving; isSuccessOrNot keeps whatever earlier saves set it to.
            this.Close();
        }

        /// <summary>
        /// 该方法主要用于选择下拉框选项
        /// </summary>
        /// <param name="selectedIndex"></param>
        private void initCombox(String selectedIndex)
        {
            // The argument is a mode name to select, or "-1" for the first item. If G_ModeList is
            // null or empty, the combo box is left as it was.
            if (Helper.G_ModeList != null && Helper.G_ModeList.Count > 0)
            {
                int choiceValIndex = -1;
                // Keys are list positions and values are trimmed names, so an SSMK with
                // surrounding spaces still matches.
                Dictionary<int, string> ModeDictn = new Dictionary<int, string>();
                try
                {
                    for (int i = 0; i < Helper.G_ModeList.Count; i++)
                    {
                        //Trim() 去掉首尾空白字符
                        ModeDictn.Add(i,Helper.G_ModeList[i].Trim().ToString());
                        // If a name appears more than once, the last match wins, because the loop
                        // keeps overwriting choiceValIndex.
                        if (selectedIndex.Trim().Equals(Helper.G_ModeList[i].Trim()))
                        {
                            choiceValIndex = i;
                        }
                    }
                    LXcombox.ItemsSource = null;
                    LXcombox.ItemsSource = ModeDictn;
                    LXcombox.SelectedValuePath = "Key";
                    LXcombox.DisplayMemberPath = "Value";
                    if (selectedIndex.Equals("-1"))
                    {
                        LXcombox.SelectedIndex = 0;
                    }
                    else
                    {
                        // With no match, choiceValIndex stays -1 and no item is selected.
                        LXcombox.SelectedIndex = choiceValIndex;  
                    }
                    
                }
                catch (Exception)
                {
                    // Reached when a list entry or selectedIndex is null, because Trim then
                    // throws. The combo box is not rebound in that case.
                    warnInfoTxt.Text = "初始化类型失败或为空";
                }
            }
        }

        /**金额计算*/
        private void ZE_TextCal(object sender, RoutedEventArgs e)
        {
            // Total is quantity times price in float arithmetic; for example, SL 4 and JG 2.5 give
            // 10. If either check fails, the previous total and its visibility are left as they
            // were.
            try
            {
                if (RegexHelper.IsInt(this.SLtxt.Text) && RegexHelper.IsNumeric(this.JGtxt.Text))
                {
                    this.ZEtxt.Text = ((int.Parse(this.SLtxt.Text) * float.Parse(this.JGtxt.Text)) + "");
                    this.ZELbl.Visibility = Visibility.Visible;
                    this.ZEtxt.Visibility = Visibility.Visible;
                }
            }
            catch (Exception )
            {
                this.ZEtxt.Text = "";
                this.ZELbl.Visibility = Visibility.Hidden;
                this.ZEtxt.Visibility = Visibility.Hidden;
            }

            // These warnings are not cleared when the inputs become valid. If both checks fail,
            // the price message overwrites the quantity one.
            if(!RegexHelper.IsInt(this.SLtxt.Text)){
                warnInfoTxt.Text = "\"数量\"请输入整数.";
            }
            if (!RegexHelper.IsNumeric(this.JGtxt.Text))
            {
                
                warnInfoTxt.Text = "\"价格\"请输入整数.";
            }
        }
    }
}
