namespace Zalvidor.Droid.Interfaces
{
	/// <summary>
	/// The parent of a ReportDialogFragment, told when the report has been sent.
	/// </summary>
	public interface ReportListener
	{
		void OnReportDone();
	}
}
