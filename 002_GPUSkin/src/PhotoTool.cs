/*
 * Composites a decorative frame texture around a photo. PhotoAddFrame copies the source into a new
 * texture with a 10-pixel margin. It then alpha-blends the frame's four 100×100 corners onto the
 * matching corners and fills the edges between them by repeating one row or column of the frame.
 */
using UnityEngine;

public static class PhotoTool
{
    /// Photoframe 像框资源 宽高200*200，四边100个像素点为边框颜色
    public static Texture2D PhotoAddFrame(Texture2D source, Texture2D frame)
    {
        // A missing frame, or one under 200 pixels on either side, returns the original texture
        // object, not a copy.
        if (frame == null)
        {
            return source;
        }

        if (frame.width < 200 || frame.height < 200)
        {
            return source;
        }

        // Below 180 pixels on a side the corner blocks overlap, and the middle-strip loops run
        // zero times.
        int w = source.width + 20;
        int h = source.height + 20;

        // The result is 20 pixels larger each way: a 300×300 photo gives 320×320, with the photo
        // at (10,10) through (309,309). The source must be CPU-readable for GetPixels32.
        Texture2D pic = new Texture2D(w, h);
        //将生成的图片整体放入处理好的背景图片中
        pic.SetPixels32(10, 10, source.width, source.height, source.GetPixels32());

        // Corners use Unity texture coordinates, where y=0 is the bottom row: bottom-left,
        // bottom-right, top-right, then top-left. Each blend is frame·a + background·(1−a), so
        // transparent frame pixels leave the photo or margin visible.
        for (int i = 0; i < 100; i++)
        {
            for (int j = 0; j < 100; j++)
            {
                Color frameColor = frame.GetPixel(i, j);
                Color bgColor = pic.GetPixel(i, j);
                pic.SetPixel(i, j, frameColor.a * frameColor + (1 - frameColor.a) * bgColor);
            }
        }

        for (int i = 0; i < 100; i++)
        {
            for (int j = 0; j < 100; j++)
            {
                Color frameColor = frame.GetPixel(frame.width - 100 + i, j);
                Color bgColor = pic.GetPixel(w - 100 + i, j);
                pic.SetPixel(w - 100 + i, j, frameColor.a * frameColor + (1 - frameColor.a) * bgColor);
            }
        }

        for (int i = 0; i < 100; i++)
        {
            for (int j = 0; j < 100; j++)
            {
                Color frameColor = frame.GetPixel(frame.width - 100 + i, frame.height - 100 + j);
                Color bgColor = pic.GetPixel(w - 100 + i, h - 100 + j);
                pic.SetPixel(w - 100 + i, h - 100 + j, frameColor.a * frameColor + (1 - frameColor.a) * bgColor);
            }
        }

        for (int i = 0; i < 100; i++)
        {
            for (int j = 0; j < 100; j++)
            {
                Color frameColor = frame.GetPixel(i, frame.height - 100 + j);
                Color bgColor = pic.GetPixel(i, h - 100 + j);
                pic.SetPixel(i, h - 100 + j, frameColor.a * frameColor + (1 - frameColor.a) * bgColor);
            }
        }

        //处理左右侧的纹理
        for (int i = 0; i < 100; i++)
        {
            // Side strips reuse one frame row (y=101) at every height, so only the frame's
            // horizontal profile is kept and stretched to any photo height.
            for (int j = 100; j < h - 100; j++)
            {
                Color frameColor = frame.GetPixel(i, 101);//左侧中间颜色
                Color bgColor = pic.GetPixel(i, j);
                pic.SetPixel(i, j, frameColor.a * frameColor + (1 - frameColor.a) * bgColor);
            }
        }

        for (int i = w - 100; i < w; i++)
        {
            for (int j = 100; j < h - 100; j++)
            {
                // frame.width + i − w maps i from w−100 to w−1 onto the frame's last 100 columns;
                // with w=320 and a 200-wide frame, i=220 reads column 100.
                Color frameColor = frame.GetPixel(frame.width + i - w, 101);//右侧中间颜色
                Color bgColor = pic.GetPixel(i, j);
                pic.SetPixel(i, j, frameColor.a * frameColor + (1 - frameColor.a) * bgColor);
            }
        }

        //处理上下处的纹理
        for (int j = 100; j < w - 100; j++)
        {
            for (int i = 0; i < 100; i++)
            {
                Color frameColor = frame.GetPixel(101, i);
                Color bgColor = pic.GetPixel(j, i);
                pic.SetPixel(j, i, frameColor.a * frameColor + (1 - frameColor.a) * bgColor);
            }
        }

        for (int j = 100; j < w - 100; j++)
        {
            for (int i = h - 100; i < h; i++)
            {
                // Same mapping vertically: rows h−100 to h−1 read the frame's top 100 rows, always
                // at column 101.
                Color frameColor = frame.GetPixel(101, frame.height + i - h);//上面中间颜色
                Color bgColor = pic.GetPixel(j, i);
                pic.SetPixel(j, i, frameColor.a * frameColor + (1 - frameColor.a) * bgColor);
            }
        }
        return pic;
    }

    public static Texture2D PhotoAddText(Texture2D source, string text)
    {
        return source;
    }
}
