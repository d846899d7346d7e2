/*
 * Pairs an image with a flag for whether paper needs cutting; the constructor sets both, and the
 * properties read or replace them without any checks.
 */
namespace UFIDA.Retail.Utility
{
    using System.Drawing;

    public class PosPrintImage
    {
        private bool needCutPaper;
        private Image printImage;

        public PosPrintImage(Image image, bool needCutPaper)
        {
            // Goes through the property setter, which stores the reference as given, including
            // null.
            PrintImage = image;
            this.needCutPaper = needCutPaper;
        }

        public bool NeedCutPaper
        {
            get
            {
                return needCutPaper;
            }
            set
            {
                needCutPaper = value;
            }
        }
        public Image PrintImage
        {
            get
            {
                return printImage;
            }
            set
            {
                printImage = value;
            }
        }
    }
}
