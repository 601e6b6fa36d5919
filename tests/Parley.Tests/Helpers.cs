using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Parley;
using Parley.Model;
using Parley.View;

namespace Parley.Tests
{
    /// <summary>
    /// Starts the main window as Program does behind its licence check, and reaches its views.
    /// </summary>
    static class Helpers
    {
        public static Form1 ShowForm(Form1 form = null)
        {
            form = form ?? new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(System.Windows.Forms.Control root) where T : System.Windows.Forms.Control
        {
            return All<T>(root).First();
        }

        public static IEnumerable<T> All<T>(System.Windows.Forms.Control root) where T : System.Windows.Forms.Control
        {
            foreach (System.Windows.Forms.Control child in root.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in All<T>(child))
                    yield return found;
            }
        }

        public static DataEntry DataEntry(Form1 form)
        {
            return Find<DataEntry>(form);
        }

        public static AnalysisView ShowAnalysis(Form1 form)
        {
            Find<SidebarNavigationView>(form).navigateAnalysisButton.PerformClick();
            Application.DoEvents();
            return Find<AnalysisView>(form);
        }

        /// <summary>Raises a protected On... event method of a control, as Windows Forms does.</summary>
        public static void Raise(object control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        public static void Key(System.Windows.Forms.Control control, Keys key)
        {
            Raise(control, "OnKeyDown", new KeyEventArgs(key));
        }

        public static void Mouse(System.Windows.Forms.Control control, string method, int x, int y)
        {
            Raise(control, method, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>Types into the editor that the table laid over a cell, and presses Enter.</summary>
        public static void TypeInCell(XPTable.Models.Table table, string text)
        {
            TextBox editor = table.Controls.OfType<TextBox>().Single();
            editor.Text = text;
            Key(editor, Keys.Enter);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Two issues of three resolutions that the parties value the other way round. Of the nine
        /// packages (Price i with Delivery j), only Price 0 with Delivery 2 is beaten for both
        /// parties (by Price 2 with Delivery 0).
        /// </summary>
        public static Negotiation Fill(Negotiation negotiation)
        {
            double[][][] values = {
                new[] { new[] { .9, .1 }, new[] { .6, .5 }, new[] { .2, .8 } },
                new[] { new[] { .8, .2 }, new[] { .4, .7 }, new[] { .1, .9 } } };
            string[] names = { "Price", "Delivery" };
            for (int n = 0; n < 2; n++)
            {
                Issue issue = new Issue(negotiation);
                issue.Name = names[n];
                negotiation.addIssue(issue);
                for (int i = 0; i < 3; i++)
                {
                    StringResolution resolution = new StringResolution();
                    resolution.Description = names[n] + " " + i;
                    issue.addResolution(resolution);
                    resolution.setValue(negotiation.Parties[0], values[n][i][0]);
                    resolution.setValue(negotiation.Parties[1], values[n][i][1]);
                }
            }
            return negotiation;
        }
    }
}
