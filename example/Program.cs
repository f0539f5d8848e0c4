/*
 * Opens each PDF path given as an argument with one shared checker and runs its checks in a fixed
 * order. If Open fails, the rest of that file is skipped. Otherwise the page count sets how many
 * page checks run, and then the thumbnail, encryption, font, open-action and outline checks
 * follow. Print writes each result together with the findings the checker holds after that call.
 */
using System;
using CSPDFCheckerLibrary;

namespace CSPDFCheckerExample
{
	/// <summary>
	/// Runs every check of MyPDFCheckerLibrary on each PDF file named on the command line.
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			MyPDFCheckerLibrary checker = new MyPDFCheckerLibrary();

			foreach (string fileName in args)
			{
				Console.WriteLine(fileName);
				// A failed Open skips every later check for this file, but Print still lists why
				// it failed.
				if (Print(checker, "Open", checker.Open(fileName)) == false)
				{
					continue;
				}

				int nPageNum = 0;
				bool ret = checker.GetPdfPageNum(ref nPageNum);
				Print(checker, "GetPdfPageNum " + nPageNum, ret);
				// Pages are numbered from 1, so this runs nPageNum times, and not at all when the
				// count is 0.
				for (int nPage = 1; nPage <= nPageNum; nPage++)
				{
					Print(checker, "PageCheack " + nPage, checker.PageCheack(nPage));
				}
				Print(checker, "GetThumbCheck", checker.GetThumbCheck());
				Print(checker, "EncryptCheck", checker.EncryptCheck());
				Print(checker, "FontCheck", checker.FontCheck());
				Print(checker, "OpenActionCheck", checker.OpenActionCheck());
				Print(checker, "OutlinesCheck", checker.OutlinesCheck());
				Console.WriteLine("  GetOutlinesNum: " + checker.GetOutlinesNum());
			}
		}

		// Prints one check's result and every finding that it left.
		private static bool Print(MyPDFCheckerLibrary checker, string checkName, bool result)
		{
			Console.WriteLine("  " + checkName + ": " + result);
			for (int i = 0; i < checker.ErrCount(); i++)
			{
				CSPDFErrInfo errInfo = checker.ErrGet(i);
				Console.WriteLine("    " + errInfo.ErrID + " " + errInfo.ErrInfo);
			}
			return result;
		}
	}
}
