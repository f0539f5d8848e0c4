/*
 * Builds small PDFs as text in temporary files, writing the cross-reference table by hand. Each
 * test opens one with MyPDFCheckerLibrary and compares the check's bool result and its findings,
 * read as "ErrID ErrInfo" strings, to the expected ones. WritePdf numbers the objects and writes
 * the xref table. Pages and OnePage build the catalog and page tree on top of it, and Encrypted
 * passes a OnePage file through iTextSharp's PdfEncryptor. Opened requires a clean Open before a
 * check runs, so any findings come from that check alone.
 */
using System;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using Xunit;

namespace CSPDFCheckerLibrary.Tests
{
	public class MyPDFCheckerLibraryTests
	{
		/// <summary>
		/// Every page points to object 2 as its parent, which is where Pages and OnePage put the
		/// page tree; 595 by 842 points is A4 portrait.
		/// </summary>
		private const string A4 = "/Type /Page /Parent 2 0 R /MediaBox [0 0 595 842]";
		/// <summary>
		/// An inline /Thumb dictionary rather than an image stream, which is enough for
		/// GetThumbCheck to pass in these tests.
		/// </summary>
		private const string Thumb = " /Thumb << /Width 1 /Height 1 >>";
		/// <summary>
		/// The descriptor has no FontFile entry, so FontCheck passes on this font.
		/// </summary>
		private const string Type1 = "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /FontDescriptor << /FontName /Helvetica >> >>";

