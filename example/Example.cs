/*
 * Builds one window and runs it until it closes. The window holds a three-row grid of colour
 * cells, an About button that opens AboutBox modally over it, and a button that writes the module
 * check's answer into a label. All controls are created and wired before Application.Run, which
 * blocks until the window closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.Public.Forms;

namespace WelviVio.Example
{
    /// <summary>
    /// A host window: a grid of colour cells, the About dialog, and the module licence gate.
    /// </summary>
    public static class ExampleProgram
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "WelviVio example", ClientSize = new Size(420, 240) };

            DataGridView grid = new DataGridView { Location = new Point(10, 10), Size = new Size(400, 130), AllowUserToAddRows = false };
            grid.Columns.Add(new DataGridViewColumn(new ColorPickerCell()) { HeaderText = "Colour", Width = 200 });
            foreach (Color color in new[] { Color.Red, Color.Green, Color.Blue })
            {
                // Each row has one cell, so the Color becomes that cell's value.
                grid.Rows.Add(color);
            }

            Button about = new Button { Text = "About", Location = new Point(10, 150), Width = 100 };
            about.Click += (sender, e) => new AboutBox().ShowDialog(form);

            Label answer = new Label { Location = new Point(120, 185), AutoSize = true };
            Button module = new Button { Text = "Check module", Location = new Point(10, 180), Width = 100 };
            // default(EMIModuleType) is the enum's zero value. The enum declares no members, so
            // this is the only value the check can be given here.
            module.Click += (sender, e) => answer.Text = EMIAutorizeCheck.IsEmiAuthorizeOk(default(EMIModuleType)) ? "Module authorized" : "Module not authorized";

            form.Controls.AddRange(new Control[] { grid, about, module, answer });
            Application.Run(form);
        }
    }
}
