namespace ExamplePublisherClient
{
    partial class PublisherView
    {
        private System.ComponentModel.IContainer? components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            AuthSelectButton = new Button();
            AuthGroup = new GroupBox();
            AuthJpkiButton = new Button();
            AuthFidoButton = new Button();
            AuthHpkiButton = new Button();
            SecondaryCertIdText = new TextBox();
            SecondaryCertIdLabel = new Label();
            TokenGroup = new GroupBox();
            ValiationTokenButton = new Button();
            ExpiredTimeText = new Label();
            TokenText = new TextBox();
            LogoutButton = new Button();
            TokenLabel = new Label();
            ExpiredTimeLabel = new Label();
            ClientAdapterUriText = new TextBox();
            ClinetAdapterUriLabel = new Label();
            ValidateSignLable = new Label();
            label5 = new Label();
            ValifySignButton = new Button();
            PrescriptionSignButton = new Button();
            PrescriptionCsvText = new TextBox();
            SignServerUriLabel = new Label();
            SignServerUriText = new TextBox();
            PrescribePanel = new Panel();
            PrescriptionNoTokenCheck = new CheckBox();
            PrescritionXmlLaunchCheck = new CheckBox();
            PickPrescriptionButton = new Button();
            DispensePanel = new Panel();
            UnspecifiedPrescriptionCheck = new CheckBox();
            PickDispensingData = new Button();
            DispensingNoTokenCheck = new CheckBox();
            DispensingXmlLaunchCheck = new CheckBox();
            SelectPrescriptionXmlPathButton = new Button();
            PrescriptionPathText = new TextBox();
            DispensingSignButton = new Button();
            PrescriptionPathLabel = new Label();
            DispensingCsvLabel = new Label();
            DispensingCsvText = new TextBox();
            ValidateSignPanel = new Panel();
            button3 = new Button();
            button2 = new Button();
            button1 = new Button();
            VerifyXsdButton = new Button();
            NotifyCloseButton = new Button();
            AuthLabel = new Label();
            label10 = new Label();
            TopPanel = new Panel();
            SignAPIUriLabel = new Label();
            SignAPIUriText = new TextBox();
            AuthPanel = new Panel();
            SignPanel = new Panel();
            DocumentPanel = new Panel();
            SelectDocumentPathButton = new Button();
            DocumentPathText = new TextBox();
            label1 = new Label();
            DocumentNoTokenCheck = new CheckBox();
            DocumentXmlLaunchCheck = new CheckBox();
            PickDocumentButton = new Button();
            DocumentSignButton = new Button();
            AuthGroup.SuspendLayout();
            TokenGroup.SuspendLayout();
            PrescribePanel.SuspendLayout();
            DispensePanel.SuspendLayout();
            ValidateSignPanel.SuspendLayout();
            TopPanel.SuspendLayout();
            AuthPanel.SuspendLayout();
            SignPanel.SuspendLayout();
            DocumentPanel.SuspendLayout();
            SuspendLayout();
            // 
            // AuthSelectButton
            // 
            AuthSelectButton.Location = new Point(23, 28);
            AuthSelectButton.Name = "AuthSelectButton";
            AuthSelectButton.Size = new Size(159, 44);
            AuthSelectButton.TabIndex = 0;
            AuthSelectButton.Text = "選択画面";
            AuthSelectButton.UseVisualStyleBackColor = true;
            AuthSelectButton.Click += AuthSelectButton_Click;
            // 
            // AuthGroup
            // 
            AuthGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AuthGroup.Controls.Add(AuthJpkiButton);
            AuthGroup.Controls.Add(AuthFidoButton);
            AuthGroup.Controls.Add(AuthHpkiButton);
            AuthGroup.Controls.Add(AuthSelectButton);
            AuthGroup.Location = new Point(25, 30);
            AuthGroup.Name = "AuthGroup";
            AuthGroup.Size = new Size(757, 85);
            AuthGroup.TabIndex = 1;
            AuthGroup.TabStop = false;
            AuthGroup.Text = "認証呼び出し";
            // 
            // AuthJpkiButton
            // 
            AuthJpkiButton.Location = new Point(393, 28);
            AuthJpkiButton.Name = "AuthJpkiButton";
            AuthJpkiButton.Size = new Size(159, 44);
            AuthJpkiButton.TabIndex = 2;
            AuthJpkiButton.Text = "JPKI認証";
            AuthJpkiButton.UseVisualStyleBackColor = true;
            AuthJpkiButton.Click += AuthJpkiButton_Click;
            // 
            // AuthFidoButton
            // 
            AuthFidoButton.Location = new Point(573, 28);
            AuthFidoButton.Name = "AuthFidoButton";
            AuthFidoButton.Size = new Size(159, 44);
            AuthFidoButton.TabIndex = 1;
            AuthFidoButton.Text = "FIDO認証";
            AuthFidoButton.UseVisualStyleBackColor = true;
            AuthFidoButton.Click += AuthFidoButton_Click;
            // 
            // AuthHpkiButton
            // 
            AuthHpkiButton.Location = new Point(209, 28);
            AuthHpkiButton.Name = "AuthHpkiButton";
            AuthHpkiButton.Size = new Size(159, 44);
            AuthHpkiButton.TabIndex = 1;
            AuthHpkiButton.Text = "HPKI認証";
            AuthHpkiButton.UseVisualStyleBackColor = true;
            AuthHpkiButton.Click += AuthHpkiButton_Click;
            // 
            // SecondaryCertIdText
            // 
            SecondaryCertIdText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            SecondaryCertIdText.Location = new Point(174, 12);
            SecondaryCertIdText.Name = "SecondaryCertIdText";
            SecondaryCertIdText.ReadOnly = true;
            SecondaryCertIdText.Size = new Size(594, 29);
            SecondaryCertIdText.TabIndex = 0;
            // 
            // SecondaryCertIdLabel
            // 
            SecondaryCertIdLabel.AutoSize = true;
            SecondaryCertIdLabel.Location = new Point(46, 15);
            SecondaryCertIdLabel.Name = "SecondaryCertIdLabel";
            SecondaryCertIdLabel.Size = new Size(32, 21);
            SecondaryCertIdLabel.TabIndex = 3;
            SecondaryCertIdLabel.Text = "キー";
            // 
            // TokenGroup
            // 
            TokenGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TokenGroup.Controls.Add(ValiationTokenButton);
            TokenGroup.Controls.Add(ExpiredTimeText);
            TokenGroup.Controls.Add(TokenText);
            TokenGroup.Controls.Add(LogoutButton);
            TokenGroup.Controls.Add(TokenLabel);
            TokenGroup.Controls.Add(ExpiredTimeLabel);
            TokenGroup.Location = new Point(25, 120);
            TokenGroup.Name = "TokenGroup";
            TokenGroup.Size = new Size(757, 130);
            TokenGroup.TabIndex = 2;
            TokenGroup.TabStop = false;
            TokenGroup.Text = "トークン";
            // 
            // ValiationTokenButton
            // 
            ValiationTokenButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ValiationTokenButton.Location = new Point(414, 24);
            ValiationTokenButton.Name = "ValiationTokenButton";
            ValiationTokenButton.Size = new Size(149, 38);
            ValiationTokenButton.TabIndex = 0;
            ValiationTokenButton.Text = "有効性確認";
            ValiationTokenButton.UseVisualStyleBackColor = true;
            ValiationTokenButton.Click += ValiationTokenButton_Click;
            // 
            // ExpiredTimeText
            // 
            ExpiredTimeText.AutoSize = true;
            ExpiredTimeText.Location = new Point(132, 33);
            ExpiredTimeText.Name = "ExpiredTimeText";
            ExpiredTimeText.Size = new Size(74, 21);
            ExpiredTimeText.TabIndex = 4;
            ExpiredTimeText.Text = "有効期限";
            ExpiredTimeText.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // TokenText
            // 
            TokenText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TokenText.Location = new Point(130, 68);
            TokenText.Multiline = true;
            TokenText.Name = "TokenText";
            TokenText.ScrollBars = ScrollBars.Vertical;
            TokenText.Size = new Size(621, 56);
            TokenText.TabIndex = 2;
            // 
            // LogoutButton
            // 
            LogoutButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            LogoutButton.Location = new Point(592, 24);
            LogoutButton.Name = "LogoutButton";
            LogoutButton.Size = new Size(140, 38);
            LogoutButton.TabIndex = 1;
            LogoutButton.Text = "ログオフ";
            LogoutButton.UseVisualStyleBackColor = true;
            LogoutButton.Click += LogoutButton_Click;
            // 
            // TokenLabel
            // 
            TokenLabel.AutoSize = true;
            TokenLabel.Location = new Point(21, 68);
            TokenLabel.Name = "TokenLabel";
            TokenLabel.Size = new Size(55, 21);
            TokenLabel.TabIndex = 3;
            TokenLabel.Text = "トークン";
            TokenLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ExpiredTimeLabel
            // 
            ExpiredTimeLabel.AutoSize = true;
            ExpiredTimeLabel.Location = new Point(20, 33);
            ExpiredTimeLabel.Name = "ExpiredTimeLabel";
            ExpiredTimeLabel.Size = new Size(74, 21);
            ExpiredTimeLabel.TabIndex = 3;
            ExpiredTimeLabel.Text = "有効期限";
            ExpiredTimeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ClientAdapterUriText
            // 
            ClientAdapterUriText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ClientAdapterUriText.Location = new Point(174, 53);
            ClientAdapterUriText.Name = "ClientAdapterUriText";
            ClientAdapterUriText.Size = new Size(594, 29);
            ClientAdapterUriText.TabIndex = 1;
            // 
            // ClinetAdapterUriLabel
            // 
            ClinetAdapterUriLabel.AutoSize = true;
            ClinetAdapterUriLabel.Location = new Point(40, 56);
            ClinetAdapterUriLabel.Name = "ClinetAdapterUriLabel";
            ClinetAdapterUriLabel.Size = new Size(126, 21);
            ClinetAdapterUriLabel.TabIndex = 3;
            ClinetAdapterUriLabel.Text = "ClientAdapterUri";
            // 
            // ValidateSignLable
            // 
            ValidateSignLable.AutoSize = true;
            ValidateSignLable.Font = new Font("Yu Gothic UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            ValidateSignLable.Location = new Point(3, 7);
            ValidateSignLable.Name = "ValidateSignLable";
            ValidateSignLable.Size = new Size(90, 21);
            ValidateSignLable.TabIndex = 9;
            ValidateSignLable.Text = "処方箋検証";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(24, 8);
            label5.Name = "label5";
            label5.Size = new Size(77, 21);
            label5.TabIndex = 0;
            label5.Text = "処方データ";
            // 
            // ValifySignButton
            // 
            ValifySignButton.Location = new Point(234, 7);
            ValifySignButton.Name = "ValifySignButton";
            ValifySignButton.Size = new Size(82, 42);
            ValifySignButton.TabIndex = 1;
            ValifySignButton.Text = "ES";
            ValifySignButton.UseVisualStyleBackColor = true;
            ValifySignButton.Click += ValifyButton_Click;
            // 
            // PrescriptionSignButton
            // 
            PrescriptionSignButton.Location = new Point(135, 111);
            PrescriptionSignButton.Name = "PrescriptionSignButton";
            PrescriptionSignButton.Size = new Size(163, 44);
            PrescriptionSignButton.TabIndex = 2;
            PrescriptionSignButton.Text = "署名（処方指示）";
            PrescriptionSignButton.UseVisualStyleBackColor = true;
            PrescriptionSignButton.Click += PrescriptionSignButton_Click;
            // 
            // PrescriptionCsvText
            // 
            PrescriptionCsvText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PrescriptionCsvText.Location = new Point(134, 5);
            PrescriptionCsvText.Multiline = true;
            PrescriptionCsvText.Name = "PrescriptionCsvText";
            PrescriptionCsvText.ScrollBars = ScrollBars.Vertical;
            PrescriptionCsvText.Size = new Size(639, 102);
            PrescriptionCsvText.TabIndex = 1;
            // 
            // SignServerUriLabel
            // 
            SignServerUriLabel.AutoSize = true;
            SignServerUriLabel.Location = new Point(46, 97);
            SignServerUriLabel.Name = "SignServerUriLabel";
            SignServerUriLabel.Size = new Size(99, 21);
            SignServerUriLabel.TabIndex = 7;
            SignServerUriLabel.Text = "署名サーバUri";
            // 
            // SignServerUriText
            // 
            SignServerUriText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            SignServerUriText.Location = new Point(174, 94);
            SignServerUriText.Name = "SignServerUriText";
            SignServerUriText.Size = new Size(594, 29);
            SignServerUriText.TabIndex = 2;
            // 
            // PrescribePanel
            // 
            PrescribePanel.Controls.Add(PrescriptionNoTokenCheck);
            PrescribePanel.Controls.Add(PrescritionXmlLaunchCheck);
            PrescribePanel.Controls.Add(PickPrescriptionButton);
            PrescribePanel.Controls.Add(PrescriptionSignButton);
            PrescribePanel.Controls.Add(label5);
            PrescribePanel.Controls.Add(PrescriptionCsvText);
            PrescribePanel.Dock = DockStyle.Top;
            PrescribePanel.Location = new Point(13, 476);
            PrescribePanel.Name = "PrescribePanel";
            PrescribePanel.Size = new Size(785, 159);
            PrescribePanel.TabIndex = 3;
            // 
            // PrescriptionNoTokenCheck
            // 
            PrescriptionNoTokenCheck.AutoSize = true;
            PrescriptionNoTokenCheck.Location = new Point(332, 131);
            PrescriptionNoTokenCheck.Name = "PrescriptionNoTokenCheck";
            PrescriptionNoTokenCheck.Size = new Size(188, 25);
            PrescriptionNoTokenCheck.TabIndex = 3;
            PrescriptionNoTokenCheck.Text = "トークンチェックを行わない";
            PrescriptionNoTokenCheck.UseVisualStyleBackColor = true;
            // 
            // PrescritionXmlLaunchCheck
            // 
            PrescritionXmlLaunchCheck.AutoSize = true;
            PrescritionXmlLaunchCheck.Checked = true;
            PrescritionXmlLaunchCheck.CheckState = CheckState.Checked;
            PrescritionXmlLaunchCheck.Location = new Point(332, 109);
            PrescritionXmlLaunchCheck.Name = "PrescritionXmlLaunchCheck";
            PrescritionXmlLaunchCheck.Size = new Size(206, 25);
            PrescritionXmlLaunchCheck.TabIndex = 3;
            PrescritionXmlLaunchCheck.Text = "保存後にブラウザを起動する";
            PrescritionXmlLaunchCheck.UseVisualStyleBackColor = true;
            // 
            // PickPrescriptionButton
            // 
            PickPrescriptionButton.Location = new Point(617, 111);
            PickPrescriptionButton.Name = "PickPrescriptionButton";
            PickPrescriptionButton.Size = new Size(130, 44);
            PickPrescriptionButton.TabIndex = 2;
            PickPrescriptionButton.Text = "処方データ取出";
            PickPrescriptionButton.UseVisualStyleBackColor = true;
            PickPrescriptionButton.Click += PickPrescriptionButton_Click;
            // 
            // DispensePanel
            // 
            DispensePanel.Controls.Add(UnspecifiedPrescriptionCheck);
            DispensePanel.Controls.Add(PickDispensingData);
            DispensePanel.Controls.Add(DispensingNoTokenCheck);
            DispensePanel.Controls.Add(DispensingXmlLaunchCheck);
            DispensePanel.Controls.Add(SelectPrescriptionXmlPathButton);
            DispensePanel.Controls.Add(PrescriptionPathText);
            DispensePanel.Controls.Add(DispensingSignButton);
            DispensePanel.Controls.Add(PrescriptionPathLabel);
            DispensePanel.Controls.Add(DispensingCsvLabel);
            DispensePanel.Controls.Add(DispensingCsvText);
            DispensePanel.Dock = DockStyle.Top;
            DispensePanel.Location = new Point(13, 635);
            DispensePanel.Name = "DispensePanel";
            DispensePanel.Size = new Size(785, 218);
            DispensePanel.TabIndex = 4;
            DispensePanel.Visible = false;
            // 
            // UnspecifiedPrescriptionCheck
            // 
            UnspecifiedPrescriptionCheck.AutoSize = true;
            UnspecifiedPrescriptionCheck.Location = new Point(135, 8);
            UnspecifiedPrescriptionCheck.Name = "UnspecifiedPrescriptionCheck";
            UnspecifiedPrescriptionCheck.Size = new Size(134, 25);
            UnspecifiedPrescriptionCheck.TabIndex = 12;
            UnspecifiedPrescriptionCheck.Text = "処方箋指定なし";
            UnspecifiedPrescriptionCheck.UseVisualStyleBackColor = true;
            // 
            // PickDispensingData
            // 
            PickDispensingData.Location = new Point(617, 174);
            PickDispensingData.Name = "PickDispensingData";
            PickDispensingData.Size = new Size(130, 39);
            PickDispensingData.TabIndex = 11;
            PickDispensingData.Text = "調剤データ取出";
            PickDispensingData.UseVisualStyleBackColor = true;
            PickDispensingData.Click += PickDispensingData_Click;
            // 
            // DispensingNoTokenCheck
            // 
            DispensingNoTokenCheck.AutoSize = true;
            DispensingNoTokenCheck.Location = new Point(332, 192);
            DispensingNoTokenCheck.Name = "DispensingNoTokenCheck";
            DispensingNoTokenCheck.Size = new Size(188, 25);
            DispensingNoTokenCheck.TabIndex = 4;
            DispensingNoTokenCheck.Text = "トークンチェックを行わない";
            DispensingNoTokenCheck.UseVisualStyleBackColor = true;
            // 
            // DispensingXmlLaunchCheck
            // 
            DispensingXmlLaunchCheck.AutoSize = true;
            DispensingXmlLaunchCheck.Checked = true;
            DispensingXmlLaunchCheck.CheckState = CheckState.Checked;
            DispensingXmlLaunchCheck.Location = new Point(332, 169);
            DispensingXmlLaunchCheck.Name = "DispensingXmlLaunchCheck";
            DispensingXmlLaunchCheck.Size = new Size(206, 25);
            DispensingXmlLaunchCheck.TabIndex = 4;
            DispensingXmlLaunchCheck.Text = "保存後にブラウザを起動する";
            DispensingXmlLaunchCheck.UseVisualStyleBackColor = true;
            // 
            // SelectPrescriptionXmlPathButton
            // 
            SelectPrescriptionXmlPathButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            SelectPrescriptionXmlPathButton.Location = new Point(666, 31);
            SelectPrescriptionXmlPathButton.Name = "SelectPrescriptionXmlPathButton";
            SelectPrescriptionXmlPathButton.Size = new Size(106, 38);
            SelectPrescriptionXmlPathButton.TabIndex = 1;
            SelectPrescriptionXmlPathButton.Text = "ファイル指定";
            SelectPrescriptionXmlPathButton.UseVisualStyleBackColor = true;
            SelectPrescriptionXmlPathButton.Click += SelectPrescriptionXmlPathButton_Click;
            // 
            // PrescriptionPathText
            // 
            PrescriptionPathText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PrescriptionPathText.Location = new Point(136, 35);
            PrescriptionPathText.Name = "PrescriptionPathText";
            PrescriptionPathText.Size = new Size(524, 29);
            PrescriptionPathText.TabIndex = 0;
            // 
            // DispensingSignButton
            // 
            DispensingSignButton.Location = new Point(135, 174);
            DispensingSignButton.Name = "DispensingSignButton";
            DispensingSignButton.Size = new Size(163, 39);
            DispensingSignButton.TabIndex = 3;
            DispensingSignButton.Text = "署名（調剤済み）";
            DispensingSignButton.UseVisualStyleBackColor = true;
            DispensingSignButton.Click += DispensingSignButton_Click;
            // 
            // PrescriptionPathLabel
            // 
            PrescriptionPathLabel.AutoSize = true;
            PrescriptionPathLabel.Location = new Point(24, 16);
            PrescriptionPathLabel.Name = "PrescriptionPathLabel";
            PrescriptionPathLabel.Size = new Size(106, 42);
            PrescriptionPathLabel.TabIndex = 10;
            PrescriptionPathLabel.Text = "電子処方箋\r\n（処方指示）";
            // 
            // DispensingCsvLabel
            // 
            DispensingCsvLabel.AutoSize = true;
            DispensingCsvLabel.Location = new Point(24, 98);
            DispensingCsvLabel.Name = "DispensingCsvLabel";
            DispensingCsvLabel.Size = new Size(77, 21);
            DispensingCsvLabel.TabIndex = 10;
            DispensingCsvLabel.Text = "調剤データ";
            // 
            // DispensingCsvText
            // 
            DispensingCsvText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            DispensingCsvText.Location = new Point(136, 75);
            DispensingCsvText.Multiline = true;
            DispensingCsvText.Name = "DispensingCsvText";
            DispensingCsvText.ScrollBars = ScrollBars.Vertical;
            DispensingCsvText.Size = new Size(636, 94);
            DispensingCsvText.TabIndex = 2;
            // 
            // ValidateSignPanel
            // 
            ValidateSignPanel.Controls.Add(button3);
            ValidateSignPanel.Controls.Add(button2);
            ValidateSignPanel.Controls.Add(button1);
            ValidateSignPanel.Controls.Add(VerifyXsdButton);
            ValidateSignPanel.Controls.Add(ValifySignButton);
            ValidateSignPanel.Controls.Add(ValidateSignLable);
            ValidateSignPanel.Controls.Add(NotifyCloseButton);
            ValidateSignPanel.Dock = DockStyle.Top;
            ValidateSignPanel.Location = new Point(13, 958);
            ValidateSignPanel.Name = "ValidateSignPanel";
            ValidateSignPanel.Size = new Size(785, 83);
            ValidateSignPanel.TabIndex = 6;
            // 
            // button3
            // 
            button3.Enabled = false;
            button3.Location = new Point(528, 7);
            button3.Name = "button3";
            button3.Size = new Size(82, 42);
            button3.TabIndex = 11;
            button3.Text = "ES-A";
            button3.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            button2.Enabled = false;
            button2.Location = new Point(430, 7);
            button2.Name = "button2";
            button2.Size = new Size(82, 42);
            button2.TabIndex = 10;
            button2.Text = "ES-XL";
            button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            button1.Enabled = false;
            button1.Location = new Point(332, 7);
            button1.Name = "button1";
            button1.Size = new Size(82, 42);
            button1.TabIndex = 10;
            button1.Text = "ES-T";
            button1.UseVisualStyleBackColor = true;
            // 
            // VerifyXsdButton
            // 
            VerifyXsdButton.Location = new Point(136, 6);
            VerifyXsdButton.Name = "VerifyXsdButton";
            VerifyXsdButton.Size = new Size(82, 43);
            VerifyXsdButton.TabIndex = 0;
            VerifyXsdButton.Text = "スキーマ";
            VerifyXsdButton.UseVisualStyleBackColor = true;
            VerifyXsdButton.Click += VerifyXsdButton_Click;
            // 
            // NotifyCloseButton
            // 
            NotifyCloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            NotifyCloseButton.Location = new Point(666, 36);
            NotifyCloseButton.Name = "NotifyCloseButton";
            NotifyCloseButton.Size = new Size(110, 41);
            NotifyCloseButton.TabIndex = 2;
            NotifyCloseButton.Text = "閉じる";
            NotifyCloseButton.UseVisualStyleBackColor = true;
            NotifyCloseButton.Click += NotifyCloseButton_Click;
            // 
            // AuthLabel
            // 
            AuthLabel.AutoSize = true;
            AuthLabel.Font = new Font("Yu Gothic UI Semibold", 12F, FontStyle.Bold);
            AuthLabel.Location = new Point(3, 6);
            AuthLabel.Name = "AuthLabel";
            AuthLabel.Size = new Size(42, 21);
            AuthLabel.TabIndex = 0;
            AuthLabel.Text = "認証";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Yu Gothic UI Semibold", 12F, FontStyle.Bold);
            label10.Location = new Point(3, 10);
            label10.Name = "label10";
            label10.Size = new Size(90, 21);
            label10.TabIndex = 12;
            label10.Text = "処方箋作成";
            // 
            // TopPanel
            // 
            TopPanel.AutoSize = true;
            TopPanel.Controls.Add(SignAPIUriLabel);
            TopPanel.Controls.Add(SignAPIUriText);
            TopPanel.Controls.Add(SecondaryCertIdLabel);
            TopPanel.Controls.Add(SecondaryCertIdText);
            TopPanel.Controls.Add(ClientAdapterUriText);
            TopPanel.Controls.Add(ClinetAdapterUriLabel);
            TopPanel.Controls.Add(SignServerUriText);
            TopPanel.Controls.Add(SignServerUriLabel);
            TopPanel.Dock = DockStyle.Top;
            TopPanel.Location = new Point(13, 14);
            TopPanel.Name = "TopPanel";
            TopPanel.Size = new Size(785, 168);
            TopPanel.TabIndex = 0;
            // 
            // SignAPIUriLabel
            // 
            SignAPIUriLabel.AutoSize = true;
            SignAPIUriLabel.Location = new Point(46, 136);
            SignAPIUriLabel.Name = "SignAPIUriLabel";
            SignAPIUriLabel.Size = new Size(86, 21);
            SignAPIUriLabel.TabIndex = 9;
            SignAPIUriLabel.Text = "署名APIUri";
            // 
            // SignAPIUriText
            // 
            SignAPIUriText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            SignAPIUriText.Location = new Point(174, 136);
            SignAPIUriText.Name = "SignAPIUriText";
            SignAPIUriText.Size = new Size(594, 29);
            SignAPIUriText.TabIndex = 3;
            // 
            // AuthPanel
            // 
            AuthPanel.Controls.Add(AuthLabel);
            AuthPanel.Controls.Add(AuthGroup);
            AuthPanel.Controls.Add(TokenGroup);
            AuthPanel.Dock = DockStyle.Top;
            AuthPanel.Location = new Point(13, 182);
            AuthPanel.Name = "AuthPanel";
            AuthPanel.Size = new Size(785, 252);
            AuthPanel.TabIndex = 1;
            // 
            // SignPanel
            // 
            SignPanel.Controls.Add(label10);
            SignPanel.Dock = DockStyle.Top;
            SignPanel.Location = new Point(13, 434);
            SignPanel.Name = "SignPanel";
            SignPanel.Size = new Size(785, 42);
            SignPanel.TabIndex = 2;
            // 
            // DocumentPanel
            // 
            DocumentPanel.Controls.Add(SelectDocumentPathButton);
            DocumentPanel.Controls.Add(DocumentPathText);
            DocumentPanel.Controls.Add(label1);
            DocumentPanel.Controls.Add(DocumentNoTokenCheck);
            DocumentPanel.Controls.Add(DocumentXmlLaunchCheck);
            DocumentPanel.Controls.Add(PickDocumentButton);
            DocumentPanel.Controls.Add(DocumentSignButton);
            DocumentPanel.Dock = DockStyle.Top;
            DocumentPanel.Location = new Point(13, 853);
            DocumentPanel.Name = "DocumentPanel";
            DocumentPanel.Size = new Size(785, 105);
            DocumentPanel.TabIndex = 5;
            DocumentPanel.Visible = false;
            // 
            // SelectDocumentPathButton
            // 
            SelectDocumentPathButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            SelectDocumentPathButton.Location = new Point(670, 4);
            SelectDocumentPathButton.Name = "SelectDocumentPathButton";
            SelectDocumentPathButton.Size = new Size(106, 38);
            SelectDocumentPathButton.TabIndex = 7;
            SelectDocumentPathButton.Text = "ファイル指定";
            SelectDocumentPathButton.UseVisualStyleBackColor = true;
            SelectDocumentPathButton.Click += SelectDocumentPathButton_Click;
            // 
            // DocumentPathText
            // 
            DocumentPathText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            DocumentPathText.Location = new Point(134, 10);
            DocumentPathText.Name = "DocumentPathText";
            DocumentPathText.Size = new Size(524, 29);
            DocumentPathText.TabIndex = 6;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(35, 13);
            label1.Name = "label1";
            label1.Size = new Size(84, 21);
            label1.TabIndex = 4;
            label1.Text = "JSONデータ";
            // 
            // DocumentNoTokenCheck
            // 
            DocumentNoTokenCheck.AutoSize = true;
            DocumentNoTokenCheck.Location = new Point(332, 69);
            DocumentNoTokenCheck.Name = "DocumentNoTokenCheck";
            DocumentNoTokenCheck.Size = new Size(188, 25);
            DocumentNoTokenCheck.TabIndex = 4;
            DocumentNoTokenCheck.Text = "トークンチェックを行わない";
            DocumentNoTokenCheck.UseVisualStyleBackColor = true;
            // 
            // DocumentXmlLaunchCheck
            // 
            DocumentXmlLaunchCheck.AutoSize = true;
            DocumentXmlLaunchCheck.Checked = true;
            DocumentXmlLaunchCheck.CheckState = CheckState.Checked;
            DocumentXmlLaunchCheck.Location = new Point(332, 45);
            DocumentXmlLaunchCheck.Name = "DocumentXmlLaunchCheck";
            DocumentXmlLaunchCheck.Size = new Size(206, 25);
            DocumentXmlLaunchCheck.TabIndex = 5;
            DocumentXmlLaunchCheck.Text = "保存後にブラウザを起動する";
            DocumentXmlLaunchCheck.UseVisualStyleBackColor = true;
            // 
            // PickDocumentButton
            // 
            PickDocumentButton.Anchor = AnchorStyles.None;
            PickDocumentButton.Location = new Point(617, 45);
            PickDocumentButton.Name = "PickDocumentButton";
            PickDocumentButton.Size = new Size(130, 44);
            PickDocumentButton.TabIndex = 4;
            PickDocumentButton.Text = "データ取出";
            PickDocumentButton.UseVisualStyleBackColor = true;
            PickDocumentButton.Click += PickDocumentButton_Click;
            // 
            // DocumentSignButton
            // 
            DocumentSignButton.Anchor = AnchorStyles.None;
            DocumentSignButton.Location = new Point(136, 45);
            DocumentSignButton.Name = "DocumentSignButton";
            DocumentSignButton.Size = new Size(163, 44);
            DocumentSignButton.TabIndex = 3;
            DocumentSignButton.Text = "署名";
            DocumentSignButton.UseVisualStyleBackColor = true;
            DocumentSignButton.Click += DocumentSignButton_Click;
            // 
            // PublisherView
            // 
            AutoScaleDimensions = new SizeF(9F, 21F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(811, 1077);
            Controls.Add(ValidateSignPanel);
            Controls.Add(DocumentPanel);
            Controls.Add(DispensePanel);
            Controls.Add(PrescribePanel);
            Controls.Add(SignPanel);
            Controls.Add(AuthPanel);
            Controls.Add(TopPanel);
            Font = new Font("Yu Gothic UI", 12F);
            Margin = new Padding(4);
            Name = "PublisherView";
            Padding = new Padding(13, 14, 13, 14);
            Text = "電子カルテツール";
            FormClosing += PublisherView_FormClosing;
            AuthGroup.ResumeLayout(false);
            TokenGroup.ResumeLayout(false);
            TokenGroup.PerformLayout();
            PrescribePanel.ResumeLayout(false);
            PrescribePanel.PerformLayout();
            DispensePanel.ResumeLayout(false);
            DispensePanel.PerformLayout();
            ValidateSignPanel.ResumeLayout(false);
            ValidateSignPanel.PerformLayout();
            TopPanel.ResumeLayout(false);
            TopPanel.PerformLayout();
            AuthPanel.ResumeLayout(false);
            AuthPanel.PerformLayout();
            SignPanel.ResumeLayout(false);
            SignPanel.PerformLayout();
            DocumentPanel.ResumeLayout(false);
            DocumentPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Button AuthSelectButton;
        private GroupBox AuthGroup;
        private TextBox SecondaryCertIdText;
        private Label SecondaryCertIdLabel;
        private Button AuthFidoButton;
        private Button AuthHpkiButton;
        private GroupBox TokenGroup;
        private TextBox TokenText;
        private Button LogoutButton;
        private TextBox ClientAdapterUriText;
        private Label ClinetAdapterUriLabel;
        private Label ValidateSignLable;
        private Label label5;
        private Button ValifySignButton;
        private Button PrescriptionSignButton;
        private TextBox PrescriptionCsvText;
        private Label SignServerUriLabel;
        private TextBox SignServerUriText;
        private Label TokenLabel;
        private Label ExpiredTimeLabel;
        private Button ValiationTokenButton;
        private Label ExpiredTimeText;
        private Panel PrescribePanel;
        private Panel DispensePanel;
        private Button DispensingSignButton;
        private Label PrescriptionPathLabel;
        private Label DispensingCsvLabel;
        private TextBox DispensingCsvText;
        private Label AuthLabel;
        private Label label10;
        private Button SelectPrescriptionXmlPathButton;
        private TextBox PrescriptionPathText;
        private Panel ValidateSignPanel;
        private Button NotifyCloseButton;
        private CheckBox PrescritionXmlLaunchCheck;
        private CheckBox DispensingXmlLaunchCheck;
        private Panel TopPanel;
        private Label SignAPIUriLabel;
        private TextBox SignAPIUriText;
        private Panel AuthPanel;
        private Panel SignPanel;
        private Button VerifyXsdButton;
        private Button button3;
        private Button button2;
        private Button button1;
        private Button PickPrescriptionButton;
        private Button PickDispensingData;
        private CheckBox PrescriptionNoTokenCheck;
        private CheckBox DispensingNoTokenCheck;
        private CheckBox UnspecifiedPrescriptionCheck;
        private Button AuthJpkiButton;
        private Panel DocumentPanel;
        private Button PickDocumentButton;
        private Button DocumentSignButton;
        private CheckBox DocumentNoTokenCheck;
        private CheckBox DocumentXmlLaunchCheck;
        private Label label1;
        private Button SelectDocumentPathButton;
        private TextBox DocumentPathText;
    }
}
