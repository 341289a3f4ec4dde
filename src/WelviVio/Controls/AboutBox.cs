/*
 * Shows an About dialog with the product name, build and edition. For some product kinds it also
 * shows two loading choices as checkboxes. AboutBox_Load fills the controls from Product and
 * IniHelper, then collapses the form so the rich text panel stays hidden until the toggle button
 * expands it. The OK button either closes the dialog or starts a helper executable while a process
 * environment variable is briefly redirected. On closing, both checkbox states are saved through
 * Product, and an unchecked first option starts a thread that copies add-in files into platform
 * folders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using WelviVio.LIB;
using WelviVio.LIB.Properties;

namespace WelviVio.Controls
{
    public class AboutBox : Form
    {
        Size originalSize = new Size(0, 0);
        /// <summary>
        /// Outer form size, read in the constructor after the designer layout. SetSizeNoRtf and
        /// ShowInfo use its height as the expanded height.
        /// </summary>
        Size bannerSize = new Size(0, 0);

        private System.ComponentModel.IContainer components = null;
        private TextBox textBoxVersion;
        private ComboBox textBoxLeyBand;
        private Label label1;
        private TextBox textBoxDescription;
        private TextBox textBoxCopyright;
        private LinkLabel LinkToHome;
        private TextBox textBoxCurrentV;
        private Button buttonPackageHelper;
        private Button buttonOK;
        private PictureBox pictureBox1;
        private RichTextBox rich_Info;
        private CheckBox cb_StartingAtTheSameTime;
        private CheckBox cb_JustStarting;
        private Button btnChangeThePlatform;
        private Button buttonC;

        public AboutBox()
        {
            InitializeComponent();
            textBoxCurrentV.Visible = false;
            rich_Info.Visible = false;

            // These reads must follow InitializeComponent so that they pick up the designer sizes
            // rather than the zero defaults.
            originalSize = rich_Info.Size;
            bannerSize = Size;
            Icon = WelviVio.LIB.Resource.WelviVioIcon;
        }

        /// <summary>
        /// Reads the Config section of the default config file under a decrypted key, with
        /// "Default" as the fallback. If the value contains a second decrypted string, the result
        /// is "Free Edition"; otherwise it is "Standard Edition". AboutBox_Load uses the result as
        /// the first combo item.
        /// </summary>
        private string IsTrialt()
        {
            if (IniHelper.GetSetting("Config", IniHelper.encrypt.DecryptEx("OBgmXFRISA=="), Product.DefaultConfigFile, "Default").Contains(IniHelper.encrypt.DecryptEx("XCEjNTAkND4qexo=")))
            {
                return "Free Edition";
            }

            return "Standard Edition";
        }


        private void AboutBox_Load(object sender, EventArgs e)
        {
            textBoxVersion.Text = Product.GetSoftWareName() + "\r\n版本 " + Product.GetSoftWareBuildVer();

            // Both checkboxes start hidden. Only the branches below that fill them call
            // ShowLoadingChoices(true), so tunnel, PC and unmatched products keep them hidden.
            ShowLoadingChoices(false);

            // The chain stops at the first true check, so a product for which several checks hold
            // gets the earliest branch's texts and visibility.
            if (Product.IsArchitecture())
            {  
                cb_StartingAtTheSameTime.Checked= Product.BeStartingAtTheSameTime();
                cb_JustStarting.Checked = Product.BeJustStarting();
                cb_StartingAtTheSameTime.Text = @"   立即后台检测并加载,还能体验最新快班和研发中英文版本.(推荐).";
                cb_JustStarting.Text = @"   后台检测并加载,快班和研发中英文版本,将耗费等待开机50%时间.";
                ShowLoadingChoices(true);
            }
            else if (Product.IsTunnel() || Product.IsPC())
            {
            }
            else if (Product.IsDec())
            {
                cb_StartingAtTheSameTime.Checked = Product.BeStartingAtTheSameTime();
                cb_JustStarting.Checked = Product.BeJustStarting();
                cb_StartingAtTheSameTime.Text = @"   立即后台检测并加载,Revit2016及以下支持,即将升级到1.16.";
                cb_JustStarting.Text = @"   立即后台检测并加载,Revit2018及以上支持,即将升级到1.18.";
                ShowLoadingChoices(true);
            }
            else if (Product.IsEDD())
            {
                cb_StartingAtTheSameTime.Checked = Product.BeStartingAtTheSameTime();
                cb_JustStarting.Checked = Product.BeJustStarting();
                cb_StartingAtTheSameTime.Text = @"   立即后台检测并加载,Revit2016及以下支持,即将升级到1.16.";
                cb_JustStarting.Text = @"   立即后台检测并加载,Revit2018及以上支持,即将升级到1.18.";
                ShowLoadingChoices(true);
            }
            else if (Product.IsMEI())
            {
                cb_StartingAtTheSameTime.Checked = Product.BeStartingAtTheSameTime();
                cb_JustStarting.Checked = Product.BeJustStarting();
                cb_StartingAtTheSameTime.Text = @"   立即后台检测并加载,Revit2016及以下支持,即将升级到1.16.";
                cb_JustStarting.Text = @"   立即后台检测并加载,Revit2018及以上支持,即将升级到1.18.";
                ShowLoadingChoices(true);
            }
            else if (Product.IsMEIPRO())
            {
                cb_StartingAtTheSameTime.Checked = Product.BeStartingAtTheSameTime();
                cb_JustStarting.Checked = Product.BeJustStarting();
                cb_StartingAtTheSameTime.Text = @"   立即后台检测并加载,Revit2016及以下支持,即将升级到1.16.";
                cb_JustStarting.Text = @"   立即后台检测并加载,Revit2018及以上支持,即将升级到1.18.";
                ShowLoadingChoices(true);
                // MEIPRO also hides the edition label and combo. The combo is still filled below
                // but is not seen.
                label1.Visible = false;
                textBoxLeyBand.Visible = false;
            }
            else if (!Product.IsFamliyLeader() && Product.IsRME())
            {
                cb_StartingAtTheSameTime.Checked = Product.BeStartingAtTheSameTime();
                cb_JustStarting.Checked = Product.BeJustStarting();
                cb_StartingAtTheSameTime.Text = @"   立即后台检测并加载,Revit2016及以下支持,即将升级到1.16.";
                cb_JustStarting.Text = @"   立即后台检测并加载,Revit2018及以上支持,即将升级到1.18.";
                ShowLoadingChoices(true);
            }


            pictureBox1.BackgroundImage = Resources.HYRegister;
            pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            string softwareTypeT = IsTrialt();
            string softwareTypeF = "Licensed Edition";
            // The three designer items are replaced. The combo is a disabled DropDownList, so
            // assigning Text below selects whichever of these two items matches.
            textBoxLeyBand.Items.Clear();
            textBoxLeyBand.Items.Add(softwareTypeT);
            textBoxLeyBand.Items.Add(softwareTypeF);
            // Type 1 takes the trial path. Any other value selects the licensed item, and
            // textBoxCurrentV stays hidden as the constructor left it.
            int type = Product.GetSoftWareType();
            if (1 == type)
            {
                textBoxLeyBand.Text = softwareTypeT;

                int eType = Product.GetTrialExpirationType();
                // For MEI no remaining-trial text is shown; the platform button appears instead.
                if (Product.IsMEI())
                {
                    textBoxCurrentV.Visible = false;
                    btnChangeThePlatform.Visible = true;
                }
                else
                {
                    // Expiration type 1 reports remaining days; any other type reports remaining
                    // runs.
                    if (1 == eType)
                    {
                        textBoxCurrentV.Text = string.Format("从今天开始还有 {0} 天到期! (300次运行)", Product.GetTrialExecutionDays());
                    }
                    else
                    {
                        textBoxCurrentV.Text = string.Format("还有 {0} 次运行! (365天)", Product.GetTrialExecutionCounter());
                    }

                    textBoxCurrentV.Visible = true;
                    btnChangeThePlatform.Visible = false;
                }
            }
            else
            {
                textBoxLeyBand.Text = softwareTypeF;
            }

            buttonPackageHelper.Text = "";
            buttonPackageHelper.Image = Resources.ArrowDown16;
            rich_Info.Visible = false;
            // The text is loaded while the panel is hidden, so expanding it later only has to
            // change visibility and height.
            rich_Info.Text = IniP();
            CenterToParent();

            // Collapsing after CenterToParent keeps the top edge where centering for the full
            // height placed it.
            SetSizeNoRtf();
        }

        private void ShowLoadingChoices(bool visible)
        {
            cb_StartingAtTheSameTime.Visible = visible;
            cb_JustStarting.Visible = visible;
        }

        /// <summary>
        /// Collapsed height is the expanded height minus the rich box height of 193. For example, a
        /// full height of 529 becomes 336, which cuts off the strip below the button row.
        /// </summary>
        private void SetSizeNoRtf()
        {
            this.Height = bannerSize.Height - rich_Info.Size.Height;
            buttonPackageHelper.Text = "";
            buttonPackageHelper.Image = Resources.ArrowDown16;
            rich_Info.Visible = false;
        }

        /// <summary>
        /// Toggles between the collapsed and expanded heights, using the panel's visibility as the
        /// current state.
        /// </summary>
        private void ShowInfo(object sender, EventArgs e)
        {
            if (rich_Info.Visible)
            {
                SetSizeNoRtf();
            }
            else
            {
                this.Height = bannerSize.Height;
                buttonPackageHelper.Text = "";
                buttonPackageHelper.Image = Resources.ArrowDown16;
                rich_Info.Visible = true;
            }
        }

        private void LinkToHome_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkToHome.LinkVisited = true;
            // On .NET Framework, Process.Start with a plain string goes through the shell, so the
            // URL opens in the default handler.
            System.Diagnostics.Process.Start(Product.GetHomePageURL());
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Because buttonOK has DialogResult.Cancel, a dialog shown with ShowDialog also closes
            // after this handler in the first branch.
            if (!cb_StartingAtTheSameTime.Checked)
            {
              
                // InitEnvironment must run first. It stores the current value in environmentpath,
                // and ResetEnvironment writes that value back once the helper has started. Both
                // calls change only this process's environment, which the helper inherits.
                InitEnvironment();
                // Both try blocks swallow failures, so ResetEnvironment below is reached even if
                // building the start info or starting the process throws.
                try
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.UseShellExecute = true;
                    info.WorkingDirectory = Environment.CurrentDirectory;
                    // Concatenated rather than combined, so InstallLocation must not end with a
                    // separator.
                    info.FileName = Product.InstallLocation + @"\HTqVIFlpNSdzaxMcofKD.exe";

                    info.Arguments = IniHelper.encrypt.DecryptEx("PAUhISwECgtWYC8ED0gnWlBO");
                    try
                    {
                        Process.Start(info);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
                ResetEnvironment();
             }
            else
            {
                Close();
            }

         
        }

        /// <summary>
        /// Shared between InitEnvironment and ResetEnvironment. A second InitEnvironment call
        /// before a reset would overwrite the saved value with the redirected path.
        /// </summary>
        private static string environmentpath = string.Empty;

        /// <summary>
        /// Saves the process-level variable, then points it at the Dynamo resources folder under
        /// Product.BinLocation.
        /// </summary>
        public static void InitEnvironment()
        {
            environmentpath = System.Environment.GetEnvironmentVariable(IniHelper.encrypt.DecryptEx("JDkUCTQfISgIHjUZJTIjJg=="), EnvironmentVariableTarget.Process);


            // Built by plain concatenation, so the separators must come from BinLocation and from
            // the decrypted middle segment.
            string dynamoPath = Product.BinLocation + IniHelper.encrypt.DecryptEx("fxUnFlU=") + @"Resources\Dynamo";

            System.Environment.SetEnvironmentVariable(IniHelper.encrypt.DecryptEx("JDkUCTQfISgIHjUZJTIjJg=="), dynamoPath, EnvironmentVariableTarget.Process);


        }

        /// <summary>
        /// The "runas" verb with shell execute asks Windows for elevation. Returns true when a
        /// Process object comes back. Returns false when starting throws, for example when the
        /// elevation prompt is declined, or when Process.Start returns null.
        /// </summary>
        public bool RunAsAdmin(string strFilename)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.UseShellExecute = true;
            info.WorkingDirectory = Environment.CurrentDirectory;
            info.FileName = strFilename;
            info.Verb = "runas";
            Process myProcess = null;
            try
            {
                myProcess = Process.Start(info);
            }
            catch
            {
                myProcess = null;
            }

            if (myProcess != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// If the variable was unset before InitEnvironment, the saved value is null, and setting
        /// null removes the variable again.
        /// </summary>
        public static void ResetEnvironment()
        {
            System.Environment.SetEnvironmentVariable(IniHelper.encrypt.DecryptEx("JDkUCTQfISgIHjUZJTIjJg=="), environmentpath, EnvironmentVariableTarget.Process);
        }

        /// <summary>
        /// Reads from the user config file. GetDefConfig below is the same lookup against the
        /// default config file.
        /// </summary>
        private static string GetConfig(string section, string field, string defValue = "")
        {
            return IniHelper.GetSetting(section, field, Product.ConfigFile, defValue);
        }

        private static string GetDefConfig(string section, string field, string defValue = "")
        {
            return IniHelper.GetSetting(section, field, Product.DefaultConfigFile, defValue);
        }

        private string IniP() 
        {
            // The file name is decrypted and placed under DataLocation.
            string path = Path.Combine(Product.DataLocation, IniHelper.encrypt.DecryptEx("6YWJ572u6YCf5bqm6K+05piO5paH57G7"));
            // Uses Encoding.Default for decoding. A missing file makes the StreamReader throw, and
            // that exception leaves AboutBox_Load.
            StreamReader sr = new StreamReader(path,Encoding.Default);
            string str = sr.ReadToEnd();
            sr.Close();
            return str;
        }

        private void AboutBox_FormClosing(object sender, FormClosingEventArgs e)
        { 
            // Both choices are saved before any copying starts, whichever branch runs.
            bool beJust = cb_JustStarting.Checked;
            bool beStart = cb_StartingAtTheSameTime.Checked;
            Product.SaveJustStarting(beJust);
            Product.SaveStartingAtTheSameTime(beStart);
            if (!beStart)
            {
                // A new thread is a foreground thread by default, so the process stays alive until
                // CopySolution finishes even after the form is gone.
                Thread thread = new Thread(new ThreadStart(CopySolution));
                if (thread.ThreadState != (System.Threading.ThreadState.Running))
                {
                    thread.Start(); 
                }
            }
            else
            {
                Product.CopySpecAddInFile();
            }
        }

        private void CopySolution()
        {
            // Only these five product kinds copy files; for the others the thread ends at once.
            if (Product.IsArchitecture() || Product.IsRME() || Product.IsMEI() || Product.IsMEIPRO() || Product.IsEDD())
            {
                List<string> source = Enumerable.ToList(Product.GetSourceAddInFile(true));

                if (source != null)
                {
                    List<string> addInFilesFolders = Product.GetPlatformAllAddInFolders();
                    if (addInFilesFolders != null && addInFilesFolders.Count > 0)
                    {
                        foreach (var groupFolder in addInFilesFolders)
                        {
                            // Called once per folder from GetPlatformAllAddInFolders, with the
                            // same source list and flag each time.
                            Product.GetOrDelAddinFile(groupFolder, source, true);
                        }
                    }
                }
            }
            
        }

        private void btnChangeThePlatform_Click(object sender, EventArgs e)
        {

        }

        //检查.
        private void buttonC_Click(object sender, EventArgs e)
        { 
            try
            {
                // The main window handle of the current process is passed so that the update
                // routine can parent its UI.
                IntPtr hwnd = Process.GetCurrentProcess().MainWindowHandle;
                Trace.WriteLine("检查更新3");
                bool beUpdate = WelviVio.Public.Encrypt.Program.OnUpdate(hwnd);
                Trace.WriteLine("检查更新3" + beUpdate);
                 if(!beUpdate)
                {
                    Trace.WriteLine("检查更新完毕2" + beUpdate);
                    HYMessageBox.Information(WelviVio.Public.Encrypt.Program.GetUpdateLastError());
                }
            }
            catch
            {
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 404x490 client area, with the button row at y=255 and rich_Info
        /// filling the strip from y=285, 193 high. AboutBox_Load overwrites the combo items, the
        /// checkbox texts and some visibility set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
            this.textBoxVersion = new TextBox();
            this.textBoxLeyBand = new ComboBox();
            this.label1 = new Label();
            this.textBoxDescription = new TextBox();
            this.textBoxCopyright = new TextBox();
            this.LinkToHome = new LinkLabel();
            this.textBoxCurrentV = new TextBox();
            this.buttonPackageHelper = new Button();
            this.buttonOK = new Button();
            this.pictureBox1 = new PictureBox();
            this.rich_Info = new RichTextBox();
            this.cb_StartingAtTheSameTime = new CheckBox();
            this.cb_JustStarting = new CheckBox();
            this.btnChangeThePlatform = new Button();
            this.buttonC = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxVersion
            // 
            this.textBoxVersion.BackColor = SystemColors.Control;
            this.textBoxVersion.BorderStyle = BorderStyle.None;
            this.textBoxVersion.Font = new Font(SystemFonts.DefaultFont.FontFamily, 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.textBoxVersion.ForeColor = SystemColors.Highlight;
            this.textBoxVersion.Location = new Point(153, 14);
            this.textBoxVersion.Name = "textBoxVersion";
            this.textBoxVersion.ReadOnly = true;
            this.textBoxVersion.Size = new Size(239, 14);
            this.textBoxVersion.TabIndex = 2;
            this.textBoxVersion.Text = "";
            // 
            // textBoxLeyBand
            // 
            this.textBoxLeyBand.DropDownStyle = ComboBoxStyle.DropDownList;
            this.textBoxLeyBand.Enabled = false;
            this.textBoxLeyBand.FormattingEnabled = true;
            this.textBoxLeyBand.Items.AddRange(new object[] {
            "Standard Edition",
            "Trial Edition",
            "Network Edition"});
            this.textBoxLeyBand.Location = new Point(241, 37);
            this.textBoxLeyBand.Name = "textBoxLeyBand";
            this.textBoxLeyBand.Size = new Size(132, 20);
            this.textBoxLeyBand.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(153, 40);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Edition:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.BackColor = SystemColors.Control;
            this.textBoxDescription.BorderStyle = BorderStyle.None;
            this.textBoxDescription.Location = new Point(155, 95);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new Size(239, 14);
            this.textBoxDescription.TabIndex = 5;
            this.textBoxDescription.Text = "";
            // 
            // textBoxCopyright
            // 
            this.textBoxCopyright.BackColor = SystemColors.Control;
            this.textBoxCopyright.BorderStyle = BorderStyle.None;
            this.textBoxCopyright.Location = new Point(155, 124);
            this.textBoxCopyright.Name = "textBoxCopyright";
            this.textBoxCopyright.ReadOnly = true;
            this.textBoxCopyright.Size = new Size(239, 14);
            this.textBoxCopyright.TabIndex = 6;
            this.textBoxCopyright.Text = "";
            // 
            // LinkToHome
            // 
            this.LinkToHome.AutoSize = true;
            this.LinkToHome.Location = new Point(155, 153);
            this.LinkToHome.Name = "LinkToHome";
            this.LinkToHome.Size = new Size(89, 12);
            this.LinkToHome.TabIndex = 7;
            this.LinkToHome.TabStop = true;
            this.LinkToHome.Text = "Home page";
            this.LinkToHome.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkToHome_LinkClicked);
            // 
            // textBoxCurrentV
            // 
            this.textBoxCurrentV.BackColor = SystemColors.Control;
            this.textBoxCurrentV.Location = new Point(155, 63);
            this.textBoxCurrentV.Name = "textBoxCurrentV";
            this.textBoxCurrentV.ReadOnly = true;
            this.textBoxCurrentV.Size = new Size(218, 21);
            this.textBoxCurrentV.TabIndex = 10;
            // 
            // buttonPackageHelper
            // 
            this.buttonPackageHelper.ImageAlign = ContentAlignment.MiddleRight;
            this.buttonPackageHelper.Location = new Point(56, 255);
            this.buttonPackageHelper.Name = "buttonPackageHelper";
            this.buttonPackageHelper.Size = new Size(74, 23);
            this.buttonPackageHelper.TabIndex = 1;
            this.buttonPackageHelper.Text = "";
            this.buttonPackageHelper.TextAlign = ContentAlignment.MiddleLeft;
            this.buttonPackageHelper.UseVisualStyleBackColor = true;
            this.buttonPackageHelper.Visible = false;
            this.buttonPackageHelper.Click += new EventHandler(this.ShowInfo);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.Cancel;
            this.buttonOK.Location = new Point(316, 255);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(12, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(127, 265);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // rich_Info
            // 
            this.rich_Info.BorderStyle = BorderStyle.FixedSingle;
            this.rich_Info.Location = new Point(13, 285);
            this.rich_Info.Name = "rich_Info";
            this.rich_Info.ReadOnly = true;
            this.rich_Info.Size = new Size(379, 193);
            this.rich_Info.TabIndex = 11;
            this.rich_Info.Text = "";
            this.rich_Info.WordWrap = false;
            // 
            // cb_StartingAtTheSameTime
            // 
            this.cb_StartingAtTheSameTime.AutoSize = true;
            this.cb_StartingAtTheSameTime.Checked = true;
            this.cb_StartingAtTheSameTime.CheckState = CheckState.Checked;
            this.cb_StartingAtTheSameTime.Location = new Point(155, 189);
            this.cb_StartingAtTheSameTime.Name = "cb_StartingAtTheSameTime";
            this.cb_StartingAtTheSameTime.Size = new Size(210, 16);
            this.cb_StartingAtTheSameTime.TabIndex = 12;
            this.cb_StartingAtTheSameTime.Text = @"   立即后台检测并加载,Revit2016及以下支持,即将升级到1.16.";
            this.cb_StartingAtTheSameTime.UseVisualStyleBackColor = true;
            // 
            // cb_JustStarting
            // 
            this.cb_JustStarting.AutoSize = true;
            this.cb_JustStarting.Location = new Point(155, 216);
            this.cb_JustStarting.Name = "cb_JustStarting";
            this.cb_JustStarting.Size = new Size(198, 16);
            this.cb_JustStarting.TabIndex = 13;
            this.cb_JustStarting.Text = "";
            this.cb_JustStarting.UseVisualStyleBackColor = true;
            // 
            // btnChangeThePlatform
            // 
            this.btnChangeThePlatform.ImageAlign = ContentAlignment.MiddleRight;
            this.btnChangeThePlatform.Location = new Point(147, 255);
            this.btnChangeThePlatform.Name = "btnChangeThePlatform";
            this.btnChangeThePlatform.Size = new Size(74, 23);
            this.btnChangeThePlatform.TabIndex = 14;
            this.btnChangeThePlatform.Text = "Change platform";
            this.btnChangeThePlatform.TextAlign = ContentAlignment.MiddleLeft;
            this.btnChangeThePlatform.UseVisualStyleBackColor = true;
            this.btnChangeThePlatform.Visible = false;
            this.btnChangeThePlatform.Click += new EventHandler(this.btnChangeThePlatform_Click);
            // 
            // buttonC
            // 
            this.buttonC.Location = new Point(231, 255);
            this.buttonC.Name = "buttonC";
            this.buttonC.Size = new Size(75, 23);
            this.buttonC.TabIndex = 15;
            this.buttonC.Text = "Check for updates";
            this.buttonC.UseVisualStyleBackColor = true;
            this.buttonC.Visible = false;
            this.buttonC.Click += new EventHandler(this.buttonC_Click);
            // 
            // AboutBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new Size(404, 490);
            this.Controls.Add(this.textBoxCurrentV);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxLeyBand);
            this.Controls.Add(this.buttonC);
            this.Controls.Add(this.buttonPackageHelper);
            this.Controls.Add(this.btnChangeThePlatform);
            this.Controls.Add(this.cb_JustStarting);
            this.Controls.Add(this.cb_StartingAtTheSameTime);
            this.Controls.Add(this.rich_Info);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.LinkToHome);
            this.Controls.Add(this.textBoxCopyright);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.textBoxVersion);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.FormClosing += new FormClosingEventHandler(this.AboutBox_FormClosing);
            this.Load += new EventHandler(this.AboutBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
