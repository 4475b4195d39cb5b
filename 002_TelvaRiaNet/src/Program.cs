/*
 * Runs Form1 on an STA thread and keeps it in a static field.
 */
using System;
using System.Windows.Forms;

namespace TelvaRia.Net
{
    static class Program
    {
        public static Form myMainForm;

        [STAThread]
        static void Main()
        {
            myMainForm = new Form1();
            Application.Run(myMainForm);
        }
    }
}