		// Writes a PDF whose objects are numbered from 1 in the order given; object 1 is the
		// catalog.
		private static string WritePdf(params string[] objects)
		{
			StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
			// The subsection starts at object 0 and counts objects plus 1, because entry 0 must be
			// the free entry with generation 65535.
			StringBuilder xref = new StringBuilder("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
			for (int i = 0; i < objects.Length; i++)
			{
				// Each offset is the UTF-8 byte count written so far, matching File.WriteAllText's
				// default UTF-8 without BOM; the first object gets 0000000009, the length of
				// "%PDF-1.4\n".
				xref.Append(Encoding.UTF8.GetByteCount(pdf.ToString()).ToString("D10") + " 00000 n \n");
				pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
			}
			// startxref must give the byte offset of the "xref" keyword, which is appended right
			// after this point.
			int startXref = Encoding.UTF8.GetByteCount(pdf.ToString());
			pdf.Append(xref + "trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + startXref + "\n%%EOF\n");
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
			File.WriteAllText(path, pdf.ToString());
			return path;
		}

		// Writes a catalog with the entries given, its page tree and the pages given, numbered from 3.
		private static string Pages(string catalog, params string[] pages)
		{
			// With two pages this gives objects 1 catalog, 2 page tree, 3 and 4 pages, and kids "3
			// 0 R 4 0 R ".
			string[] objects = new string[2 + pages.Length];
			string kids = "";
			objects[0] = "<< /Type /Catalog /Pages 2 0 R " + catalog + " >>";
			for (int i = 0; i < pages.Length; i++)
			{
				kids += (i + 3) + " 0 R ";
				objects[i + 2] = "<< " + pages[i] + " >>";
			}
			// The tree is filled in after the loop, because its kids list is only complete then.
			objects[1] = "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Length + " >>";
			return WritePdf(objects);
		}

		// One A4 page with a thumbnail, object 3, whose font F1 is object 4; the catalog gets the
		// entries given, and more objects follow from number 5.
		private static string OnePage(string catalog, string font, params string[] more)
		{
			string[] objects = new string[4 + more.Length];
			objects[0] = "<< /Type /Catalog /Pages 2 0 R " + catalog + " >>";
			objects[1] = "<< /Type /Pages /Kids [3 0 R] /Count 1 >>";
			objects[2] = "<< " + A4 + Thumb + " /Resources << /Font << /F1 4 0 R >> >> >>";
			objects[3] = font;
			// Index 4 becomes object 5, so the extra objects answer to "5 0 R" onward in the
			// tests.
			more.CopyTo(objects, 4);
			return WritePdf(objects);
		}

		private static string Encrypted(byte[] userPassword)
		{
			string plain = OnePage("", Type1);
			string path = plain + ".enc.pdf";
			using (FileStream os = new FileStream(path, FileMode.Create))
			{
				// The arguments are the user password, the owner password "owner", permissions 0
				// and strength true. A null user password lets the file open without one, leaving
				// only an owner password.
				PdfEncryptor.Encrypt(new PdfReader(plain), os, userPassword, Encoding.ASCII.GetBytes("owner"), 0, true);
			}
			return path;
		}

		private static string[] Findings(MyPDFCheckerLibrary checker)
		{
			string[] findings = new string[checker.ErrCount()];
			for (int i = 0; i < findings.Length; i++)
			{
				CSPDFErrInfo errInfo = checker.ErrGet(i);
				findings[i] = errInfo.ErrID + " " + errInfo.ErrInfo;
			}
			return findings;
		}

		/// <summary>
		/// Asserts an empty finding list, so a later test failure can't come from Open.
		/// </summary>
		private static MyPDFCheckerLibrary Opened(string path)
		{
			MyPDFCheckerLibrary checker = new MyPDFCheckerLibrary();
			Assert.True(checker.Open(path));
			Assert.Empty(Findings(checker));
			return checker;
		}

		[Fact]
		public void OpenAndGetPdfPageNumCountPages()
		{
			MyPDFCheckerLibrary checker = Opened(Pages("", A4, A4));
			int nPageNum = 0;
			Assert.True(checker.GetPdfPageNum(ref nPageNum));
			Assert.Equal(2, nPageNum);
		}

		[Fact]
		public void OpenRefusesUnreadableFilesWithTheirName()
		{
			// GetTempFileName creates the file, which is then given non-PDF text. The
			// ".missing.pdf" name doesn't exist, and "" is also refused, each with exactly one
			// D150001 carrying the name.
			string notPdf = Path.GetTempFileName();
			File.WriteAllText(notPdf, "not a pdf");
			string missing = notPdf + ".missing.pdf";
			MyPDFCheckerLibrary checker = new MyPDFCheckerLibrary();
			foreach (string name in new string[] { missing, notPdf, "" })
			{
				Assert.False(checker.Open(name));
				Assert.Equal(new[] { "D150001 " + name }, Findings(checker));
			}
		}

		[Fact]
		public void OpenRefusesFileThatNeedsUserPassword()
		{
			MyPDFCheckerLibrary checker = new MyPDFCheckerLibrary();
			// Needing the user password makes Open fail with D150011 and empty info.
			Assert.False(checker.Open(Encrypted(Encoding.ASCII.GetBytes("user"))));
			Assert.Equal(new[] { "D150011 " }, Findings(checker));
		}

		[Fact]
		public void PageCheackPassesA4PortraitOnly()
		{
			// Rotating by 180 keeps portrait and passes. Letter size (612 by 792) and a 90
			// rotation each give D150002 with the page number.
			MyPDFCheckerLibrary checker = Opened(Pages("",
				A4, A4 + " /Rotate 180", "/Type /Page /Parent 2 0 R /MediaBox [0 0 612 792]", A4 + " /Rotate 90"));
			Assert.True(checker.PageCheack(1));
			Assert.True(checker.PageCheack(2));
			Assert.Empty(Findings(checker));
			Assert.False(checker.PageCheack(3));
			Assert.Equal(new[] { "D150002 3" }, Findings(checker));
			Assert.False(checker.PageCheack(4));
			Assert.Equal(new[] { "D150002 4" }, Findings(checker));
		}

		[Fact]
		public void GetThumbCheckNeedsThumbOnEveryPageOfTheOpenFile()
		{
			MyPDFCheckerLibrary checker = Opened(Pages("", A4 + Thumb, A4));
			checker.PageCheack(1);
			checker.PageCheack(2);
			Assert.False(checker.GetThumbCheck());
			Assert.Equal(new[] { "D150007 " }, Findings(checker));

			// Reopening the same checker makes GetThumbCheck judge only the new file's single
			// page.
			Assert.True(checker.Open(OnePage("", Type1)));
			checker.PageCheack(1);
			Assert.True(checker.GetThumbCheck());
			Assert.Empty(Findings(checker));
		}

		[Fact]
		public void EncryptCheckReportsOwnerPassword()
		{
			// With no user password, Open succeeds, but EncryptCheck still reports the owner
			// password as D150008.
			MyPDFCheckerLibrary checker = Opened(Encrypted(null));
			Assert.False(checker.EncryptCheck());
			Assert.Equal(new[] { "D150008 " }, Findings(checker));
			Assert.True(Opened(OnePage("", Type1)).EncryptCheck());
		}

		[Theory]
		[InlineData("<< /Type /Font /Subtype /TrueType /BaseFont /X /FontDescriptor 5 0 R >>", "/FontFile")]
		[InlineData("<< /Type /Font /Subtype /TrueType /BaseFont /X /FontDescriptor 5 0 R >>", "/FontFile2")]
		[InlineData("<< /Type /Font /Subtype /Type1 /BaseFont /X /FontDescriptor 5 0 R >>", "/FontFile3")]
		[InlineData("<< /Type /Font /Subtype /Type0 /BaseFont /X /DescendantFonts [<< /Subtype /CIDFontType2 /FontDescriptor 5 0 R >>] >>", "/FontFile2")]
		public void FontCheckReportsEmbeddedFont(string font, string fontFile)
		{
			MyPDFCheckerLibrary checker = Opened(OnePage("", font,
				"<< /Type /FontDescriptor /FontName /X " + fontFile + " 6 0 R >>",
				"<< /Length 0 >>\nstream\n\nendstream"));
			Assert.False(checker.FontCheck());
			Assert.Equal(new[] { "D150003 " }, Findings(checker));
		}

		[Fact]
		public void FontCheckPassesFontWithoutFontFile()
		{
			MyPDFCheckerLibrary checker = Opened(OnePage("", Type1));
			Assert.True(checker.FontCheck());
			Assert.Empty(Findings(checker));
		}

		[Theory]
		[InlineData("/OpenAction [3 0 R /XYZ 0 842 1]", null)]
		[InlineData("/OpenAction << /S /GoTo /D [3 0 R /XYZ null null 1.25] >>", "D150010 125%")]
		[InlineData("/OpenAction [3 0 R /Fit]", "D150010 ｢全体表示｣")]
		[InlineData("", "D150010 デフォルト")]
		public void OpenActionCheckWantsPage1At100Percent(string catalog, string finding)
		{
			MyPDFCheckerLibrary checker = Opened(OnePage(catalog, Type1));
			Assert.Equal(finding == null, checker.OpenActionCheck());
			Assert.Equal(finding == null ? new string[0] : new[] { finding }, Findings(checker));
		}

		[Fact]
		public void OpenActionCheckReportsStartPageAndFindingsKeepTheirOrder()
		{
			// Object 4 is the second page, so after the Fit finding comes D150009 with page 2.
			// ErrGet past the last finding gives null.
			MyPDFCheckerLibrary checker = Opened(Pages("/OpenAction [4 0 R /Fit]", A4, A4));
			Assert.False(checker.OpenActionCheck());
			Assert.Equal(new[] { "D150010 ｢全体表示｣", "D150009 2" }, Findings(checker));
			Assert.Null(checker.ErrGet(2));

			// GetPdfPageNum keeps the findings; every other check clears them.
			int nPageNum = 0;
			checker.GetPdfPageNum(ref nPageNum);
			Assert.Equal(2, checker.ErrCount());
			Assert.True(checker.EncryptCheck());
			Assert.Equal(0, checker.ErrCount());
		}

		[Fact]
		public void OutlinesCheckCountsNestedLinkedItems()
		{
			// Object 5 is the outline root, 6 and 7 are top-level siblings and 8 is a child of 6.
			// Items 6 and 8 link by /Dest and item 7 by a GoTo action. The count of 3 includes the
			// nested item.
			MyPDFCheckerLibrary checker = Opened(OnePage("/Outlines 5 0 R", Type1,
				"<< /Type /Outlines /First 6 0 R /Last 7 0 R /Count 3 >>",
				"<< /Title (1) /Parent 5 0 R /Next 7 0 R /First 8 0 R /Last 8 0 R /Dest [3 0 R /Fit] >>",
				"<< /Title (2) /Parent 5 0 R /Prev 6 0 R /A << /S /GoTo /D [3 0 R /Fit] >> >>",
				"<< /Title (1.1) /Parent 6 0 R /Dest [3 0 R /Fit] >>"));
			Assert.True(checker.OutlinesCheck());
			Assert.Empty(Findings(checker));
			Assert.Equal(3, checker.GetOutlinesNum());
		}

		[Fact]
		public void OutlinesCheckReportsMissingOutlinesAndLinks()
		{
			// A catalog without /Outlines gives D150004.
			MyPDFCheckerLibrary checker = Opened(OnePage("", Type1));
			Assert.False(checker.OutlinesCheck());
			Assert.Equal(new[] { "D150004 " }, Findings(checker));

			// An item with neither /Dest nor /A gives D150006.
			checker = Opened(OnePage("/Outlines 5 0 R", Type1,
				"<< /Type /Outlines /First 6 0 R /Last 6 0 R /Count 1 >>",
				"<< /Title (1) /Parent 5 0 R >>"));
			Assert.False(checker.OutlinesCheck());
			Assert.Equal(new[] { "D150006 " }, Findings(checker));
		}
	}
}
