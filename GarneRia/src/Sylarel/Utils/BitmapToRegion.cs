using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Sylarel.Utils
{
    class BitmapToRegion
    {
        /// <summary>
        /// Creates a Region from the Non-Transparent regions of an Image
        /// </summary>
        /// <param name="inputBmp">The input Image</param>
        /// <param name="transperancyKey">The color to which Transparencies are defined as</param>
        /// <param name="tolerance">Treats colours within this tolerance as transparent</param>
        /// <returns>A region representing the Non-Transparent parts of the input image</returns>
        public static Region getRegion(Bitmap inputBmp, Color transperancyKey, int tolerance)
        {
            GraphicsPath gp = new GraphicsPath();
            for (int i = 0; i < inputBmp.Width; i++)
            {
                for (int j = 0; j < inputBmp.Height; j++)
                {
                    // GetPixel per pixel makes this path slow on large images; each opaque pixel
                    // adds its own 1x1 rectangle.
                    if (!colorsMatch(inputBmp.GetPixel(i, j), transperancyKey, tolerance))
                        gp.AddRectangle(new Rectangle(i, j, 1, 1));
                }
            }

            Region regionOut = new Region(gp);
            gp.Dispose();

            return regionOut;
        }

        private static bool colorsMatch(Color color1, Color color2, int tolerance)
        {

            // A negative tolerance would make every comparison fail and count every pixel as
            // opaque.
            if (tolerance < 0) tolerance = 0;

            return Math.Abs(color1.R - color2.R) <= tolerance &&
                Math.Abs(color1.G - color2.G) <= tolerance &&
                Math.Abs(color1.B - color2.B) <= tolerance;

        }

        /// <summary>
        /// Unpacks a locked 32bpp ARGB pixel; unlike the Color overload, alpha is compared too.
        /// </summary>
        private unsafe static bool colorsMatch(uint* pixelPtr, Color color1, int tolerance)
        {

            if (tolerance < 0) tolerance = 0;

            byte alpha = (byte)((*pixelPtr) >> 24);
            byte red = (byte)((*pixelPtr) >> 16);
            byte green = (byte)((*pixelPtr) >> 8);
            byte blue = (byte)(*pixelPtr);
            Color color2 = Color.FromArgb(alpha, red, green, blue);

            return Math.Abs(color1.A - color2.A) <= tolerance &&
                Math.Abs(color1.R - color2.R) <= tolerance &&
                Math.Abs(color1.G - color2.G) <= tolerance &&
                Math.Abs(color1.B - color2.B) <= tolerance;
        }




        /// <summary>
        /// Creates a Region from the Non-Transparent regions of an Image using a much quicker unsafe algorithm
        /// </summary>
        /// <param name="bitmap">The input Image</param>
        /// <param name="transparencyKey">The color to which Transparencies are defined as</param>
        /// <param name="tolerance">Treats colours within this tolerance as transparent</param>
        /// <returns>A region representing the Non-Transparent parts of the input image</returns>
        public unsafe static Region getRegionFast(Bitmap bitmap, Color transparencyKey, int tolerance)
        {
            GraphicsUnit units = GraphicsUnit.Pixel;
            RectangleF imageBounds = bitmap.GetBounds(ref units);
            Rectangle imageBoundsRect = new Rectangle((int)imageBounds.Left, (int)imageBounds.Top, (int)imageBounds.Width, (int)imageBounds.Height);

            //Get the input bitmap dimensions
            int height = (int)imageBounds.Height;
            int width = (int)imageBounds.Width;
            // Raised to at least 1 here, unlike the slow path's floor of 0, so a pixel within 1 of
            // the key in every channel, alpha included, still counts as transparent.
            if (tolerance <= 0) tolerance = 1;

            // Locking as 32bpp ARGB lets each pixel be read as one uint with alpha in the top
            // byte, whatever the bitmap's own format.
            BitmapData bitmapData = bitmap.LockBits(imageBoundsRect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            uint* pixel = (uint*)bitmapData.Scan0.ToPointer();

            GraphicsPath gp = new GraphicsPath();

            for (int i = 0; i < height; i++)
            {
                byte* startpixel = (byte*)pixel;

                // Go through every pixel in each row that isn't padding

                for (int j = 0; j < width; )
                {
                    //This is a transparent pixel: Do nothing, Keep Looking
                    if (colorsMatch(pixel, transparencyKey, tolerance))
                    {
                        
                    }
                    else // Opaque piece found
                    {
                        int rectX = j;

                        // Keep looping until we get to a transparent pixel

                        while (j < width && !colorsMatch(pixel, transparencyKey, tolerance))
                        {

                            j++;
                            pixel++;
                        }


                        // One rectangle per horizontal opaque run, height 1; e.g. opaque columns 3
                        // to 6 give Rectangle(3, i, 4, 1).
                        gp.AddRectangle(new Rectangle(rectX, i, j - rectX, 1));

                    }

                    // Also runs after an opaque run, stepping past the transparent pixel that
                    // ended it; that pixel was already tested, so nothing opaque is skipped.
                    j++;
                    pixel++;
                }

                // Rows start Stride bytes apart, and Stride can exceed width * 4, so the next row
                // is found from the saved row start rather than from where the pixel pointer
                // stopped.
                pixel = (uint*)(startpixel + bitmapData.Stride);
            }

            Region regionOut = new Region(gp);

            gp.Dispose();

            // Must run after the loop has finished reading through the pointer.
            bitmap.UnlockBits(bitmapData);

            return (regionOut);
        }
    }
}
