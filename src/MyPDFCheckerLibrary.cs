/*
 * Checks a PDF opened with iTextSharp's PdfReader against a set of document rules: A4-sized
 * upright pages, page thumbnails, no encryption, font embedding, an open action at 100% zoom on
 * page 1, and linked bookmarks. Open must succeed first, since the checks that inspect the
 * document read the shared reader field. Most public checks clear the shared error list, record
 * CSPDFErrInfo entries as they find problems and return true on a pass, so callers read ErrCount
 * and ErrGet after each call, before the next call clears them. PageCheack takes one page number
 * per call; the thumbnail result accumulates across calls until the next Open, and GetThumbCheck
 * reports it.
 */
using System;
using iTextSharp.text.pdf;

namespace CSPDFCheckerLibrary
{
	public class MyPDFCheckerLibrary
	{
		#region プロパティ定義

		/// <summary>
		/// Owned by this object: Open closes any previous reader before opening another, and the
		/// finalizer closes the last one. It is null until Open gets past the file-name test, so
		/// reader-based checks called earlier fail with PDF_ERRID_READ.
		/// </summary>
		private PdfReader reader;
		/// <summary>
		/// Number of outline items reached by OutlinesCheckWork; reset by OutlinesCheck and
		/// returned by GetOutlinesNum, so it only has meaning after OutlinesCheck.
		/// </summary>
		private int OutlinesCnt;
		/// <summary>
		/// One-based position of the page that the open action points to. SearchStartPageNo counts
		/// pages in tree order to set it.
		/// </summary>
		private int StartPageNo;
		/// <summary>
		/// Set true by Open and set to false by PageCheack when a page has no thumbnail.
		/// </summary>
		private bool PageThumbFlag = true;
		private CSPDFErrInfoList pErrInfoList;
		/// <summary>
		/// Used as the ErrInfo of PDF_ERRID_READ entries; Open sets it even when the name is null.
		/// </summary>
		private string PdfFileName = "";
		#endregion
		#region コンストラクタ・デストラクタ

		//----------------------------
		//	コンストラクタ
		//----------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MyPDFCheckerLibrary()
		{
			// Same values as the field initializers; reader stays null until Open.
			reader = null;
			OutlinesCnt = 0;
			StartPageNo = 0;
			this.PageThumbFlag = true;
			pErrInfoList = new CSPDFErrInfoList();
			this.PdfFileName = "";
		}

		//----------------------------
		//	デストラクタ
		//----------------------------
		/// <summary>
		/// デストラクタ
		/// </summary>
		~MyPDFCheckerLibrary()
		{
			// An exception escaping a finalizer ends the process, so Close errors are swallowed
			// here. There is no Dispose, so the reader is released only here or by the next Open.
			try
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
			catch
			{
			}
		}
		#endregion
		#region パブリック・メソッド

