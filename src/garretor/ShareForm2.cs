/*
 * Shows a fixed dialog with a heading, read-only text and up to nine clickable labels, each
 * opening one share link. The constructor escapes url_share, title and content and formats them
 * into every template, keyed by target name. The Load handler copies those names onto the labels
 * in dictionary order, puts each finished link in its label's tooltip and hides unused labels. A
 * click looks the link up by the label's text and passes it to Process.Start.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace garretor
{
    public class ShareForm2 : OfficeForm
    {
        private string headtext;
        private string title;
        private string content;
        private string url_share;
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

        /// <summary>
        /// Each target maps a name to a link in which {0} stands for url_share, {1} for title and
        /// {2} for content.
        /// </summary>
        public ShareForm2(string headtext, string title, string content, string url_share, Dictionary<string, string> targets)
        {
            this.headtext = headtext;
            this.title = title;
            this.content = content;
            this.url_share = url_share;
            this.dic_url_share = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> target in targets)
            {
                // Values are escaped before formatting, so a title "a&b" enters a template as
                // "a%26b". A duplicate key makes Add throw, and a placeholder above {2} makes
                // string.Format throw.
                this.dic_url_share.Add(target.Key, string.Format(target.Value, Uri.EscapeDataString(url_share), Uri.EscapeDataString(title), Uri.EscapeDataString(content)));
            }
            this.InitializeComponent();
        }

        private void ShareForm2_Load(object sender, EventArgs e)
        {
            this.Text = this.title;
            this.lbl_headtext.Text = this.headtext;
            this.txt_content.Text = this.content;
            LabelX[] labels = { this.labelX1, this.labelX2, this.labelX3, this.labelX4, this.labelX5, this.labelX6, this.labelX7, this.labelX8, this.labelX9 };
            List<string> names = new List<string>(this.dic_url_share.Keys);
            // Targets beyond the ninth get no label; with three targets, labels 4 through 9 are
            // hidden.
            for (int i = 0; i < labels.Length; i++)
            {
                if (i < names.Count)
                {
                    labels[i].Text = names[i];
                    this.toolTip1.SetToolTip(labels[i], this.dic_url_share[names[i]]);
                }
                else
                {
                    labels[i].Visible = false;
                }
            }
        }

        private void labelX_Click(object sender, EventArgs e)
        {
            // The lookup works because Load set each visible label's text from a dictionary key.
            Process.Start(this.dic_url_share[((LabelX)sender).Text]);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip1 = new ToolTip(this.components);
            this.lbl_headtext = new LabelX();
            this.txt_content = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.panel1 = new Panel();
            this.labelX1 = new LabelX();
            this.labelX2 = new LabelX();
            this.labelX3 = new LabelX();
            this.labelX4 = new LabelX();
            this.labelX5 = new LabelX();
            this.labelX6 = new LabelX();
            this.labelX7 = new LabelX();
            this.labelX8 = new LabelX();
            this.labelX9 = new LabelX();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // lbl_headtext
            //
            this.lbl_headtext.Location = new Point(12, 9);
            this.lbl_headtext.Name = "lbl_headtext";
            this.lbl_headtext.Size = new Size(360, 23);
            //
            // txt_content
            //
            this.txt_content.Location = new Point(12, 38);
            this.txt_content.Multiline = true;
            this.txt_content.Name = "txt_content";
            this.txt_content.ReadOnly = true;
            this.txt_content.ScrollBars = ScrollBars.Vertical;
            this.txt_content.Size = new Size(360, 100);
            //
            // panel1
            //
            this.panel1.Controls.Add(this.labelX1);
            this.panel1.Controls.Add(this.labelX2);
            this.panel1.Controls.Add(this.labelX3);
            this.panel1.Controls.Add(this.labelX4);
            this.panel1.Controls.Add(this.labelX5);
            this.panel1.Controls.Add(this.labelX6);
            this.panel1.Controls.Add(this.labelX7);
            this.panel1.Controls.Add(this.labelX8);
            this.panel1.Controls.Add(this.labelX9);
            this.panel1.Location = new Point(12, 144);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(360, 90);
            //
            // labelX1
            //
            this.labelX1.Location = new Point(3, 3);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new Size(112, 23);
            this.labelX1.Click += new EventHandler(this.labelX_Click);
            //
            // labelX2
            //
            this.labelX2.Location = new Point(121, 3);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new Size(112, 23);
            this.labelX2.Click += new EventHandler(this.labelX_Click);
            //
            // labelX3
            //
            this.labelX3.Location = new Point(239, 3);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new Size(112, 23);
            this.labelX3.Click += new EventHandler(this.labelX_Click);
            //
            // labelX4
            //
            this.labelX4.Location = new Point(3, 31);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new Size(112, 23);
            this.labelX4.Click += new EventHandler(this.labelX_Click);
            //
            // labelX5
            //
            this.labelX5.Location = new Point(121, 31);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new Size(112, 23);
            this.labelX5.Click += new EventHandler(this.labelX_Click);
            //
            // labelX6
            //
            this.labelX6.Location = new Point(239, 31);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new Size(112, 23);
            this.labelX6.Click += new EventHandler(this.labelX_Click);
            //
            // labelX7
            //
            this.labelX7.Location = new Point(3, 59);
            this.labelX7.Name = "labelX7";
            this.labelX7.Size = new Size(112, 23);
            this.labelX7.Click += new EventHandler(this.labelX_Click);
            //
            // labelX8
            //
            this.labelX8.Location = new Point(121, 59);
            this.labelX8.Name = "labelX8";
            this.labelX8.Size = new Size(112, 23);
            this.labelX8.Click += new EventHandler(this.labelX_Click);
            //
            // labelX9
            //
            this.labelX9.Location = new Point(239, 59);
            this.labelX9.Name = "labelX9";
            this.labelX9.Size = new Size(112, 23);
            this.labelX9.Click += new EventHandler(this.labelX_Click);
            //
            // ShareForm2
            //
            this.ClientSize = new Size(384, 246);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txt_content);
            this.Controls.Add(this.lbl_headtext);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShareForm2";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.ShareForm2_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
