using System.Drawing;
using System.Drawing.Printing;
using Printing;
using Xunit;

namespace ScanSync.Tests
{
    /// <summary>
    /// Prints through the engine into a print preview, as the main window's print jobs do; the
    /// printer is CUPS' cups-pdf queue.
    /// </summary>
    public class PrintingTests
    {
        /// <summary>
        /// The runs of page rows that hold ink, top to bottom: one for each printed row of text
        /// and each rule.
        /// </summary>
        private static int InkedBands(Image page)
        {
            Bitmap bitmap = new Bitmap(page);
            int bands = 0;
            bool wasInked = false;
            for (int y = 0; y < bitmap.Height; ++y)
            {
                bool inked = false;
                for (int x = 0; x < bitmap.Width && !inked; ++x)
                {
                    inked = bitmap.GetPixel(x, y).GetBrightness() < 0.5;
                }
                if (inked && !wasInked) bands++;
                wasInked = inked;
            }
            return bands;
        }

        /// <summary>
        /// An order of nLines lines, handed to the engine as Print Send File hands it, then
        /// printed into a preview.
        /// </summary>
        private static PreviewPageInfo[] PreviewOrder(int nLines)
        {
            Order order = new Order();
            order.OrderNum = "00120";
            order.PONumber = "PO777";
            order.CustID = "CUST01";
            for (int i = 0; i < nLines; ++i)
            {
                OrderDetail detail = new OrderDetail();
                detail.PartNum = "PART" + i;
                detail.OrdQty = "2";
                order.AddOrdDetail(detail);
            }
            PrintEngine engine = new PrintEngine();
            engine.AddPrintObject(order);
            foreach (OrderDetail detail in order) engine.AddPrintObject(detail);
            PreviewPrintController controller = new PreviewPrintController();
            engine.PrintController = controller;
            engine.Print();
            return controller.GetPreviewPageInfo();
        }

        [Fact]
        public void AnOrderPrintsItsHeaderBlockAndEachLine()
        {
            PreviewPageInfo[] pages = PreviewOrder(3);

            Assert.Single(pages);
            // Two header rows, a rule, the column headings and a rule, then three lines.
            Assert.Equal(8, InkedBands(pages[0].Image));
        }

        [Fact]
        public void ElementsBeyondOnePageStartASecondPage()
        {
            PreviewPageInfo[] pages = PreviewOrder(60);

            Assert.Equal(2, pages.Length);
            Assert.True(InkedBands(pages[1].Image) > 0);
        }
    }
}
