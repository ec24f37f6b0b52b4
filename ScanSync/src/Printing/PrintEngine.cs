using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Printing
{
    /// <summary>
    /// Prints IPrintable objects in the order they are added, each as one block, top to bottom.
    /// A block that does not fit below the previous one starts a new page.
    /// </summary>
    public class PrintEngine : PrintDocument
    {
        private List<PrintElement> m_elements = new List<PrintElement>();
        private int m_iNextElement = 0;

        public PrintEngine()
        {
            // The report's columns run 750 wide, which fits a letter or A4 page with half-inch
            // margins.
            DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);
        }

        public void AddPrintObject(IPrintable printObject)
        {
            PrintElement element = new PrintElement();
            printObject.Print(element);
            m_elements.Add(element);
        }

        public void ShowPreview()
        {
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = this;
                dialog.ShowDialog();
            }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            m_iNextElement = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            float top = e.MarginBounds.Top;
            while (m_iNextElement < m_elements.Count)
            {
                PrintElement element = m_elements[m_iNextElement];
                // An element taller than a whole page is printed on its own page and clipped.
                if (top + element.Height > e.MarginBounds.Bottom && top > e.MarginBounds.Top)
                {
                    e.HasMorePages = true;
                    return;
                }
                element.Draw(e.Graphics, e.MarginBounds.Left, top, e.MarginBounds.Width);
                top += element.Height;
                m_iNextElement++;
            }
        }
    }
}
