namespace Zalvidor.ViewModel
{
	/// <summary>
	/// The name is sent as the report type.
	/// </summary>
	public enum ProfileReportReason
	{
		Photos,
		Spam,
		Other
	}
}
