/*
 * Binds this form's inputs to a PublisherModel and turns button clicks into model calls for
 * authentication, signing, signature and schema checks and data extraction. The constructor builds
 * the controls, binds text and check boxes to model properties, copies the settings into the model
 * and initialises it. From then on, model PropertyChanged events drive panel visibility, the
 * window title, the token display and which URI fields are enabled. Each sign button picks a
 * library or web API routine by SingMode and hands it to SignProcess. SignProcess checks the
 * token, runs the routine, writes the bytes to a file chosen in a save dialog and can open that
 * file afterwards. Closing the form saves the model.
 */
using RemoteSignature;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Schema;

namespace ExamplePublisherClient
{
    /// <summary>
    /// 処方発行画面
    /// </summary>
    public partial class PublisherView : Form
    {
        #region Fields

        /// <summary>
        /// Single model shared by every handler; it is created in the constructor before SetEvent,
        /// because the bindings and the PropertyChanged subscription need it.
        /// </summary>
        private PublisherModel _model;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="settings">設定を渡す</param>
        public PublisherView(PublisherSettings settings)
        {
            // Must run first: the controls that SetEvent binds, and that the property-change
            // actions touch, are only created here.
            InitializeComponent();

            _model = new PublisherModel();

            // Bindings and the PropertyChanged handler are attached before the settings are
            // copied, so any change events raised by the assignments below reach
            // ModelPropertyChanged and update the panels, title and URI fields.
            SetEvent();

            _model.SecondaryCertId = settings.SecondaryCertKey;
            _model.Type = settings.Type;
            // The settings' SignMode goes into the model property spelled SingMode; every sign
            // button and SetSignModd branch on that property.
            _model.SingMode = settings.SignMode;

            // モデル情報を読み込む
            _model.Initialize();

            // サイズ調整
            Height = PreferredSize.Height;
        }

        /// <summary>
        /// イベントを設定する
        /// </summary>
        private void SetEvent()
        {
            // These text bindings use the default update mode, so typed text reaches the model
            // when the control validates, for example on leaving the box, rather than on each
            // keystroke.
            SecondaryCertIdText.DataBindings.Add(new("Text", _model, nameof(_model.SecondaryCertId)));
            ClientAdapterUriText.DataBindings.Add(new("Text", _model, nameof(_model.ClientAdapterUri)));
            SignServerUriText.DataBindings.Add(new("Text", _model, nameof(_model.SignServerUri)));
            SignAPIUriText.DataBindings.Add(new("Text", _model, nameof(_model.SignApiUri)));

            PrescriptionCsvText.DataBindings.Add(new("Text", _model, nameof(_model.PrescriptionCsv)));
            // Only this binding uses OnPropertyChanged, so ticking the box updates
            // UnspecifiedPrescrition at once and SetPrescriptionPathEnabled runs without waiting
            // for the box to lose focus.
            UnspecifiedPrescriptionCheck.DataBindings.Add(new("Checked", _model, nameof(_model.UnspecifiedPrescrition), false, DataSourceUpdateMode.OnPropertyChanged));
            PrescriptionPathText.DataBindings.Add(new("Text", _model, nameof(_model.PrescriptionPath)));
            DispensingCsvText.DataBindings.Add(new("Text", _model, nameof(_model.DispensingCsv)));
            DocumentPathText.DataBindings.Add(new("Text", _model, nameof(_model.DocumentPath)));

            // TokenText has no binding: its text is parsed by TokenText_TextChanged, and model
            // token changes come back to it through DrawToken.
            _model.PropertyChanged += ModelPropertyChanged;
            TokenText.TextChanged += TokenText_TextChanged;
        }

        /// <summary>
        /// トークン入力値
        /// </summary>
        /// <param name="sender">画面</param>
        /// <param name="e">イベント</param>
        private void TokenText_TextChanged(object? sender, EventArgs e)
        {
            // Blank or whitespace-only text clears the model token without any message, so "   "
            // gives Token.Empty.
            if (string.IsNullOrEmpty(TokenText.Text.Trim()))
            {
                _model.CurrentToken = Token.Empty;
                return;
            }

            // Any exception from the Token constructor counts as a bad format. The model token is
            // cleared, so CurrentToken does not keep an earlier token while the box shows other
            // text.
            try
            {
                // 新規トークンの検証
                var token = new Token(TokenText.Text);

                _model.CurrentToken = token;
            }
            catch (Exception)
            {
                _model.CurrentToken = Token.Empty;
                MessageBox.Show("Token形式が不正です。");
                return;
            }
        }

