namespace C1.Data
{
	/// <summary>
	/// Fixed strings shared by the designers: the fallback alias and the default OLE DB providers.
	/// </summary>
	internal static class CommonConst
	{
		public static readonly string StrAliasPrefix = "Alias";
		public static readonly string strOracleProvider = "Provider=MSDAORA";
		public static readonly string strSqlServerProvider = "Provider=SQLOLEDB";
		public static readonly string strJetProvider = "Provider=Microsoft.Jet.OLEDB.4.0";
		public static readonly string strLastIdentitySelectCmdCaption = "LastIdentitySelectCommand property";
	}
}
