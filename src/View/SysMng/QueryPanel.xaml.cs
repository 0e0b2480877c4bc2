/*
 * Hosts the query panel markup with no logic beyond loading it.
 */
using System.Windows;
using System.Windows.Controls;

namespace _IXVOBEX.View.SysMng
{
    public partial class QueryPanel : UserControl
    {
        public QueryPanel()
        {
            InitializeComponent();
        }
    }
}