        private void ModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Looks up the refresh for the changed property and runs it straight away, on the
            // thread that raised the event.
            CreateAction(e.PropertyName!).Invoke();
        }

        /// <summary>
        /// Maps a model property name to a UI refresh. Names with no case here, such as
        /// PrescriptionCsv or the URI properties, get an empty action, because their bindings
        /// already update the controls.
        /// </summary>
        private Action CreateAction(string propertyName) => propertyName switch
        {
            nameof(_model.Type) => () =>
            {
                SetPanelVisible();
                // Title example: Type Dispensing gives "電子処方箋（調剤済）発行".
                Text = "電子処方箋（" + GetTitle(_model.Type) + "）発行";

            },
            nameof(_model.CurrentToken) => () =>
            {
                DrawToken();
            },
            nameof(_model.SingMode) => SetSignModd,
            nameof(_model.UnspecifiedPrescrition) => () =>
            {
                SetPrescriptionPathEnabled();
            },
            _ => () =>
            {
                return;
            },
        };

        /// <summary>
        /// Each URI box and its label are enabled only for the matching mode. Library enables the
        /// sign server pair and disables the API pair, WebApi does the reverse, and any other value
        /// disables both pairs.
        /// </summary>
        private void SetSignModd()
        {
            (SignServerUriText.Enabled, SignServerUriLabel.Enabled) = (_model.SingMode == PublisherModel.TypeSingMode.Library, _model.SingMode == PublisherModel.TypeSingMode.Library);
            (SignAPIUriText.Enabled, SignAPIUriLabel.Enabled) = (_model.SingMode == PublisherModel.TypeSingMode.WebApi, _model.SingMode == PublisherModel.TypeSingMode.WebApi);
        }

        /// <summary>
        /// For each of the three known types exactly one panel shows, and the schema button is
        /// hidden only for Document; any other Type value hides all three panels.
        /// </summary>
        private void SetPanelVisible()
        {
            PrescribePanel.Visible = _model.Type == PublisherModel.TypePublisher.Prescribe;
            DispensePanel.Visible = _model.Type == PublisherModel.TypePublisher.Dispensing;
            DocumentPanel.Visible = _model.Type == PublisherModel.TypePublisher.Document;
            VerifyXsdButton.Visible = _model.Type != PublisherModel.TypePublisher.Document;
        }

        /// <summary>
        /// Throws InvalidOperationException for a value outside the three cases. Because it runs
        /// inside the Type handler, such a Type surfaces as an exception from the property change.
        /// </summary>
        private string GetTitle(PublisherModel.TypePublisher type) => type switch
        {
            PublisherModel.TypePublisher.Prescribe => "処方指示",
            PublisherModel.TypePublisher.Dispensing => "調剤済",
            PublisherModel.TypePublisher.Document => "電子カルテ情報共有サービス",
            _ => throw new InvalidOperationException()
        };

        /// <summary>
        /// トークンの表示部分を構成する
        /// </summary>
        private void DrawToken()
        {
            // A null token and an empty token are shown the same way: a blank box and "未確認" as the
            // expiry.
            if (_model.CurrentToken == null
                || _model.CurrentToken.IsEmpty)
            {
                TokenText.Text = "";
                ExpiredTimeText.Text = "未確認";
                return;
            }

            var token = _model.CurrentToken!;
            // Writing TokenText.Text raises TokenText_TextChanged, which parses the text again
            // into CurrentToken.
            TokenText.Text = token.Original;
            // Expiry is shown in local time as year, month, day, hour and minute with Japanese
            // unit marks; a token with no ExpiresAt leaves the label blank.
            ExpiredTimeText.Text = token.ExpiresAt?.LocalDateTime.ToString("yyyy年MM月dd日 HH時mm分");

        }

        private void SetPrescriptionPathEnabled()
        {
            // The path box and its picker are both disabled while UnspecifiedPrescrition is true,
            // which matches DispensingSignButton_Click skipping the path requirement in that case.
            PrescriptionPathText.Enabled = !_model.UnspecifiedPrescrition;
            SelectPrescriptionXmlPathButton.Enabled = !_model.UnspecifiedPrescrition;
        }

