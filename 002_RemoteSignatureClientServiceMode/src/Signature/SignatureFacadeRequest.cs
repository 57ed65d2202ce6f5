namespace RemoteSignatureClientService.Models.Signature;

/// <summary>
/// CsvData is searched for the record that holds the institution code used to pick the certificate.
/// </summary>
public class DispensingSignRequest
{
    /// <summary>
    /// 署名用トークン
    /// </summary>
    public string Token { get; set; }

    /// <summary>
    /// 医療機関コードを取得するためのCSVデータ
    /// </summary>
    public string CsvData { get; set; }

    /// <summary>
    /// 署名対象のXMLデータ
    /// </summary>
    public string PrescriptionXml { get; set; }
}

public class PrescriptionSignRequest
{
    /// <summary>
    /// 署名用トークン
    /// </summary>
    public string Token { get; set; }

    /// <summary>
    /// 医療機関コードを取得するためのCSVデータ
    /// </summary>
    public string CsvData { get; set; }
}

public class DocumentSignRequest
{
    /// <summary>
    /// 署名用トークン
    /// </summary>
    public string Token { get; set; }

    /// <summary>
    /// 署名対象の文書情報JSONデータ
    /// </summary>
    public string JsonData { get; set; }
}
