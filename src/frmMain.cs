/*
 * Main window that turns one client book's resources into a res package. Each action goes through
 * one frmService. Loading reads the database config and table info and fills the default package
 * folder. Choosing a client folder, by browsing or pressing Enter, checks it, sets the client
 * paths and lists that folder's users. Picking a user lists that user's books. The package button
 * passes the target folder and name, then the chosen user and book, to the service. Users are
 * listed only after the folder checks pass, because the listing relies on the paths that
 * InitPathInfos sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ResourcePackage.bll;
using ResourcePackage.common;

namespace ResourcePackage
{
    /// <summary>
    /// 主窗体：选择客户端目录、用户、书籍，将书籍资源打包为res文件
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Shared by every handler, so the paths and the package target set by earlier steps are
        /// still there for later ones.
        /// </summary>
        frmService service = new frmService();

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // If the config file is missing, table info is never read, and the later user and book
            // lookups have no table names.
            if (!service.PrepareCheck())
            {
                MessageBox.Show("数据库配置文件不存在：" + UC_ConfigOperate.Instance().ConfigPath, Text);
            }
            else
            {
                try
                {
                    service.InitTableInfos();
                }
                catch (Exception ex)
                {
                    // A failure while reading table info is shown as a message, and the form stays
                    // open.
                    MessageBox.Show(ex.Message, Text);
                }
            }
            // Runs whether or not the config checks passed.
            txtPackagePath.Text = service.getResDefalultPath();
        }

        private void btnClientPath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "请选择客户端安装目录";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtClientPath.Text = dialog.SelectedPath;
                    LoadClientUsers();
                }
            }
        }

        private void txtClientPath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                LoadClientUsers();
            }
        }

        /// <summary>
        /// 依据客户端目录配置路径，并加载客户端用户集
        /// </summary>
        private void LoadClientUsers()
        {
            string clientPath = txtClientPath.Text.Trim();
            // Clears the users first, so a rejected folder does not leave users from an earlier
            // folder in the list.
            BindList(cmbUsers, new Dictionary<string, string>());
            // This fails for an empty path and for a folder that is not a client folder, such as
            // the fixture's temporary root above the UC copy.
            if (!service.CheckClientPath(clientPath))
            {
                MessageBox.Show("客户端路径为空，或不是客户端安装目录（路径中应含有" + UC_GlobalInfos.clientFlag + "）！", Text);
                return;
            }
            // This fails when no database folder can be resolved from the chosen path.
            if (!service.InitPathInfos(clientPath))
            {
                MessageBox.Show("在客户端目录下未找到" + UC_GlobalInfos.dbDir + "目录：" + clientPath, Text);
                return;
            }
            BindList(cmbUsers, service.getClientUserInfos());
        }

        private void cmbUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast gives null when no item is selected, and the book list is then emptied
            // instead of queried.
            string userId = cmbUsers.SelectedValue as string;
            BindList(lstBooks, userId == null ? new Dictionary<string, string>() : service.getClientBookInfos(userId));
        }

        /// <summary>
        /// 列表显示字典的值，保留字典的键
        /// </summary>
        private static void BindList(ListControl list, Dictionary<string, string> items)
        {
            // DataSource is cleared before the member names change, so the new names apply to the
            // new list. A ListControl needs an IList, so the dictionary is copied into a list of
            // pairs. For example, the pair {"1", "张老师"} shows 张老师 and gives SelectedValue "1".
            list.DataSource = null;
            list.DisplayMember = "Value";
            list.ValueMember = "Key";
            list.DataSource = new List<KeyValuePair<string, string>>(items);
        }

        private void btnPackagePath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "请选择资源包保存路径";
                // The browser opens at the current package folder.
                dialog.SelectedPath = txtPackagePath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtPackagePath.Text = dialog.SelectedPath;
                }
            }
        }

        private void btnPackage_Click(object sender, EventArgs e)
        {
            string userId = cmbUsers.SelectedValue as string;
            string bookId = lstBooks.SelectedValue as string;
            string packagePath = txtPackagePath.Text.Trim();
            string packageName = txtPackageName.Text.Trim();
            if (userId == null || bookId == null || packageName.Length == 0)
            {
                MessageBox.Show("请选择用户、书籍，并填写资源包名称！", Text);
                return;
            }
            // Must run before PackageBookResource, which writes to the folder and name recorded
            // here.
            service.setResPathName(packagePath, packageName);
            // Used only for the message. For example, folder "out" and name "语文一上" give
            // out\res\语文一上.res, the layout the tests open.
            string resFile = Path.Combine(packagePath, UC_GlobalInfos.pResDir, packageName + UC_GlobalInfos.packageExt);
            if (service.PackageBookResource(userId, bookId))
            {
                MessageBox.Show("打包成功：" + resFile, Text);
            }
            else
            {
                MessageBox.Show("打包失败：" + resFile, Text);
            }
        }
    }
}
