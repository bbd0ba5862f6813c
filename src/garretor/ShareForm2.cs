using DevComponents.DotNetBar;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using garretor;

namespace garretor
{
    public class ShareForm2 : OfficeForm
    {
        private string headtext;
        private string title;
        private string content;
        private string url_share;
        /// <summary>
        /// Each key maps to one link. Dictionary.Add throws on a repeated key, while assigning
        /// through the indexer replaces the earlier link.
        /// </summary>
        private Dictionary<string, string> dic_url_share;
        private IContainer components;
        private ToolTip toolTip1;
        private LabelX lbl_headtext;
        private LabelX labelX1;
        private LabelX labelX2;
        private LabelX labelX3;
        private LabelX labelX4;
        private LabelX labelX5;
        private LabelX labelX6;
        private LabelX labelX7;
        private LabelX labelX8;
        private LabelX labelX9;
        private DevComponents.DotNetBar.Controls.TextBoxX txt_content;
        private Panel panel1;
    }
}
