/*
 * Holds one error entry for the PDF checker: ErrID takes one of the PDF_ERRID_* codes and ErrInfo
 * carries optional detail such as a file name, page number or zoom label, or null when the check
 * has none.
 */
namespace CSPDFCheckerLibrary
{
	public class CSPDFErrInfo
	{
		public const string PDF_ERRID_READ = "D150001";
		public const string PDF_ERRID_LAYOUT = "D150002";
		public const string PDF_ERRID_FONT = "D150003";
		public const string PDF_ERRID_NOOUTLINES = "D150004";
		public const string PDF_ERRID_LINKOUTLINES = "D150006";
		public const string PDF_ERRID_PAGETHUMB = "D150007";
		public const string PDF_ERRID_ENCRYPT = "D150008";
		public const string PDF_ERRID_STARTPAGE = "D150009";
		public const string PDF_ERRID_OPENACTION = "D150010";
		public const string PDF_ERRID_HIGH_ENCRYPT = "D150011";

		private string sErrId;
		private string sErrInfo;

		public string ErrID
		{
			get { return this.sErrId; }
			set { this.sErrId = value; }
		}

		public string ErrInfo
		{
			get { return this.sErrInfo; }
			set { this.sErrInfo = value; }
		}
	}
}
