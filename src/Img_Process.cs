/*
 * Finds a template image inside a screenshot of the primary screen, or inside another image file,
 * and acts on where it first appears. The click, double-click, right-click, highlight and location
 * methods all go through the private searchBitmap overloads. These compare pixels channel by
 * channel with GetPixel and return the match's top-left corner and the template's size, or a
 * rectangle of -1 values when nothing fits. NotFound turns that -1 rectangle into an early return
 * for the mouse and highlight methods, while GetImageLocation formats whatever comes back.
 * searchBitmap99 is a separate pointer-based scan over locked 24-bit pixel data that keeps the
 * last match it sees.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;



namespace TesterAt
{ 
    class Img_Process
    {
        /// <summary>
        /// Each click, double-click, right-click and highlight in this class sends its coordinates
        /// through this one instance.
        /// </summary>
        Native oNat = new Native();
        Report rp = new Report();

        /// <summary>
        /// A search that found nothing (every field -1) gives an error row for the action, which
        /// then clicks or highlights nothing.
        /// </summary>
        private bool NotFound(System.Drawing.Rectangle rect, string sAction)
        {
            if (rect.X != -1) return false;
            rp.ActionError(sAction, rp.StackTrace());
            return true;
        }

        /// <summary>
        /// Clicks the top-left corner of the first match, not its centre. When nothing matches,
        /// the action gives an error row.
        /// </summary>
        public void ClickImage(string imgpath)
        {
             
            System.Drawing.Rectangle rect;
           rect = searchBitmap(imgpath);
           if (NotFound(rect, "ClickImage")) return;
            // The match's X and Y are offsets inside the captured primary-screen bitmap and are
            // used unchanged as click coordinates.
            oNat.MouseClick(rect.X, rect.Y); 

        }
        /// <summary>
        /// Clicks at an offset from the match's top-left corner. For a match at (100, 200) with x =
        /// 5 and y = 8, the click lands at (105, 208); negative offsets reach left of or above the
        /// match.
        /// </summary>
        public void ClickImage(string imgpath, int x, int y)
        {

            System.Drawing.Rectangle rect;
            rect = searchBitmap(imgpath);
            if (NotFound(rect, "ClickImage")) return;
            oNat.MouseClick(rect.X+x, rect.Y+y);
        }
        /// <summary>
        /// Double-clicks by sending two single clicks to the same top-left point one after the
        /// other, with no wait between them in this method.
        /// </summary>
        public void DoubleClickImage(string imgpath)
        {

            System.Drawing.Rectangle rect;
            rect = searchBitmap(imgpath);
            if (NotFound(rect, "DoubleClickImage")) return;
            oNat.MouseClick(rect.X, rect.Y); 
            oNat.MouseClick(rect.X, rect.Y);
          
        }
        /// <summary>
        /// Works like the offset ClickImage, but sends two clicks to the shifted point.
        /// </summary>
        public void DoubleClickImage(string imgpath, int x, int y)
        {

            System.Drawing.Rectangle rect;
            rect = searchBitmap(imgpath);
            if (NotFound(rect, "DoubleClickImage")) return;
            oNat.MouseClick(rect.X + x, rect.Y + y);
            oNat.MouseClick(rect.X + x, rect.Y + y);
          
        }
        /// <summary>
        /// Right-clicks the match's top-left corner through oNat.MouseClickRight; nothing is sent
        /// when the search misses.
        /// </summary>
        public void RightClickImage(string imgpath)
        {

            System.Drawing.Rectangle rect;
            rect = searchBitmap(imgpath);
            if (NotFound(rect, "RightClickImage")) return;
            oNat.MouseClickRight(rect.X, rect.Y);

        }
        /// <summary>
        /// Right-clicks at the match's corner plus x and y, added as in the offset ClickImage.
        /// </summary>
        public void RightClickImage(string imgpath, int x, int y)
        {

            System.Drawing.Rectangle rect;
            rect = searchBitmap(imgpath);
            if (NotFound(rect, "RightClickImage")) return;
            oNat.MouseClickRight(rect.X + x, rect.Y + y);

        }
        /// <summary>
        /// Passes the match's edges to oNat.Highlight, where Right is X plus Width and Bottom is Y
        /// plus Height. A 30 by 20 template found at (100, 200) gives 100, 200, 130, 220.
        /// </summary>
        public void HighlightImage(string imgpath)
        {

            System.Drawing.Rectangle rect;
            rect = searchBitmap(imgpath);
            if (NotFound(rect, "HighlightImage")) return;
            oNat.Highlight(rect.Left,rect.Top,rect.Right,rect.Bottom);

        }
        /// <summary>
        /// Formats the first on-screen match as text without a NotFound check. A miss therefore
        /// reads Left: -1, Top: -1, Right: -2, Bottom: -2, because Right and Bottom add the -1
        /// width and height to the -1 corner.
        /// </summary>
        public string GetImageLocation(string imgpath)
        {

            System.Drawing.Rectangle rect;
            rect = searchBitmap(imgpath);
          return "Left: "+ rect.Left+ ", "+"Top: " + rect.Top+", "+ "Right: " + rect.Right + ", "+"Bottom: " + rect.Bottom;

        }
        /// <summary>
        /// Searches the image file parent instead of the screen. A 30 by 40 template found at (10,
        /// 20) reads Left: 10, Top: 20, Right: 40, Bottom: 60.
        /// </summary>
        public string GetImageLocation(string parent,string imgpath)
        {

            System.Drawing.Rectangle rect;
            rect = searchBitmap(parent,imgpath);
            return "Left: " + rect.Left + ", " + "Top: " + rect.Top + ", " + "Right: " + rect.Right + ", " + "Bottom: " + rect.Bottom;

        }

        /// <summary>
        /// Scans a fresh capture of the primary screen for every position where the template fits
        /// within the tolerance and returns the last one in row-by-row order. When none fits it
        /// returns Rectangle.Empty, all zeros, rather than the -1 rectangle NotFound tests for.
        /// </summary>
        public System.Drawing.Rectangle searchBitmap99(String imgPath, double tolerance,
    int index)
        {
            // Each match is stored under a key that starts at index and rises by one per match, so
            // keys do not repeat within one call; the dictionary stays local to this method.
            Dictionary<int, System.Drawing.Rectangle> dictBmp =
new Dictionary<int,System.Drawing.Rectangle>();

            System.Drawing.Bitmap template =
(System.Drawing.Bitmap)System.Drawing.Image.FromFile(imgPath);

            // Sized to the primary screen so the capture below fills it from its top-left corner.
            System.Drawing.Bitmap screen = new
System.Drawing.Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);

            System.Drawing.Graphics gr =
System.Drawing.Graphics.FromImage(screen);

            gr.CopyFromScreen(System.Windows.Forms.Screen.PrimaryScreen.Bounds.X,
System.Windows.Forms.Screen.PrimaryScreen.Bounds.Y,
                0, 0, screen.Size, System.Drawing.CopyPixelOperation.SourceCopy);

            System.Drawing.Rectangle templateRect = new System.Drawing.Rectangle(0,
0, template.Width, template.Height);
            // Both bitmaps are locked as 24-bit RGB, three bytes per pixel, so the byte-by-byte
            // comparison below sees one layout in template and screen whatever format each was
            // stored in.
            System.Drawing.Imaging.PixelFormat pixelFormat =
System.Drawing.Imaging.PixelFormat.Format24bppRgb;
            System.Drawing.Imaging.BitmapData templateData =
template.LockBits(templateRect,
System.Drawing.Imaging.ImageLockMode.ReadOnly, pixelFormat);

            System.Drawing.Imaging.BitmapData screenData =
screen.LockBits(new System.Drawing.Rectangle(0, 0, screen.Width, screen.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly, pixelFormat);

            // Stride is the byte length of one locked row and can exceed width times 3, so row
            // jumps use it rather than the pixel count.
            int templateStride = templateData.Stride;
            int screenStride = screenData.Stride;

            // Limits the start columns and rows so the template's pixels right of and below the
            // candidate stay inside the captured screen.
            int screenWidth = screen.Width - template.Width + 1;
            int screenHeight = screen.Height - template.Height + 1;
            // Counts bytes, not pixels: a 10-pixel-wide template gives 30 bytes to compare per
            // row.
            int templateWidth = template.Width * 3;
            int templateHeight = template.Height;

            System.Drawing.Rectangle bmpResult = System.Drawing.Rectangle.Empty;

            // Turns the 0-to-1 tolerance into a per-byte allowance. For 0.1, Convert.ToInt32(25.5)
            // gives 26, so a screen byte of 100 accepts template bytes from 74 to 126; 0 demands
            // equal bytes.
            int colorTolerance = Convert.ToInt32(255 * tolerance);

            // The pointers below read the locked buffers directly, which C# allows only inside an
            // unsafe context.
            unsafe
            {
                byte* pTemplate = (byte*)(void*)templateData.Scan0;
                byte* pScreen = (byte*)(void*)screenData.Scan0;

                int templateOffset = templateStride - template.Width * 3;
                int screenOffset = screenStride - screenWidth * 3;

                bool matchFound = true;

                for (int yScr = 0; yScr < screenHeight; yScr++)
                {
                    // At each candidate start, pScreen points at the candidate's first byte and
                    // pTemplate at the template's first byte.
                    for (int xScr = 0; xScr < screenWidth; xScr++)
                    {
                        byte* ptrFirstScreenPixel = pScreen;
                        byte* ptrFirstTemplatePixel = pTemplate;

                        // Saves the candidate start, so the comparison can be undone afterwards.
                        byte* ptrBackScreenPixel = pScreen;

                        // Compares one template row at a time and stops at the first byte outside
                        // the allowance. matchFound is reset for each row, so after the loop it
                        // reflects the last row compared.
                        for (int yTemp = 0; yTemp < templateHeight; yTemp++)
                        {
                            int xTemp = 0;
                            matchFound = true;
                            for (xTemp = 0; xTemp < templateWidth; xTemp++)
                            {
                                int screenByte = *pScreen;
                                int lowest = screenByte - colorTolerance;
                                int highest = screenByte + colorTolerance;
                                int templateByte = *pTemplate;

                                if (highest < templateByte || lowest > templateByte)
                                {
                                    matchFound = false;
                                    break;
                                }
                                pScreen++;
                                pTemplate++;
                            }

                            if (!matchFound)
                                break;
                            pTemplate = ptrFirstTemplatePixel;
                            pScreen = ptrBackScreenPixel;

                            // Re-bases both pointers on their first bytes and moves down yTemp + 1
                            // whole rows: after row 0 both move one stride down, after row 1 two
                            // strides.
                            pScreen += screenStride * (1 + yTemp);
                            pTemplate += templateStride * (1 + yTemp);
                        }

                        if (matchFound == true)
                        {
                           
                            
                                // Each match overwrites bmpResult, so only the last match in scan
                                // order is returned.
                                bmpResult.X = xScr;
                                bmpResult.Y = yScr;
                                bmpResult.Width = template.Width;
                                bmpResult.Height = template.Height;
                                 dictBmp.Add(index, bmpResult);

                                        index++;
                            

                            // Restores the candidate start and moves one pixel, 3 bytes, right;
                            // the template pointer goes back to its first byte for the next
                            // candidate.
                            pScreen = ptrBackScreenPixel;
                            pTemplate = ptrFirstTemplatePixel;

                            pScreen += 3;
                        }
                        else
                        {
                            // Takes the same step as after a match: back to the candidate start,
                            // then one pixel right.
                            pScreen = ptrBackScreenPixel;
                            pTemplate = ptrFirstTemplatePixel;

                            pScreen += 3;
                        }
                    }

                    // Skips the rest of each locked row: the columns where the template would not
                    // fit, and the padding, as the stride can be wider than the pixel bytes.
                    pScreen += screenOffset;
                }
            }

            // Unlocks both bitmaps and releases them, so their memory goes back to GDI+ and the
            // template file is no longer held.
            screen.UnlockBits(screenData);
            template.UnlockBits(templateData);
            gr.Dispose();
            screen.Dispose();
            template.Dispose();

            return bmpResult;
        }

       

        /// <summary>
        /// Searches the whole primary screen with zero tolerance, so every channel must equal the
        /// template's.
        /// </summary>
        private System.Drawing.Rectangle searchBitmap(string searchFor1)
        {
            return searchBitmap(searchFor1, 0.0, 0);
        }
       
        /// <summary>
        /// Searches inside the image file named by Parent, again with zero tolerance.
        /// </summary>
        private System.Drawing.Rectangle searchBitmap(string Parent, string searchFor1)
        {
            return searchBitmap(Parent, searchFor1, 0.0, 0);
        }
       
        /// <summary>
        /// Scans the image loaded from parent column by column, each column top to bottom, and
        /// returns the first position where the whole template fits. A match further left wins over
        /// a higher one further right, and the -1 rectangle comes back when no position fits.
        /// </summary>
        private System.Drawing.Rectangle searchBitmap(string parent, string searchFor1, double tolerance, int index)
        {

            // Image.FromFile keeps each file open until its bitmap is disposed, so both return
            // paths dispose bmp and bmp2.
            System.Drawing.Bitmap bmp2 = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(searchFor1);
            System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(parent);
            System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(bmp);

            System.Drawing.Rectangle bmpResult = System.Drawing.Rectangle.Empty;
            int colorTolerance = Convert.ToInt32(255 * tolerance);

            for (int x = 0; x < bmp.Width; x++)
            {

                for (int y = 0; y < bmp.Height; y++)
                {
                    // compareOfPixel becomes true on any mismatch or overrun; false after the
                    // loops means every template pixel fit.
                    bool compareOfPixel = false;
                    int screenStartX = x, screenY2 = y;

                    // Walks the template column by column, moving screenStartX along with it,
                    // while screenY2 restarts at y for each column.
                    for (int countBmp = 0; countBmp < bmp2.Width; countBmp++)
                    {
                        screenY2 = y;

                        for (int countBmp2 = 0; countBmp2 < bmp2.Height; countBmp2++)
                        {
                            // A template that would run past the right or bottom edge of bmp
                            // counts as a mismatch, which also keeps GetPixel inside bmp's bounds.
                            if (bmp.Height == screenY2 || bmp.Width == screenStartX)
                            {
                                compareOfPixel = true;
                                break;
                            }

                            //Red
                            //screenRed = red of the current screen pixel of the coordinate
                            int screenRed = Convert.ToInt32(bmp.GetPixel(screenStartX, screenY2).R);
                            //redValueTemplate = red of the current pixel of the template image

                            int redValueTemplate = Convert.ToInt32(bmp2.GetPixel(countBmp, countBmp2).R);
                            // A channel fails when the template value lies outside the screen
                            // value plus or minus colorTolerance. Red, green and blue are checked
                            // in that order, and the first failure ends this position.
                            if ((screenRed + colorTolerance < redValueTemplate)
                             || (screenRed - colorTolerance > redValueTemplate))
                            {
                                compareOfPixel = true;
                                break;
                            }
                            //Green
                            //screenGreen = green of the current screen pixel of the coordinate

                            int screenGreen = Convert.ToInt32(bmp.GetPixel(screenStartX, screenY2).G);
                            //greenValueTemplate = green of the current pixel of the template image

                            int greenValueTemplate = Convert.ToInt32(bmp2.GetPixel(countBmp, countBmp2).G);
                            if ((screenGreen + colorTolerance < greenValueTemplate)
                             || (screenGreen - colorTolerance > greenValueTemplate))
                            {
                                compareOfPixel = true;
                                break;
                            }

                            //BLUE

                            //screenBlue = blue of the current screen pixel of the coordinate

                            int screenBlue = Convert.ToInt32(bmp.GetPixel(screenStartX, screenY2).B);
                            //blueValueTemplate = blue of the current pixel of the template image

                            int blueValueTemplate = Convert.ToInt32(bmp2.GetPixel(countBmp, countBmp2).B);
                            if ((screenBlue + colorTolerance < blueValueTemplate)
                             || (screenBlue - colorTolerance > blueValueTemplate))
                            {
                                compareOfPixel = true;
                                break;
                            }

                            ///after all RGB

                            screenY2 = screenY2 + 1;



                        }

                        //IF for pixel all match we return the result


                        if (compareOfPixel == true)
                        {
                            // A mismatch in any column ends this candidate, and the outer loops
                            // move on to the next y.
                            break;
                        }

                        screenStartX = screenStartX + 1;

                    }


                    // Reached with compareOfPixel false only when every template pixel was within
                    // tolerance.
                    if (compareOfPixel == false)
                    {
                    
                            bmpResult.X = x;
                            bmpResult.Y = y;
                            bmpResult.Width = bmp2.Width;
                            bmpResult.Height = bmp2.Height;

                            // Disposes here because this early return skips the cleanup at the end
                            // of the method.
                            gr.Dispose();
                            bmp.Dispose();
                            bmp2.Dispose();
                            return bmpResult;
                      
                      
                    }


                }//till here for loop X and Y axix

            }//till here wil loop of search on bitmap hole

            // The not-found value sets every field to -1; NotFound checks only X.
            bmpResult.X = -1;
            bmpResult.Y = -1;
            bmpResult.Width = -1;
            bmpResult.Height = -1;
            gr.Dispose();
            bmp.Dispose();
            bmp2.Dispose();
            return bmpResult;
        }

        /// <summary>
        /// Uses the same column-first search as the parent-file overload, but over a capture of the
        /// primary screen taken on each call, so the result reflects the screen at that moment.
        /// </summary>
        private System.Drawing.Rectangle searchBitmap(string searchFor1, double tolerance, int index)
        {

            System.Drawing.Bitmap bmp2 = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(searchFor1);

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(bmp);
            // Copies the primary screen into bmp at (0, 0), so bitmap coordinates are offsets from
            // the screen's Bounds.X and Bounds.Y.
            gr.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0, bmp.Size, System.Drawing.CopyPixelOperation.SourceCopy);

            System.Drawing.Rectangle bmpResult = System.Drawing.Rectangle.Empty;
            int colorTolerance = Convert.ToInt32(255 * tolerance);

            for (int x = 0; x < bmp.Width; x++)
            {

                for (int y = 0; y < bmp.Height; y++)
                {
                    bool compareOfPixel = false;
                    int screenStartX = x, screenY2 = y;

                    for (int countBmp = 0; countBmp < bmp2.Width; countBmp++)
                    {
                        screenY2 = y;

                        for (int countBmp2 = 0; countBmp2 < bmp2.Height; countBmp2++)
                        {
                            // Running past bmp's right or bottom edge counts as a mismatch, as in
                            // the parent-file overload.
                            if (bmp.Height == screenY2 || bmp.Width == screenStartX)
                            {
                                compareOfPixel = true;
                                break;
                            }

                            //Red
                            //screenRed = red of the current screen pixel of the coordinate
                            int screenRed = Convert.ToInt32(bmp.GetPixel(screenStartX, screenY2).R);
                            //redValueTemplate = red of the current pixel of the template image

                            int redValueTemplate = Convert.ToInt32(bmp2.GetPixel(countBmp, countBmp2).R);
                            if ((screenRed + colorTolerance < redValueTemplate)
                             || (screenRed - colorTolerance > redValueTemplate))
                            {
                                compareOfPixel = true;
                                break;
                            }
                            //Green
                            //screenGreen = green of the current screen pixel of the coordinate

                            int screenGreen = Convert.ToInt32(bmp.GetPixel(screenStartX, screenY2).G);
                            //greenValueTemplate = green of the current pixel of the template image

                            int greenValueTemplate = Convert.ToInt32(bmp2.GetPixel(countBmp, countBmp2).G);
                            if ((screenGreen + colorTolerance < greenValueTemplate)
                             || (screenGreen - colorTolerance > greenValueTemplate))
                            {
                                compareOfPixel = true;
                                break;
                            }

                            //BLUE

                            //screenBlue = blue of the current screen pixel of the coordinate

                            int screenBlue = Convert.ToInt32(bmp.GetPixel(screenStartX, screenY2).B);
                            //blueValueTemplate = blue of the current pixel of the template image

                            int blueValueTemplate = Convert.ToInt32(bmp2.GetPixel(countBmp, countBmp2).B);
                            if ((screenBlue + colorTolerance < blueValueTemplate)
                             || (screenBlue - colorTolerance > blueValueTemplate))
                            {
                                compareOfPixel = true;
                                break;
                            }

                            ///after all RGB

                            screenY2 = screenY2 + 1;



                        }

                        //IF for pixel all match we return the result


                        if (compareOfPixel == true)
                        {
                            break;
                        }

                        screenStartX = screenStartX + 1;

                    }


                    // Reached with compareOfPixel false only when every template pixel matched;
                    // the earliest column, then the earliest row, wins.
                    if (compareOfPixel == false)
                    {
                        
                            bmpResult.X = x;
                            bmpResult.Y = y;
                            bmpResult.Width = bmp2.Width;
                            bmpResult.Height = bmp2.Height;

                        // Disposes here because this early return skips the cleanup below.
                        gr.Dispose();
                        bmp.Dispose();
                        bmp2.Dispose();
                        return bmpResult;
                       

                    }


                }//till here for loop X and Y axix

            }//till here wil loop of search on bitmap hole

            // No position fitted, so the -1 rectangle is returned for NotFound to catch.
            bmpResult.X = -1;
            bmpResult.Y = -1;
            bmpResult.Width = -1;
            bmpResult.Height = -1;
            gr.Dispose();
            bmp.Dispose();
            bmp2.Dispose();
            return bmpResult;
        }






    }
}
