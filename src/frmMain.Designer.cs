namespace ResourcePackage
{
    partial class frmMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblClientPath = new System.Windows.Forms.Label();
            this.txtClientPath = new System.Windows.Forms.TextBox();
            this.btnClientPath = new System.Windows.Forms.Button();
            this.lblUser = new System.Windows.Forms.Label();
            this.cmbUsers = new System.Windows.Forms.ComboBox();
            this.lblBook = new System.Windows.Forms.Label();
            this.lstBooks = new System.Windows.Forms.ListBox();
            this.lblPackagePath = new System.Windows.Forms.Label();
            this.txtPackagePath = new System.Windows.Forms.TextBox();
            this.btnPackagePath = new System.Windows.Forms.Button();
            this.lblPackageName = new System.Windows.Forms.Label();
            this.txtPackageName = new System.Windows.Forms.TextBox();
            this.btnPackage = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblClientPath
            // 
            this.lblClientPath.AutoSize = true;
            this.lblClientPath.Location = new System.Drawing.Point(12, 15);
            this.lblClientPath.Name = "lblClientPath";
            this.lblClientPath.Text = "客户端目录：";
            // 
            // txtClientPath
            // 
            this.txtClientPath.Location = new System.Drawing.Point(100, 12);
            this.txtClientPath.Name = "txtClientPath";
            this.txtClientPath.Size = new System.Drawing.Size(320, 21);
            this.txtClientPath.TabIndex = 0;
            this.txtClientPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtClientPath_KeyDown);
            // 
            // btnClientPath
            // 
            this.btnClientPath.Location = new System.Drawing.Point(430, 10);
            this.btnClientPath.Name = "btnClientPath";
            this.btnClientPath.Size = new System.Drawing.Size(75, 23);
            this.btnClientPath.TabIndex = 1;
            this.btnClientPath.Text = "浏览...";
            this.btnClientPath.Click += new System.EventHandler(this.btnClientPath_Click);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(12, 48);
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "用户：";
            // 
            // cmbUsers
            // 
            this.cmbUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsers.Location = new System.Drawing.Point(100, 45);
            this.cmbUsers.Name = "cmbUsers";
            this.cmbUsers.Size = new System.Drawing.Size(320, 20);
            this.cmbUsers.TabIndex = 2;
            this.cmbUsers.SelectedIndexChanged += new System.EventHandler(this.cmbUsers_SelectedIndexChanged);
            // 
            // lblBook
            // 
            this.lblBook.AutoSize = true;
            this.lblBook.Location = new System.Drawing.Point(12, 80);
            this.lblBook.Name = "lblBook";
            this.lblBook.Text = "书籍：";
            // 
            // lstBooks
            // 
            this.lstBooks.Location = new System.Drawing.Point(100, 78);
            this.lstBooks.Name = "lstBooks";
            this.lstBooks.Size = new System.Drawing.Size(320, 120);
            this.lstBooks.TabIndex = 3;
            // 
            // lblPackagePath
            // 
            this.lblPackagePath.AutoSize = true;
            this.lblPackagePath.Location = new System.Drawing.Point(12, 215);
            this.lblPackagePath.Name = "lblPackagePath";
            this.lblPackagePath.Text = "资源包路径：";
            // 
            // txtPackagePath
            // 
            this.txtPackagePath.Location = new System.Drawing.Point(100, 212);
            this.txtPackagePath.Name = "txtPackagePath";
            this.txtPackagePath.Size = new System.Drawing.Size(320, 21);
            this.txtPackagePath.TabIndex = 4;
            // 
            // btnPackagePath
            // 
            this.btnPackagePath.Location = new System.Drawing.Point(430, 210);
            this.btnPackagePath.Name = "btnPackagePath";
            this.btnPackagePath.Size = new System.Drawing.Size(75, 23);
            this.btnPackagePath.TabIndex = 5;
            this.btnPackagePath.Text = "浏览...";
            this.btnPackagePath.Click += new System.EventHandler(this.btnPackagePath_Click);
            // 
            // lblPackageName
            // 
            this.lblPackageName.AutoSize = true;
            this.lblPackageName.Location = new System.Drawing.Point(12, 248);
            this.lblPackageName.Name = "lblPackageName";
            this.lblPackageName.Text = "资源包名称：";
            // 
            // txtPackageName
            // 
            this.txtPackageName.Location = new System.Drawing.Point(100, 245);
            this.txtPackageName.Name = "txtPackageName";
            this.txtPackageName.Size = new System.Drawing.Size(320, 21);
            this.txtPackageName.TabIndex = 6;
            // 
            // btnPackage
            // 
            this.btnPackage.Location = new System.Drawing.Point(430, 243);
            this.btnPackage.Name = "btnPackage";
            this.btnPackage.Size = new System.Drawing.Size(75, 23);
            this.btnPackage.TabIndex = 7;
            this.btnPackage.Text = "打包";
            this.btnPackage.Click += new System.EventHandler(this.btnPackage_Click);
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(520, 285);
            this.Controls.Add(this.lblClientPath);
            this.Controls.Add(this.txtClientPath);
            this.Controls.Add(this.btnClientPath);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.cmbUsers);
            this.Controls.Add(this.lblBook);
            this.Controls.Add(this.lstBooks);
            this.Controls.Add(this.lblPackagePath);
            this.Controls.Add(this.txtPackagePath);
            this.Controls.Add(this.btnPackagePath);
            this.Controls.Add(this.lblPackageName);
            this.Controls.Add(this.txtPackageName);
            this.Controls.Add(this.btnPackage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "书籍资源打包";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblClientPath;
        private System.Windows.Forms.TextBox txtClientPath;
        private System.Windows.Forms.Button btnClientPath;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.ComboBox cmbUsers;
        private System.Windows.Forms.Label lblBook;
        private System.Windows.Forms.ListBox lstBooks;
        private System.Windows.Forms.Label lblPackagePath;
        private System.Windows.Forms.TextBox txtPackagePath;
        private System.Windows.Forms.Button btnPackagePath;
        private System.Windows.Forms.Label lblPackageName;
        private System.Windows.Forms.TextBox txtPackageName;
        private System.Windows.Forms.Button btnPackage;
    }
}
