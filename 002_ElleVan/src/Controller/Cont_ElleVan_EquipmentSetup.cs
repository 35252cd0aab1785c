using System.Drawing;
using System.Windows.Forms;
using Framework;
using ElleVan.Model;

namespace ElleVan.Controller
{
    /// <summary>
    /// Controller of the shared equipment setup, with the jitter tolerance connection diagrams and
    /// the drawing of a highlight on them.
    /// </summary>
    public class Cont_ElleVan_EquipmentSetup : ContBase
    {
        /// <summary>
        /// Diagram regions of the jitter, PPG and ED modules.
        /// </summary>
        public static readonly Rectangle JTOLConnectionRect_Jitter = new Rectangle(10, 160, 695, 105);
        public static readonly Rectangle JTOLConnectionRect_PPG = new Rectangle(10, 300, 698, 55);
        public static readonly Rectangle JTOLConnectionRect_ED = new Rectangle(6, 605, 699, 55);

        public static Image JTOLConnectionDiagramBitmap
        {
            get { return Properties.Resources.Connection_Diagram; }
        }

        public static Image JTOLConnectionDiagram2ChCombinationBitmap
        {
            get { return Properties.Resources.Connection_Diagram; }
        }

        public static Image JTOLConnectionDiagramWithNoiseBitmap
        {
            get { return Properties.Resources.Connection_Diagram; }
        }

        public static string JTOLConnectionInstructionText
        {
            get { return "Connect the jitter source, the PPG and the ED as shown in the diagram, then search and connect."; }
        }

        public Cont_ElleVan_EquipmentSetup(string key)
            : base(key, new Model_ElleVan_EquipmentSetup(key))
        {
        }

        /// <summary>
        /// Shows the picture box's image with the region framed.
        /// </summary>
        public static void DrawRectangle(PictureBox pictureBox, Rectangle rect)
        {
            Bitmap bitmap = new Bitmap(pictureBox.Image);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(Color.BlueViolet, 3))
            {
                graphics.DrawRectangle(pen, rect);
            }
            pictureBox.Image = bitmap;
            pictureBox.Invalidate();
        }
    }
}
