// Stand-in: the iTextSharp 4.x names that src/ calls and that the served port
// (iTextSharp.LGPLv2.Core) spells otherwise. Each member hands on to the port's own member.
using System.Collections.Generic;

namespace iTextSharp.text.pdf
{
    internal static class PdfNameUpperCase
    {
        extension(PdfName)
        {
            public static PdfName ROOT => PdfName.Root;
            public static PdfName ROTATE => PdfName.Rotate;
            public static PdfName THUMB => PdfName.Thumb;
            public static PdfName RESOURCES => PdfName.Resources;
            public static PdfName FONT => PdfName.Font;
            public static PdfName XOBJECT => PdfName.Xobject;
            public static PdfName FONTDESCRIPTOR => PdfName.Fontdescriptor;
            public static PdfName DESCENDANTFONTS => PdfName.Descendantfonts;
            public static PdfName FONTFILE => PdfName.Fontfile;
            public static PdfName FONTFILE2 => PdfName.Fontfile2;
            public static PdfName FONTFILE3 => PdfName.Fontfile3;
            public static PdfName OPENACTION => PdfName.Openaction;
            public static PdfName PAGES => PdfName.Pages;
            public static PdfName XYZ => PdfName.Xyz;
            public static PdfName FIT => PdfName.Fit;
            public static PdfName FITH => PdfName.Fith;
            public static PdfName FITBH => PdfName.Fitbh;
            public static PdfName FITV => PdfName.Fitv;
            public static PdfName FITBV => PdfName.Fitbv;
            public static PdfName PAGE => PdfName.Page;
            public static PdfName KIDS => PdfName.Kids;
            public static PdfName DEST => PdfName.Dest;
            public static PdfName FIRST => PdfName.First;
            public static PdfName TITLE => PdfName.Title;
            public static PdfName NEXT => PdfName.Next;
            public static PdfName OUTLINES => PdfName.Outlines;
        }

        public static void CopyTo(this ICollection<PdfName> keys, PdfObject[] array, int index)
        {
            new List<PdfObject>(keys).CopyTo(array, index);
        }
    }
}
