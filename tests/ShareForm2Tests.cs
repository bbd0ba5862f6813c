/*
 * Opens a ShareForm2 and checks where each constructor argument lands: the second becomes the
 * window title, the first the heading, and the third the content box. Each target becomes a label
 * with its name as the text and its filled template as the tooltip.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using garretor;
using Xunit;

public class ShareForm2Tests
{
    [Fact]
    public void OpensWithHeadingContentAndEscapedTargetLinks()
    {
        Dictionary<string, string> targets = new Dictionary<string, string>();
        targets.Add("Mail", "mailto:?subject={1}&body={2}");
        targets.Add("Web", "https://share.test/?u={0}");
        using (ShareForm2 form = new ShareForm2("Share it", "A & B", "one two", "http://site.test/a?b=1", targets))
        {
            form.Show();
            // The tooltip component is private, so reflection reads it to get each label's filled
            // link.
            ToolTip tips = (ToolTip)typeof(ShareForm2).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.Equal("A & B", form.Text);
            Assert.Equal("Share it", form.Controls.Find("lbl_headtext", true)[0].Text);
            Assert.Equal("one two", form.Controls.Find("txt_content", true)[0].Text);
            Control mail = form.Controls.Find("labelX1", true)[0];
            Control web = form.Controls.Find("labelX2", true)[0];
            Assert.Equal("Mail", mail.Text);
            // {1} takes the title and {2} the content, each percent-encoded: a space becomes %20
            // and & becomes %26.
            Assert.Equal("mailto:?subject=A%20%26%20B&body=one%20two", tips.GetToolTip(mail));
            Assert.Equal("Web", web.Text);
            // {0} takes the page link, with ':', '/', '?' and '=' encoded as well.
            Assert.Equal("https://share.test/?u=http%3A%2F%2Fsite.test%2Fa%3Fb%3D1", tips.GetToolTip(web));
            Assert.True(mail.Visible && web.Visible);
            // With two targets, labelX3 through labelX9 must stay hidden.
            for (int i = 3; i <= 9; i++)
            {
                Assert.False(form.Controls.Find("labelX" + i, true)[0].Visible);
            }
            form.Close();
        }
    }
}
