/*
 * Produces snapshots of the add-in's map browser control and sends them to the clipboard, a
 * printer or a PDF file. captureImage copies the control's screen area and stamps logos on it.
 * When ThisAddIn.ASPFree is false it also adds a banner, then puts the result on the clipboard.
 * exportToPdf calls captureImage and asks the user for a title. It then reads the image back from
 * the clipboard, writes a Letter-size PDF into the working directory and opens that file.
 * ResizeImage and RandomString are helpers for the banner and the file name.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using PeldaRix.Properties;
using System.Drawing.Imaging;
using System.Threading;
using Image = System.Drawing.Image;
using Font = iTextSharp.text.Font;


namespace PeldaRix
{
    public static class Export
    {
        /// <summary>
        /// capture browser current view
        /// </summary>
        public static void captureImage()
        {
            try
            {

            // The half-second pause comes before copying, because CopyFromScreen takes whatever
            // pixels are on screen at that moment, including any window covering the control.
            System.Threading.Thread.Sleep(500);
            // The control's Location is relative to its parent, so the parent converts it to
            // screen coordinates for CopyFromScreen.
            Point p = Globals.ThisAddIn.TaskPaneControl1.MapBrowser.Parent.PointToScreen(Globals.ThisAddIn.TaskPaneControl1.MapBrowser.Location);

            Bitmap bitmap = new Bitmap(Globals.ThisAddIn.TaskPaneControl1.MapBrowser.Width, Globals.ThisAddIn.TaskPaneControl1.MapBrowser.Height);

            Graphics g = Graphics.FromImage(bitmap);

            g.CopyFromScreen(p.X, p.Y, 0, 0, Globals.ThisAddIn.TaskPaneControl1.MapBrowser.Size);

            Image image = bitmap;

            Image logo = Properties.Resources.newLogoVar;
            g.DrawImage(logo, new Point(0, 0));
            logo.Dispose();

            Image logotext = Properties.Resources.newHeadertext;
            // The header text starts 160 pixels left of the right edge; an 800-pixel-wide capture
            // draws it from x = 640.
            g.DrawImage(logotext, new Point(image.Width - 160, 0));
            logotext.Dispose();

            if (ThisAddIn.ASPFree == false)
            {
                Image banner = Properties.Resources.freeBanner2;
                Image resized = ResizeImage(banner, image.Width);
                banner.Dispose();
                // The banner is scaled to the capture width and its top edge sits at half the
                // height; a 600-pixel-high capture draws it from y = 300.
                g.DrawImage(resized, new Point(0,image.Height/2));  //front middle
                resized.Dispose();
            }
            g.Dispose();
            

            // The clipboard is the hand-off point: exportToPdf reads the image back from it, so
            // any failure above empties it, leaving no earlier image to export, and the error is shown.
            Clipboard.SetImage(image);
            }
            catch (Exception ex)
            {
                Clipboard.Clear();
                new global::Evrovo.Utility.UnexpectedError(ex).ShowDialog();
            }
        }

        /// <summary>
        /// Print image parameter 
        /// </summary>
        /// <param name="bm">image to print as parameter</param>
        public static void PrintBitmap(Bitmap bm)
        {
            PrintDocument pd = new PrintDocument();
            pd.PrintPage += delegate(object sender, PrintPageEventArgs ev)
            {
                // The bitmap is drawn unscaled at the origin of the page graphics, and
                // HasMorePages false limits the job to one page.
                ev.Graphics.DrawImage(bm, Point.Empty);
                ev.HasMorePages = false;
            };

            PrintDialog printdialog = new PrintDialog();
            printdialog.Document = pd;
            if (printdialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pd.Print();
            }
        }

        /// <summary>
        /// Generate a random string
        /// </summary>
        /// <param name="size">length of string you want to return</param>
        /// <returns>return the string</returns>
        private static string RandomString(int size)
        {
            Random rng = new Random();
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < size; i++)
            {
                // Floor(26 * NextDouble() + 65) lies in 65..90, the codes of 'A'..'Z'; a draw of
                // 0.5 gives 78, which is 'N'.
                builder.Append(Convert.ToChar(Convert.ToInt32(Math.Floor(26 * rng.NextDouble() + 65))));   //ascii values

            }
            return builder.ToString();
        }


        /// <summary>
        /// Export image to PDF
        /// </summary>
        public static void exportToPdf()
        {
            captureImage();

            // Ten random uppercase letters between the fixed prefix and extension; FileMode.Create
            // below overwrites any file that already has the same name.
            string filename = "evrovo" + RandomString(10) + ".pdf";
            frmUserInput userInput = new frmUserInput();
            userInput.Text = "User Input";
            userInput.label1.Text = "Enter a title for the pdf";
            userInput.textBox1.Text = "Evrovo";
            // Cancelling or closing the dialog writes no PDF.
            if (userInput.ShowDialog() != DialogResult.OK) return;
            string message = userInput.textBox1.Text;

            // Null if the capture failed and the clipboard holds no image; GetInstance then throws
            // and the catch blocks show the error.
            Bitmap bm = (Bitmap)Clipboard.GetImage();

            // Letter page with margins of 10 points left and right, 42 at the top and 35 at the
            // bottom.
            Document document = new Document(PageSize.LETTER, 10, 10, 42, 35);
            try
            {
                PdfWriter.GetInstance(document, new FileStream(ThisAddIn.WorkingDirectory() + @"\" + filename, FileMode.Create));
                // Open the document for writing. 
                document.Open();
                Font titlefont = new Font(Font.FontFamily.HELVETICA, 18, Font.NORMAL, BaseColor.BLACK);
                Paragraph paragraphtitle = new Paragraph(message, titlefont);
                Paragraph paragraphdate = new Paragraph("");
                document.Add(paragraphtitle);
                document.Add(paragraphdate);

                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(bm, System.Drawing.Imaging.ImageFormat.Jpeg);
                // ScaleToFit keeps the aspect ratio while fitting inside 500 by 800 points; an
                // 800x600 capture becomes 500x375.
                image.ScaleToFit(500, 800);
                document.Add(image);

                // The document is closed, which finishes the file, before the file is opened.
                document.Close();
                System.Diagnostics.Process.Start(ThisAddIn.WorkingDirectory() + @"\" + filename);
            }
            catch (DocumentException ex)
            {
                new global::Evrovo.Utility.UnexpectedError(ex).ShowDialog();
            }
            catch (IOException ex)
            {
                new global::Evrovo.Utility.UnexpectedError(ex).ShowDialog();
            }
            catch (Exception ex)
            {
                new global::Evrovo.Utility.UnexpectedError(ex).ShowDialog();
            }
            finally
            {
                // Runs on every path, so a document opened before an exception is still closed.
                document.Close();
            }

        }

        private static Image ResizeImage(Image image, double width)
        {
            int orgW = image.Width;
            int orgH = image.Height;

            // orgPer is the height as a percentage of the width, and newWidth is the scaled
            // height. A 400x100 banner resized to 800 gives orgPer 25 and newWidth 8 * 25 = 200,
            // so the result is an 800x200 bitmap.
            double orgPer = (Convert.ToDouble(orgH) / Convert.ToDouble(orgW)) * 100;
            double newWidth = (width / 100) * orgPer;

            Bitmap bm = new Bitmap(Convert.ToInt32(width), Convert.ToInt32(newWidth));
            
            Graphics g = Graphics.FromImage(bm);
            // High-quality smoothing, compositing and interpolation settings control how the
            // banner is resampled to the new size.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, Convert.ToInt32(width), Convert.ToInt32(newWidth));

            // The whole source image in pixels is stretched onto the new bitmap's full area. The
            // returned bitmap belongs to the caller, which disposes it after drawing.
            g.DrawImage(image, rectangle, 0, 0, orgW, orgH, GraphicsUnit.Pixel);
            g.Dispose();

            return bm;

        }

    }
}
