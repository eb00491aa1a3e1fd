/*
 * Configures log4net from the application's config file, turns on visual styles, then runs frmMain
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace ResourcePackage
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：读取log4net配置，运行主窗体
        /// </summary>
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
