// Stand-in for Spire.PDF's PdfImageType, which no registry serves.
namespace Spire.Pdf.Graphics
{
    public enum PdfImageType
    {
        Bitmap,
        Metafile
    }
}
