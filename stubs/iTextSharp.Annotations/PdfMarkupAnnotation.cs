// Stand-in for the markup annotation classes of the iTextSharp annotations namespace
// (iTextSharp.text.pdf.annotations), which the served LGPL port (iTextSharp.LGPLv2.Core, v4.1.6)
// does not have and no package registry serves. Built on the port's PdfAnnotation; each property
// writes its PDF dictionary entry.
using System;

namespace iTextSharp.text.pdf.annotations
{
    public abstract class PdfMarkupAnnotation : PdfAnnotation
    {
        protected PdfMarkupAnnotation(PdfWriter writer, string subtype)
            : base(writer, null)
        {
            Put(PdfName.Subtype, new PdfName(subtype));
        }

        public new Rectangle Rectangle
        {
            set { Put(PdfName.Rect, new PdfRectangle(value)); }
        }

        public new BaseColor Color
        {
            set { Put(PdfName.C, new PdfArray(new float[] { value.R / 255f, value.G / 255f, value.B / 255f })); }
        }

        public string Contents
        {
            set { Put(PdfName.Contents, new PdfString(value, PdfObject.TEXT_UNICODE)); }
        }

        public string Subject
        {
            set { Put(new PdfName("Subj"), new PdfString(value, PdfObject.TEXT_UNICODE)); }
        }

        public bool Open
        {
            set { Put(PdfName.Open, value ? PdfBoolean.Pdftrue : PdfBoolean.Pdffalse); }
        }

        public DateTime DateTime
        {
            set { Put(PdfName.M, new PdfDate(value)); }
        }
    }

    /// <summary>A square (rectangle) annotation.</summary>
    public class PdfRectAnnotation : PdfMarkupAnnotation
    {
        public PdfRectAnnotation(PdfWriter writer) : base(writer, "Square") { }
    }

    /// <summary>A text highlight markup annotation.</summary>
    public class PdfHighlightAnnotation : PdfMarkupAnnotation
    {
        public PdfHighlightAnnotation(PdfWriter writer) : base(writer, "Highlight") { }
    }

    /// <summary>A text strike-out markup annotation.</summary>
    public class PdfStrikeoutAnnotation : PdfMarkupAnnotation
    {
        public PdfStrikeoutAnnotation(PdfWriter writer) : base(writer, "StrikeOut") { }
    }
}
