/*
 * Starts a Windows Forms app that opens one share window with a heading, a title, a text, a page
 * link and two named link templates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using garretor;

namespace ShareExample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // Keys are the target names the window shows, and values are templates whose numbered
            // placeholders take the form's arguments.
            Dictionary<string, string> targets = new Dictionary<string, string>();
            targets.Add("Mail", "mailto:?subject={1}&body={2}%20{0}");
            targets.Add("Search", "https://example.org/search?q={1}&u={0}");
            Application.EnableVisualStyles();
            Application.Run(new ShareForm2("Share this page", "Notes & links", "A short text to share.", "https://example.org/notes", targets));
        }
    }
}