		//----------------------------
		//	オープン処理
		//----------------------------
		/// <summary>
		/// オープン処理
		/// </summary>
		/// <param name="strFileName">入力ファイル名</param>
		public bool Open(string strFileName)
		{
			bool ret = false;

			try
			{
				// エラー情報をクリアする
				pErrInfoList.Clear();
				// Reset for each document, so thumbnail results from a previously opened file do
				// not carry over.
				this.PageThumbFlag = true;
				this.PdfFileName = strFileName;

				// A null name is reported as a read error with null detail instead of being passed
				// to PdfReader.
				if (this.PdfFileName == null)
				{
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_READ, this.PdfFileName);
					return ret;
				}

				// Releases the previous document before replacing it, which lets one instance
				// check several files in turn.
				if (reader != null)
				{
					reader.Close();
				}

				// Pdfファイルをオープン
				reader = new PdfReader(strFileName);

				// Pdfファイルが破損していないか
				// Without a Root entry there is no document catalog. The method then returns false
				// but adds no error entry.
				PdfObject documentCatalog = reader.Trailer.Get(PdfName.ROOT);

				if (documentCatalog != null)
				{
					ret = true;
				}

			}
			catch (BadPasswordException)	//暗号化
			{
				// A file iTextSharp cannot open for lack of a password lands here and is reported
				// as PDF_ERRID_HIGH_ENCRYPT with no detail, separate from PDF_ERRID_ENCRYPT, which
				// EncryptCheck records for files that did open.
				this.pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_HIGH_ENCRYPT, null);
			}
			catch (Exception ex)
			{
				// Encryption that iTextSharp does not support surfaces as a general exception and
				// is recognised only by this message text; every other exception becomes
				// PDF_ERRID_READ with the file name.
				if (ex.Message.Contains("Unknown encryption type"))
				{
					this.pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_HIGH_ENCRYPT, null);
				}
				else
				{
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_READ, this.PdfFileName);
				}
			}
			return ret;
		}

		//----------------------------
		//	ページチェック
		//----------------------------
		/// <summary>
		/// ページチェック
		/// </summary>
		/// <param name="nPageNo">処理対象ページ番号</param>
		public bool PageCheack(int nPageNo)
		{
			bool ret = false;

			// The thumbnail step only updates PageThumbFlag and adds no entry, so the return value
			// and any layout entry come from PageLayoutCheck; any exception from either step
			// becomes a read error and false.
			try
			{
				// エラー情報をクリアする
				pErrInfoList.Clear();

				// ページ サムネール チェック
				PageThumbCheck(nPageNo);

				// ページ レイアウト チェック
				ret = PageLayoutCheck(nPageNo);
			}
			catch (Exception)
			{
				pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_READ, PdfFileName);
			}
			return ret;
		}

		//----------------------------
		//	ページサイズ取得処理
		//----------------------------
		/// <summary>
		/// ページサイズ取得
		/// </summary>
		/// <param name="nPageNo">処理対象ページ番号</param>
		/// <param name="Width">ページサイズ幅</param>
		/// <param name="Height">ページサイズ高さ</param>
		/// <param name="Rotate">ページ回転指示</param>
		private bool GetPageSize(int nPageNo, ref int Width, ref int Height, ref int Rotate)
		{
			// Returns true or throws; there is no path that returns false.
			bool ret = false;

			try
			{
				// Sizes are truncated to whole points, e.g. 595.28 x 841.89 becomes 595 x 841.
				// PdfReader.GetPageSize gives the size without applying /Rotate, which is read
				// separately below.
				Width = (int)reader.GetPageSize(nPageNo).Width;
				Height = (int)reader.GetPageSize(nPageNo).Height;

				PdfDictionary pageObj = reader.GetPageN(nPageNo);
				PdfNumber rotate = pageObj.GetAsNumber(PdfName.ROTATE);

				// A page without a /Rotate entry is treated as 0.
				if (rotate != null)
				{
					Rotate = rotate.IntValue;
				}
				else
				{
					Rotate = 0;
				}

				ret = true;
			}
			catch
			{
				// Failures reach PageCheack, which reports them as a read error.
				throw;
			}

			return ret;
		}

		//----------------------------
		//	ページレイアウトチェック
		//----------------------------
		/// <param name="nPageNo">処理対象ページ番号</param>
		private bool PageLayoutCheck(int nPageNo)
		{
			bool ret = false;
			int nWidth = 0, nHeight = 0, nRotate = 0;

			// ページサイズ取得
			if (GetPageSize(nPageNo, ref nWidth, ref nHeight, ref nRotate))
			{
				// A4 (595 x 842) 前後のサイズか
				if (nWidth > 581 && nWidth < 610 && nHeight > 825 && nHeight < 859)
				{
					// Bounds are exclusive, so widths 582..609 and heights 826..858 pass: 595 x
					// 842 and 595 x 841 pass, while a landscape 842 x 595 page fails. Only
					// rotation values of exactly 0 or 180 pass; 90, 270 or 360 fail.
					if (nRotate == 0 || nRotate == 180)
					{
						ret = true;
						return ret;
					}
				}

				// Reached for any size or rotation failure; the detail is the page number, e.g.
				// "3".
				pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_LAYOUT, nPageNo.ToString());
			}

			return ret;
		}

		//----------------------------
		//	PDFページ数取得
		//----------------------------
		/// <summary>
		/// PDFページ数取得
		/// </summary>
		/// <param name="nPageNum">PDFページ数</param>
		public bool GetPdfPageNum(ref int nPageNum)
		{
			// Unlike the other public checks it does not clear the error list, so inside FontCheck
			// it adds only the read error when the page count cannot be read.
			bool ret = false;

			try
			{
				nPageNum = reader.NumberOfPages;
				ret = true;
			}
			catch
			{
				pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_READ, PdfFileName);
			}

			return ret;
		}

		//----------------------------
		//	PDFサムネールチェック
		//----------------------------
		/// <summary>
		/// PDFサムネールチェック
		/// </summary>
		public bool GetThumbCheck()
		{
			// エラー情報をクリアする
			pErrInfoList.Clear();

			// Reflects every PageCheack call since the last Open: one page without /Thumb makes it
			// false for good, and if no page was checked it stays true.
			if (this.PageThumbFlag == false)
			{
				pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_PAGETHUMB, null);
			}

			return this.PageThumbFlag;
		}

		private void PageThumbCheck(int nPage)
		{
			try
			{
				// サムネール オブジェクト チェック
				if (IsPdfNameObject(nPage, PdfName.THUMB) == false)
				{
					// Only ever clears the flag; a page with a thumbnail leaves it as it is.
					PageThumbFlag = false;
				}
			}
			catch
			{
				throw;
			}
		}

		//----------------------------
		//	PDFパスワードセキュリティチェック
		//----------------------------
		/// <summary>
		/// PDFパスワードセキュリティチェック
		/// </summary>
		public bool EncryptCheck()
		{
			bool ret = false;

			try
			{
				// エラー情報をクリアする
				pErrInfoList.Clear();

				// Only documents that opened reach this test, so an encrypted one that opened
				// still fails here with PDF_ERRID_ENCRYPT.
				if (reader.IsEncrypted() == false)
				{
					ret = true;
				}
				else
				{
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_ENCRYPT, null);
				}
			}
			catch
			{
				pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_READ, PdfFileName);
			}

			return ret;
		}

		//----------------------------
		//	PDFフォント埋め込みチェック
		//----------------------------
		/// <summary>
		/// PDFフォント埋め込みチェック	
		/// </summary>
		public bool FontCheck()
		{
			// Starts true, so a document with zero pages, or whose pages have no /Resources or
			// only XObject-based resources, passes.
			bool ret = true;
			int nPageNum = 0;

			try
			{
				PdfDictionary fontObj = null;

				// エラー情報をクリアする
				pErrInfoList.Clear();

				// PDFページ数取得
				if (GetPdfPageNum(ref nPageNum) == false)
				{
					return false;
				}

				PdfDictionary objD;
				// Pages are visited in order, and the loop stops at the first page whose check
				// returns false; ret then holds that result.
				for (int nPage = 1; nPage <= nPageNum; nPage++)
				{
					// ページ辞書取得
					objD = reader.GetPageN(nPage);

					// リソース辞書取得
					PdfDictionary resD = objD.GetAsDict(PdfName.RESOURCES);

					// A page with /Font has each font checked by FontSearch; without /Font but
					// with /XObject the page is skipped; with neither, FontSearchSub runs on the
					// resource dictionary itself and looks for a descriptor or for /R or /F
					// arrays.
					if (resD != null)
					{
						// フォント辞書取得
						fontObj = resD.GetAsDict(PdfName.FONT);

						// フォント辞書が存在しない場合
						if (fontObj == null)
						{
							// XObject があれば継続（XObject辞書の数が多いので、直接、XObjectを調査する事）
							if (resD.GetDirectObject(PdfName.XOBJECT) != null)
							{
							}
							else
							{
								// 直接XObjectの配下を調査
								ret = FontSearchSub(resD, true);

								if (ret)
								{
									// フォントが埋め込まれていない場合
								}
								else
								{
									break;
								}
							}
						}
						else
						{
							// フォント埋め込み検査
							ret = FontSearch(fontObj);

							if (ret == false)
							{
								break;
							}
						}
					}
				}
			}
			catch
			{
				// Any exception ends the check as a read error, including a font entry that is not
				// a dictionary, which reaches FontSearchSub as null.
				pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_READ, PdfFileName);
				ret = false;
			}

			return ret;
		}

		//----------------------------
		//	PDFフォント検索
		//----------------------------
		/// <summary>
		/// PDFフォント検索
		/// </summary>
		/// <param name="inObjD">フォント辞書</param>
		private bool FontSearch(PdfDictionary inObjD)
		{
			bool ret = true;
			PdfName name = null;
			PdfDictionary dict = null;
			PdfObject[] keys = null;

			try
			{
				keys = new PdfObject[inObjD.Keys.Count];
				inObjD.Keys.CopyTo(keys, 0);

				for (int i = 0; i < inObjD.Keys.Count; i++)
				{
					// Each key is a name such as /F1; dropping the leading slash and building a
					// new PdfName gives the same key back for GetAsDict.
					name = new PdfName(keys[i].ToString().Substring(1));
					dict = inObjD.GetAsDict(name);
					ret = FontSearchSub(dict, true);
					// Stops at the first font that FontSearchSub rejects; an empty font dictionary
					// returns true.
					if (ret == false)
					{
						// フォントが埋め込まれている場合
						break;
					}
					else
					{
						// フォントが埋め込まれていない場合
					}
				}
			}
			catch
			{
				throw;
			}
			return ret;
		}

		/// <summary>
		/// Judges one font or resource dictionary: true when no embedded font program is found,
		/// false otherwise. chkRFFlg is true at the top level; nested calls pass false, so a nested
		/// dictionary with neither /FontDescriptor nor /DescendantFonts is accepted instead of
		/// searched further.
		/// </summary>
		private bool FontSearchSub(PdfDictionary inObjD, bool chkRFFlg)
		{
			bool ret = false;
			PdfDictionary dict = null;
			PdfArray outObjA = null;

			try
			{

				// フォントディスクリプタ辞書取得
				dict = inObjD.GetAsDict(PdfName.FONTDESCRIPTOR);

				// Composite fonts keep their descriptors on the fonts listed under
				// /DescendantFonts instead of directly.
				if (dict == null)
				{
					outObjA = inObjD.GetAsArray(PdfName.DESCENDANTFONTS);

					if (outObjA == null)
					{
						// リソース辞書でなければ、OK
						if (chkRFFlg == false)
						{
							return true;
						}

						// XOBJECTの探索
						outObjA = inObjD.GetAsArray(PdfName.R);
						// The /R array is tried first and then /F; entries are searched one level
						// deep with chkRFFlg false.
						if (outObjA == null)
						{
							outObjA = inObjD.GetAsArray(PdfName.F);
						}

						if (outObjA == null)
						{
							return true;
						}

						// ret starts false, so an empty /R or /F array returns false.
						for (int i = 0; i < outObjA.ArrayList.Count; i++)
						{
							dict = outObjA.GetAsDict(i);
							ret = FontSearchSub(dict, false);

							if (ret == false)
							{
								// フォントが埋め込まれている
								break;
							}
						}
					}
					else
					{
						// Entries without a descriptor leave ret unchanged, so an empty
						// /DescendantFonts array, or one whose fonts all lack descriptors, returns
						// false.
						for (int i = 0; i < outObjA.ArrayList.Count; i++)
						{
							dict = outObjA.GetAsDict(i);
							dict = dict.GetAsDict(PdfName.FONTDESCRIPTOR);

							if (dict != null)
							{
								ret = LastFontCheck(dict);
								if (ret == false)
								{
									break;
								}
							}
						}
					}
				}
				else
				{
					ret = LastFontCheck(dict);
				}

			}
			catch
			{
				throw;
			}
			return ret;
		}

		/// <summary>
		/// /FontFile, /FontFile2 and /FontFile3 are the descriptor keys that hold an embedded font
		/// program; the check passes only when all three are absent, and otherwise records
		/// PDF_ERRID_FONT.
		/// </summary>
		private bool LastFontCheck(PdfDictionary inObjD)
		{
			bool ret = false;

			// 最終FontフィールドにFontFileFieldがあるか判定
			if (inObjD.GetDirectObject(PdfName.FONTFILE) == null &&
				inObjD.GetDirectObject(PdfName.FONTFILE2) == null &&
				inObjD.GetDirectObject(PdfName.FONTFILE3) == null)
			{
				// フォントが埋め込まれていない場合
				ret = true;
			}
			else
			{
				pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_FONT, null);
			}

			return ret;
		}

		//----------------------------
		//	オープンアクションチェック
		//----------------------------
		/// <summary>
		/// オープンアクションチェック
		/// </summary>
		public bool OpenActionCheck()
		{
			bool ret = false;
			PdfArray objA = null;

			try
			{
				// エラー情報をクリアする
				pErrInfoList.Clear();

				// 開始ページ番号初期化
				StartPageNo = 0;

				//オープンアクション取得
				PdfObject obj = reader.Catalog.GetDirectObject(PdfName.OPENACTION);

				// A document without /OpenAction is reported with a label as detail and fails.
				if (obj == null)
				{
					// [デフォルト]を表示するかチェック
					this.pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_OPENACTION, "デフォルト");
					return ret;
				}
				else
				{
					// /OpenAction is either a destination array or an action dictionary whose /D
					// holds the destination; any object that is neither fails the cast and ends as
					// a read error.
					if (obj.GetType() == typeof(PdfArray))
					{
						objA = (PdfArray)obj;
					}
					else
					{
						PdfDictionary objD = (PdfDictionary)obj;
						objA = objD.GetAsArray(PdfName.D);
						if (null == objA)
						{
							// [デフォルト]を表示するかチェック
							pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_OPENACTION, "デフォルト");
							return ret;
						}
					}
				}

				// "100％" 判定実施
				ret = BairitsuCheck(objA);

				// The destination's first element is the target page; when it is a page number and
				// not a reference, GetAsIndirectObject gives null, the start-page test below is
				// skipped, and ret keeps the zoom result.
				PdfIndirectReference firstObj = objA.GetAsIndirectObject(0);

				// トレイラから
				PdfDictionary trailerD = reader.Trailer;

				//	"ルート"取出し
				PdfIndirectReference rootRef = (PdfIndirectReference)trailerD.Get(PdfName.ROOT);
				// Root and /Pages must be indirect references; a direct object fails the cast and
				// is reported as a read error.
				PdfDictionary catalogD = (PdfDictionary)reader.GetPdfObject(rootRef.Number);
				PdfIndirectReference pages = (PdfIndirectReference)catalogD.Get(PdfName.PAGES);


				// 開始ページ取得
				if (pages != null)
				{
					// オープンアクションのページNo検索
					if (firstObj != null)
					{
						// StartPageNo was reset above, so it counts pages from 1 in tree order; if
						// the target page is never found, nothing is added for the start page.
						if (SearchStartPageNo(pages.Number, firstObj.Number))
						{
							if (StartPageNo != 1)
							{
								// Example: an open action aimed at the third page records "3" and
								// fails the check even when the zoom passed.
								pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_STARTPAGE, StartPageNo.ToString());
								ret = false;
							}
						}
					}
				}
			}
			catch
			{
				this.pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_READ, PdfFileName);
			}

			return ret;
		}

		/// <summary>
		/// Judges the destination's view mode: true only for /XYZ with zoom exactly 1.0 or for a
		/// type not listed below; each rejected mode adds one PDF_ERRID_OPENACTION entry with a
		/// label. Contains matches the name at any position in the array, and the first listed
		/// match wins.
		/// </summary>
		private bool BairitsuCheck(PdfArray objArry)
		{
			bool ret = false;
			try
			{
				// currentpage 100
				if (objArry.ArrayList.Contains(PdfName.XYZ))
				{
					// Index 4 of [page /XYZ left top zoom] is the zoom. When it is null or 0, the
					// viewer's current zoom is kept, which is reported as the default.
					if (objArry.GetAsNumber(4) == null || objArry.GetAsNumber(4).FloatValue == 0)
					{
						pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_OPENACTION, "デフォルト");
					}
					else if (objArry.GetAsNumber(4).FloatValue != 1.0)
					{
						// The percentage is truncated: zoom 1.5 gives "150%" and 0.333 gives
						// "33%".
						int nPercent = (int)(objArry.GetAsNumber(4).FloatValue * 100);
						pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_OPENACTION, nPercent.ToString() + "%");
					}
					else
					{
						ret = true;
					}
				}
				else if (objArry.ArrayList.Contains(PdfName.FIT))
				{
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_OPENACTION, "｢全体表示｣");
				}
				else if (objArry.ArrayList.Contains(PdfName.FITH))
				{
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_OPENACTION, "｢幅に合わせる｣");
				}
				else if (objArry.ArrayList.Contains(PdfName.FITBH))
				{
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_OPENACTION, "｢描写領域の幅に合わせる｣");
				}
				else if (objArry.ArrayList.Contains(PdfName.FITV))
				{
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_OPENACTION, "｢高さに合わせる｣");
				}
				else if (objArry.ArrayList.Contains(PdfName.FITBV))
				{
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_OPENACTION, "｢描写領域の高さに合わせる｣");
				}
				else
				{
					// Destination types not tested above, such as /FitR or /FitB, pass.
					ret = true;
				}
			}
			catch
			{
				throw;
			}

			return ret;
		}

		/// <summary>
		/// Walks the page tree depth-first from object iObjectNo, adding one to StartPageNo for
		/// each /Page leaf until it reaches the leaf whose object number is iStartObjectNo.
		/// Example: root kids [node(kids p1, p2), p3] with target p3 counts 1, 2, 3 and leaves
		/// StartPageNo at 3. Matching uses the object number only, and a node without /Type throws,
		/// which OpenActionCheck reports as a read error.
		/// </summary>
		private bool SearchStartPageNo(int iObjectNo, int iStartObjectNo)
		{
			// return TRUE：一致  FALSE：不一致
			bool ret = false;
			try
			{
				PdfDictionary nodeD = (PdfDictionary)reader.GetPdfObject(iObjectNo);

				if (nodeD.Get(PdfName.TYPE).ToString() == PdfName.PAGE.ToString())
				{
					StartPageNo++;

					if (iObjectNo == iStartObjectNo)
					{
						ret = true;
					}
					return ret;
				}

				PdfArray kids = nodeD.GetAsArray(PdfName.KIDS);

				// An intermediate node without /Kids adds no pages.
				if (kids == null)
				{
					return ret;
				}

				PdfIndirectReference kidRef;
				for (int i = 0; i < kids.ArrayList.Count; i++)
				{
					kidRef = kids.GetAsIndirectObject(i);

					// Kids that are not indirect references are skipped and add nothing to the
					// count.
					if (kidRef != null)
					{
						if (SearchStartPageNo(kidRef.Number, iStartObjectNo))
						{
							ret = true;
							break;
						}
					}
				}
			}
			catch
			{
				throw;
			}

			return ret;
		}

		//----------------------------
		//	アウトライン　ページ数取得
		//----------------------------
		/// <summary>
		/// アウトライン　ページ数取得
		/// </summary>
		public int GetOutlinesNum()
		{
			return OutlinesCnt;
		}

		/// <summary>
		/// OutlineLinkCheck
		/// </summary>
		private bool OutlineLinkCheck(PdfDictionary chkobj)
		{
			// An outline item passes when it has an /A action or a /Dest, and with neither it
			// records PDF_ERRID_LINKOUTLINES; only presence is tested, not where the link points.
			bool ret = false;
			try
			{
				PdfObject obj = chkobj.Get(PdfName.A);

				if (obj == null)
				{
					obj = chkobj.Get(PdfName.DEST);

					if (obj == null)
					{
						// アウトラインのリンクが存在しない
						pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_LINKOUTLINES, null);

						return ret;
					}
				}

				ret = true;
			}
			catch
			{
				throw;
			}

			return ret;
		}

		//----------------------------
		//	アウトラインチェック
		//----------------------------
		/// <summary>
		/// アウトラインチェック
		/// </summary>
		private bool OutlinesCheckWork(PdfDictionary next)
		{
			// Walks the outline tree: for the item in next it checks and counts its first child
			// and recurses into it, then checks next's own link if it has a /Title, then moves
			// along /Next, counting each sibling. The root outline dictionary has no /Title, so
			// its own link is not tested. Returns false at the first item without a link.
			bool ret = false;
			try
			{
				PdfDictionary firstD;

				while (true)
				{
					// 上位Outline指定あり？
					PdfIndirectReference firstObj = (PdfIndirectReference)next.Get(PdfName.FIRST);

					// 上位Outlineリンクチェック
					if (firstObj != null)
					{
						// The first child's link is tested here and again as a /Title item inside
						// the recursive call, but it is counted only once.
						firstD = (PdfDictionary)reader.GetPdfObject(firstObj.Number);

						if (OutlineLinkCheck(firstD) == false)
						{
							return ret;
						}

						// アウトラインリンク位置数加算
						OutlinesCnt++;
						if (OutlinesCheckWork(firstD) == false)
						{
							return ret;
						}
					}

					// アウトライン指定 有り？
					PdfObject titleObj = next.Get(PdfName.TITLE);

					if (titleObj != null)
					{
						// アウトラインリンクチェック
						if (OutlineLinkCheck(next) == false)
						{
							return ret;
						}
					}

					// 次に同じレベルのアウトラインは何か？を取得して、リンクチェック
					PdfIndirectReference nextObj = (PdfIndirectReference)next.Get(PdfName.NEXT);

					// Example: root with First A, A.Next B, no children: A is counted on entry
					// (1), B on the /Next step (2), and the walk ends when B has no /Next.
					if (nextObj == null)
					{
						ret = true;
						break;
					}
					else
					{
						// 置き換え
						next = (PdfDictionary)reader.GetPdfObject(nextObj.Number);

						// アウトラインリンク位置数加算
						OutlinesCnt++;
					}
				}
			}
			catch
			{
				throw;
			}

			return ret;
		}

		//----------------------------
		//	アウトラインチェック
		//----------------------------
		/// <summary>
		/// アウトラインチェック
		/// </summary>
		public bool OutlinesCheck()
		{
			bool ret = false;

			try
			{
				// エラー情報をクリアする
				pErrInfoList.Clear();

				// アウトラインページ位置数初期化
				OutlinesCnt = 0;

				// ルートカタログ取得
				PdfIndirectReference Outlines = (PdfIndirectReference)reader.Catalog.Get(PdfName.OUTLINES);

				// A missing /Outlines is reported as PDF_ERRID_NOOUTLINES; a direct /Outlines
				// dictionary fails the cast above and ends as a read error.
				if (Outlines == null)
				{
					// アウトラインが存在しない
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_NOOUTLINES, null);
					return ret;
				}

				// アウトライン辞書取得
				PdfDictionary outlineD = (PdfDictionary)reader.GetPdfObject(Outlines.Number);

				// アウトラインチェック
				ret = OutlinesCheckWork(outlineD);

				// An outline root with no /First passes the walk with a count of 0 and is then
				// reported as having no outlines.
				if (ret && OutlinesCnt == 0)
				{
					pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_NOOUTLINES, null);
					ret = false;
				}
			}
			catch
			{
				pErrInfoList.add(CSPDFErrInfo.PDF_ERRID_READ, PdfFileName);
			}

			return ret;
		}

		//----------------------------
		//	Nameオブジェクトチェック
		//----------------------------
		/// <summary>
		/// Nameオブジェクトチェック
		/// </summary>
		/// <param name="nPage">ページ数</param>
		/// <param name="CkPdfName">Name</param>		
		private bool IsPdfNameObject(int nPage, PdfName CkPdfName)
		{
			bool ret = false;

			// A null name gives false without touching the reader.
			if (CkPdfName == null)
			{
				return ret;
			}

			try
			{
				// Nameオブジェクト取得、ヌルでなければNameオブジェクトあり
				if (GetPdfObject(nPage, CkPdfName) != null)
				{
					ret = true;
				}
			}
			catch
			{
				throw;
			}

			return ret;
		}

		//----------------------------
		//	ページ辞書内のNameオブジェクト取得
		//----------------------------
		/// <summary>
		/// ページ辞書内のNameオブジェクト取得
		/// </summary>
		/// <param name="nPage">>ページ数</param>
		/// <param name="targetPdfObject">Name</param>
		private PdfObject GetPdfObject(int nPage, PdfName targetPdfObject)
		{
			PdfObject ret = null;

			if (targetPdfObject == null)
			{
				return ret;
			}

			try
			{
				// Only the page's own dictionary entry is read; a key that is present counts
				// whatever its value.
				PdfDictionary pageD = reader.GetPageN(nPage);
				ret = pageD.Get(targetPdfObject);
			}
			catch
			{
				throw;
			}

			return ret;
		}
		#endregion
		#region Public関数

		//----------------------------
		//	現在エラー数取得
		//----------------------------
		/// <summary>
		/// 現在エラー数取得
		/// </summary>
		public int ErrCount()
		{
			// Call after a check and before the next one, which may clear the list.
			return pErrInfoList.Count();
		}

		//----------------------------
		//	エラー情報取得
		//----------------------------
		/// <summary>
		/// エラー情報取得
		/// </summary>
		/// <param name="index">index</param>
		public CSPDFErrInfo ErrGet(int index)
		{
			return pErrInfoList.Get(index);
		}
		#endregion
	}
}
