/*
 * Opens a kaisetu window for the first command-line argument, or null.
 */
using System;
using System.Windows.Forms;
using 問題回答画面;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Application.Run(new kaisetu(args.Length > 0 ? args[0] : null));
    }
}