        #endregion Constructors

        #region Authentication

        /// <summary>
        /// 認証セレクト画面
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void AuthSelectButton_Click(object sender, EventArgs e)
        {
            // The four auth buttons differ only in the path string handed to LaunchAuthBrowser;
            // errors, including those rethrown by CanSkipAuth, are shown as a message.
            try
            {
                // Returns without opening the browser when the user chooses to keep the current
                // valid token.
                if (CanSkipAuth()) return;

                _model.LaunchAuthBrowser("auth/login");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        ///  認証HPKI画面
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void AuthHpkiButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (CanSkipAuth()) return;

                _model.LaunchAuthBrowser("authhpki/login");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void AuthJpkiButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (CanSkipAuth()) return;

                _model.LaunchAuthBrowser("authjpki/login");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        ///  認証FIDO画面
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void AuthFidoButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (CanSkipAuth()) return;

                _model.LaunchAuthBrowser("authfido/login");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// トークンが残っているかどうかを確認する。
        /// </summary>
        /// <returns>トークンが残っているかどうか</returns>
        private bool CanSkipAuth()
        {
            // Returns true only when a valid token exists and the user answers No to fetching a
            // new one. No is the default button, so pressing Enter keeps the token.
            try
            {
                if (_model.IsValidToken())
                {
                    // The expiry here is formatted in local time without the spaces used by
                    // DrawToken.
                    return MessageBox.Show(_model.CurrentToken!.ExpiresAt?.LocalDateTime.ToString("yyyy年MM月dd日HH時mm分") + "まで有効なトークンがありますが再取得しますか？",
                        "確認",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2) == DialogResult.No;
                }
            }
            catch (Exception ex)
            {
                // An exception whose message is exactly "Token Not Found." means there is no
                // token, so authentication goes ahead. Any other exception is rethrown to the
                // click handler, which shows its message.
                if (ex.Message == "Token Not Found.") { return false; }
                throw;
            }
            return false;
        }

        /// <summary>
        /// トークンの検査。
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void ValiationTokenButton_Click(object sender, EventArgs e)
        {
            // Wait cursor while FillToken runs; the finally block restores it even when FillToken
            // throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                _model.FillToken();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// ログオフ
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void LogoutButton_Click(object sender, EventArgs e)
        {
            // Opens the logout path with the same launcher as login, but without the CanSkipAuth
            // prompt and without a try/catch.
            _model.LaunchAuthBrowser("auth/logout");
        }

        #endregion Authentication

        #region SignProces

        /// <summary>
        /// 署名
        /// </summary>
        /// <param name="sender">sender引数</param>
        /// <param name="e">e引数</param>
        private void PrescriptionSignButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Ticking the box turns off the full check; SignProcess then accepts any token
                // that is present and not expired.
                var tokenCheck = !PrescriptionNoTokenCheck.Checked;
                // Picks the signing routine by SingMode; "Prescription" becomes the prefix of the
                // suggested file name.
                if (_model.SingMode == PublisherModel.TypeSingMode.Library)
                {
                    SignProcess(PrescritionSignLibrary, "Prescription", tokenCheck);
                }
                else if (_model.SingMode == PublisherModel.TypeSingMode.WebApi)
                {
                    SignProcess(PrescritionSignWebApi, "Prescription", tokenCheck);
                }
                else
                {
                    // Reached only for a SingMode other than Library and WebApi; the catch below
                    // shows its message.
                    throw new InvalidOperationException();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private byte[] PrescritionSignLibrary()
        {
            // Buffer for the serialised signed XML; it is disposed when the method returns, after
            // ToArray has copied its bytes.
            using var stream = new MemoryStream();
            var xml = _model.PrescriptionSignLibrary();
            // A failed status becomes an exception whose text is the status message followed by
            // the code in brackets, so message M and code C give "M(C)". SignProcess catches it
            // and shows it.
            if (!xml.SignStatus.IsSuccess)
            {
                throw new Exception(xml.SignStatus.Message + "(" + xml.SignStatus.Code + ")");
            }

            xml.WriteTo(stream);

            return stream.ToArray();
        }

        private byte[] PrescritionSignWebApi()
        {
            // The web API path returns the model's bytes as they are, with no status check at this
            // level.
            return _model.PrescriptionSignWebApi();
        }

        /// <summary>
        /// 処方箋パスの指定
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void SelectPrescriptionXmlPathButton_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves PrescriptionPath unchanged; on a pick, the bound text
            // box shows the new path through the binding.
            var result = GetOpenFile();
            if (result == null) { return; }

            _model.PrescriptionPath = result;
        }

        /// <summary>
        /// 調剤署名
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void DispensingSignButton_Click(object sender, EventArgs e)
        {
            // Unless "処方箋指定なし" is ticked, a prescription path is required; a null or empty path
            // shows a message and nothing is signed.
            if (!_model.UnspecifiedPrescrition && string.IsNullOrEmpty(_model.PrescriptionPath))
            {
                MessageBox.Show("電子処方箋(処方指示）を指定してください");
                return;
            }

            try
            {
                var tokenCheck = !DispensingNoTokenCheck.Checked;
                if (_model.SingMode == PublisherModel.TypeSingMode.Library)
                {
                    SignProcess(DispensingSignLibrary, "Dispensing", tokenCheck);
                }
                else if (_model.SingMode == PublisherModel.TypeSingMode.WebApi)
                {
                    SignProcess(DispensingSignWebApi, "Dispensing", tokenCheck);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 調剤署名
        /// </summary>
        private byte[] DispensingSignLibrary()
        {
            using var stream = new MemoryStream();
            // Same status check and serialisation as PrescritionSignLibrary, using the model's
            // dispensing routine.
            var xml = _model.DispensingSignLibrary();

            if (!xml.SignStatus.IsSuccess)
            {
                throw new Exception(xml.SignStatus.Message + "(" + xml.SignStatus.Code + ")");
            }

            xml.WriteTo(stream);

            return stream.ToArray();
        }

        private byte[] DispensingSignWebApi()
        {
            return _model.DispensingSignWebApi();
        }


        /// <summary>
        /// ドキュメントパスの指定
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void SelectDocumentPathButton_Click(object sender, EventArgs e)
        {
            // Uses the JSON filter, unlike GetOpenFile, which the other pickers use.
            var result = GetOpenJsonFile();
            if (result == null) { return; }

            _model.DocumentPath = result;
        }

        /// <summary>
        /// ドキュメント署名
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void DocumentSignButton_Click(object sender, EventArgs e)
        {
            // A document path is always required here; there is no option to sign without one.
            if (string.IsNullOrEmpty(_model.DocumentPath))
            {
                MessageBox.Show("Document(電子カルテ情報共有サービス)を指定してください");
                return;
            }

            try
            {
                var tokenCheck = !DocumentNoTokenCheck.Checked;
                if (_model.SingMode == PublisherModel.TypeSingMode.Library)
                {
                    SignProcess(DocumentSignLibrary, "Document", tokenCheck);
                }
                else if (_model.SingMode == PublisherModel.TypeSingMode.WebApi)
                {
                    SignProcess(DocumentSignWebApi, "Document", tokenCheck);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// ドキュメント署名
        /// </summary>
        private byte[] DocumentSignLibrary()
        {
            using var stream = new MemoryStream();
            // Same status check and serialisation as PrescritionSignLibrary, using the model's
            // document routine.
            var xml = _model.DocumentSignLibrary();
            if (!xml.SignStatus.IsSuccess)
            {
                throw new Exception(xml.SignStatus.Message + "(" + xml.SignStatus.Code + ")");
            }

            xml.WriteTo(stream);

            return stream.ToArray();

        }

        private byte[] DocumentSignWebApi()
        {
            return _model.DocumentSignWebApi();
        }

        /// <summary>
        /// 署名の処理
        /// </summary>
        /// <param name="signAction">署名処理の定義</param>
        /// <param name="prefix">保存できるＸＭＬファイルの名前規定</param>
        /// <param name="tokenCheck">トークンチェックを行うかどうか</param>
        private void SignProcess(Func<byte[]> signAction, string prefix, bool tokenCheck)
        {
            try
            {
                // With tokenCheck true, IsValidToken decides. With false, only a missing or
                // expired CurrentToken is refused.
                if (tokenCheck)
                {
                    if (!_model.IsValidToken())
                    {
                        MessageBox.Show("認証を行なってください。");
                        return;
                    }
                }
                else if (_model.CurrentToken == null
                    || _model.CurrentToken.Expired)
                {
                    MessageBox.Show("設定されたトークンは無効です。");
                    return;
                }

                // Signing runs before the save dialog, so cancelling the dialog discards the
                // signed bytes without writing anything.
                var signedXml = signAction();

                var path = GetSaveFile(prefix);
                if (path == null) return;

                // Overwrites without another prompt, because the save dialog has already asked
                // through OverwritePrompt.
                File.WriteAllBytes(path, signedXml);

                // The launch box is chosen by the model's Type, not by the button pressed;
                // Prescribe and any other value use the prescription box.
                var launchCheck = _model.Type switch
                {
                    PublisherModel.TypePublisher.Dispensing => DispensingXmlLaunchCheck,
                    PublisherModel.TypePublisher.Document => DocumentXmlLaunchCheck,
                    _ => PrescritionXmlLaunchCheck
                };

                if (launchCheck.Checked)
                {
                    _model.LaunchXml(path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion SignProces

        #region ValidateSign

        /// <summary>
        /// 署名の検証
        /// </summary>
        /// <param name="sender">sender引数</param>
        /// <param name="e">e引数</param>
        private void ValifyButton_Click(object sender, EventArgs e)
        {
            var filePath = GetOpenFile();
            if (filePath == null) { MessageBox.Show("ファイルを選択してください"); return; }

            try
            {
                // Copied into an array so that the emptiness check and the listing below work from
                // the same results.
                var verifyResults = _model.VerifySingedXml(filePath).ToArray();

                if (verifyResults.Length == 0)
                {
                    MessageBox.Show("署名データが見つかりません。");
                }

                var builder = new StringBuilder();

                foreach (var result in verifyResults)
                {
                    // One line per signature: its Id and its Verify value, joined by " : ".
                    builder.AppendLine($"{result.Id} : {result.Verify}");
                }

                MessageBox.Show("検証結果：\n" + builder.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エラー");
            }

        }

        /// <summary>
        /// スキーマの検証
        /// </summary>
        /// <param name="sender">sender引数</param>
        /// <param name="e">e引数</param>
        private void VerifyXsdButton_Click(object sender, EventArgs e)
        {
            var filePath = GetOpenFile();
            if (filePath == null) { MessageBox.Show("ファイルを選択してください"); return; }

            try
            {
                var validations = _model.VerifyXmlSchema(filePath);
                // An empty array means the model reported no validation events, which is shown as
                // OK.
                if (validations.Length == 0)
                {
                    MessageBox.Show("スキーマ検証：OK", "検証結果");
                }
                else
                {
                    MessageBox.Show(CreateVerifySchemaMassage(validations), "検証結果");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エラー");
            }

        }

        private string CreateVerifySchemaMassage(ValidationEventArgs[] validations)
        {
            var builder = new StringBuilder();
            foreach (var val in validations)
            {
                // One line per event, for example severity Warning with message M gives "Warning :
                // M".
                builder.AppendLine($"{val.Severity} : {val.Message}");
            }

            return builder.ToString();
        }
        #endregion ValidateSign

        #region PublisherData

        /// <summary>
        /// 処方データの表示
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void PickPrescriptionButton_Click(object sender, EventArgs e)
        {
            var filePath = GetOpenFile();
            if (filePath == null) { MessageBox.Show("ファイルを選択してください"); return; }

            try
            {
                // The whole file is read as text and handed to PrescriptionXml; read or parse
                // errors land in the catch and are shown with the "エラー" caption.
                var data = new PrescriptionXml(File.ReadAllText(filePath));

                var prescriptionData = data.PrescriptionData;

                if (string.IsNullOrEmpty(prescriptionData))
                {
                    MessageBox.Show("データが見つかりません。処方データ");
                }
                else
                {
                    MessageBox.Show(prescriptionData);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エラー");
            }
        }

        /// <summary>
        /// 調剤データの表示
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void PickDispensingData_Click(object sender, EventArgs e)
        {
            var filePath = GetOpenFile();
            if (filePath == null) { MessageBox.Show("ファイルを選択してください"); return; }

            try
            {
                // Same flow as the prescription picker, using DispensingXml and its
                // DispensingData.
                var data = new DispensingXml(File.ReadAllText(filePath));

                var dispensingData = data.DispensingData;

                if (string.IsNullOrEmpty(dispensingData))
                {
                    MessageBox.Show("データが見つかりません。調剤データ");
                }
                else
                {
                    MessageBox.Show(dispensingData);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エラー");
            }
        }

        /// <summary>
        /// ドキュメントデータの表示
        /// </summary>
        /// <param name="sender">引数sender</param>
        /// <param name="e">引数e</param>
        private void PickDocumentButton_Click(object sender, EventArgs e)
        {
            var filePath = GetOpenFile();
            if (filePath == null) { MessageBox.Show("ファイルを選択してください"); return; }

            try
            {
                // The file is picked with the XML filter and parsed by DocumentXml; read or parse
                // errors go to the catch.
                var data = new DocumentXml(File.ReadAllText(filePath));

                var documentData = data.DocumentData;

                if (string.IsNullOrEmpty(documentData))
                {
                    MessageBox.Show("データが見つかりません。");
                }
                else
                {
                    // Shows the data in a modal window instead of a message box. The using
                    // declaration disposes the window after ShowDialog returns.
                    using var window = new Form();

                    // Line endings are made uniform as CRLF so the multiline TextBox breaks lines:
                    // "a\nb\r\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc".
                    var textBox = new TextBox
                    {
                        Multiline = true,
                        Text = documentData.Replace("\r\n", "\n").Replace("\n", "\r\n"),
                        Dock = DockStyle.Fill,
                        ReadOnly = true,
                        ScrollBars = ScrollBars.Both
                    };

                    window.Controls.Add(textBox);
                    window.Size = new Size(400, 300);

                    window.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エラー");
            }

        }
        #endregion PublisherData

        #region CommonControll

        /// <summary>
        /// 保存時のファイルパス設定
        /// </summary>
        /// <param name="prefix">ファイルパスの頭につける文字列</param>
        /// <returns>選択されたファイル名</returns>
        private string? GetSaveFile(string prefix)
        {
            // The suggested name is the prefix, an underscore, the local time as 14 digits in
            // yyyyMMddHHmmss order, and ".xml".
            SaveFileDialog sfd = new()
            {
                FileName = $"{prefix}_{DateTime.Now:yyyyMMddHHmmss}.xml",
                Filter = "XMLファイル(*.xml)|*.xml|すべてのファイル(*.*)|*.*",
                FilterIndex = 1,
                Title = "保存先のファイルを選択してください",
                RestoreDirectory = true,
                OverwritePrompt = true,
                CheckPathExists = true
            };

            // Null means the user cancelled; SignProcess then returns without writing.
            return sfd.ShowDialog() == DialogResult.OK ? sfd.FileName : null;
        }

        /// <summary>
        /// xmlファイルを開くときの共通のファイルパスの指定
        /// </summary>
        /// <returns>選択されたファイル名</returns>
        private string? GetOpenFile()
        {
            // XML filter first, with an all-files fallback. This picker is shared by the verify,
            // schema and extract buttons and by the prescription path picker.
            OpenFileDialog ofd = new()
            {
                Filter = "XMLファイル(*.xml)|*.xml|すべてのファイル(*.*)|*.*",
                FilterIndex = 1,
                Title = "ファイルを選択してください",
                RestoreDirectory = true,
                CheckPathExists = true
            };

            return ofd.ShowDialog() == DialogResult.OK ? ofd.FileName : null;
        }

        /// <summary>
        /// jsonファイルを開くときの共通のファイルパスの指定
        /// </summary>
        /// <returns>選択されたファイル名</returns>
        private string? GetOpenJsonFile()
        {
            OpenFileDialog ofd = new()
            {
                Filter = "JSONファイル(*.json)|*.json|すべてのファイル(*.*)|*.*",
                FilterIndex = 1,
                Title = "ファイルを選択してください",
                RestoreDirectory = true,
                CheckPathExists = true
            };

            return ofd.ShowDialog() == DialogResult.OK ? ofd.FileName : null;
        }

        /// <summary>
        /// Close raises FormClosing, so this path saves the model as well.
        /// </summary>
        private void NotifyCloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PublisherView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs whenever the form begins closing, whether from the close button or the window
            // frame.
            _model.Save();
        }
        #endregion CommonControll
    }
}
