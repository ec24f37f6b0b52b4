using System.Collections.Generic;
using System.Drawing;

namespace Printing
{
    /// <summary>
    /// The printed block of one IPrintable. Lines stack from the top; AddText places text in a
    /// column of the current row, and AddHSpace ends that row and moves down. All positions are
    /// in the printer's hundredths of an inch, measured from the block's top left.
    /// </summary>
    public class PrintElement
    {
        private delegate void DrawItem(Graphics g, float left, float top, float width);

        private static readonly Font m_font = new Font("Arial", 9);
        private static readonly Font m_boldFont = new Font("Arial", 9, FontStyle.Bold);
        private List<DrawItem> m_items = new List<DrawItem>();
        private float m_fRowTop = 0;

        private static float LineHeight
        {
            get { return m_font.GetHeight(100); }
        }

        /// <summary>
        /// The height of the block as laid out so far
        /// </summary>
        public float Height
        {
            get { return m_fRowTop; }
        }

        public void AddHeader(string text)
        {
            AddLine(text, m_boldFont);
        }

        public void AddData(string name, string value)
        {
            AddLine(name + ": " + value, m_font);
        }

        public void AddHorizontalRule()
        {
            float y = m_fRowTop + 2;
            m_items.Add(delegate(Graphics g, float left, float top, float width)
            {
                g.DrawLine(Pens.Black, left, top + y, left + width, top + y);
            });
            m_fRowTop += 5;
        }

        public void AddBlankLine()
        {
            m_fRowTop += LineHeight;
        }

        /// <summary>
        /// Text in a column starting x from the left margin, clipped to width; y is its offset
        /// inside the current row.
        /// </summary>
        public void AddText(string text, float y, float x, float width)
        {
            RectangleF rect = new RectangleF(x, m_fRowTop + y, width, LineHeight);
            m_items.Add(delegate(Graphics g, float left, float top, float pageWidth)
            {
                RectangleF r = rect;
                r.Offset(left, top);
                g.DrawString(text, m_font, Brushes.Black, r);
            });
        }

        /// <summary>
        /// Ends the current row and moves down by height
        /// </summary>
        public void AddHSpace(float height)
        {
            m_fRowTop += height;
        }

        public void Draw(Graphics g, float left, float top, float width)
        {
            foreach (DrawItem item in m_items)
            {
                item(g, left, top, width);
            }
        }

        private void AddLine(string text, Font font)
        {
            float y = m_fRowTop;
            m_items.Add(delegate(Graphics g, float left, float top, float width)
            {
                g.DrawString(text, font, Brushes.Black, new RectangleF(left, top + y, width, LineHeight));
            });
            m_fRowTop += LineHeight;
        }
    }
}
