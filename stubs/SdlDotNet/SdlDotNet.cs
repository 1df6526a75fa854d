// Stand-in for the SDL.NET graphics library (SdlDotNet, SdlDotNet.Sprites, SdlDotNet.Windows),
// which no package registry serves. It draws with System.Drawing and holds only the members the
// program calls: surfaces with a transparent colour key and alpha, sprites, text and the control
// that shows a surface.
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using SdlDotNet.Sprites;

namespace SdlDotNet
{
    /// <summary>A box given by two inclusive corners.</summary>
    public struct Box
    {
        public int X1, Y1, X2, Y2;

        public Box(int x1, int y1, int x2, int y2)
        {
            X1 = x1; Y1 = y1; X2 = x2; Y2 = y2;
        }
    }

    public struct Line
    {
        public Point Start, End;

        public Line(Point start, Point end)
        {
            Start = start; End = end;
        }
    }

    /// <summary>A font for TextSprite; no font file ships, so a sans serif font of the size is used.</summary>
    public class Font
    {
        internal System.Drawing.Font font;

        public Font(string fileName, int pointSize)
        {
            // The file name is not used, unlike SDL.NET, which reads the TrueType font from that
            // file.
            font = new System.Drawing.Font(FontFamily.GenericSansSerif, pointSize, GraphicsUnit.Pixel);
        }
    }

    public class Surface
    {
        private Bitmap bitmap;
        public Color TransparentColor = Color.Empty;
        public bool Transparent;
        public bool AlphaBlending;
        public byte Alpha = 255;

        public Surface(Bitmap bitmap)
        {
            this.bitmap = new Bitmap(bitmap);
        }

        public Surface(int width, int height)
        {
            bitmap = new Bitmap(width, height);
        }

        public Surface(Size size) : this(size.Width, size.Height) { }

        public Bitmap Bitmap { get { return bitmap; } }
        public int Width { get { return bitmap.Width; } }
        public int Height { get { return bitmap.Height; } }
        public Size Size { get { return bitmap.Size; } }

        public void Fill(Color color)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
        }

        public void Blit(Surface source)
        {
            Blit(source, Point.Empty);
        }

        /// <summary>Draws the source at the point, leaving out its transparent colour and applying its alpha.</summary>
        public void Blit(Surface source, Point destination)
        {
            ImageAttributes attributes = new ImageAttributes();
            if (source.Transparent)
                attributes.SetColorKey(source.TransparentColor, source.TransparentColor);
            if (source.AlphaBlending)
            {
                ColorMatrix matrix = new ColorMatrix();
                matrix.Matrix33 = source.Alpha / 255f;
                attributes.SetColorMatrix(matrix);
            }
            using (Graphics g = Graphics.FromImage(bitmap))
                g.DrawImage(source.bitmap, new Rectangle(destination, source.Size), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
        }

        public void Blit(Sprite sprite, Point destination)
        {
            Blit(sprite.Surface, destination);
        }

        public void Blit(SpriteCollection sprites)
        {
            foreach (Sprite sprite in sprites)
                Blit(sprite.Surface, sprite.Position);
        }

        public void DrawLine(Line line, Color color)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(color))
                g.DrawLine(pen, line.Start, line.End);
        }

        public void DrawBox(Rectangle box, Color color)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(color))
                g.DrawRectangle(pen, box);
        }

        public void DrawFilledBox(Box box, Color color)
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            using (SolidBrush brush = new SolidBrush(color))
                g.FillRectangle(brush, box.X1, box.Y1, box.X2 - box.X1 + 1, box.Y2 - box.Y1 + 1);
        }
    }
}

namespace SdlDotNet.Sprites
{
    public class Sprite
    {
        private Surface surface;
        private Rectangle rectangle;

        public Surface Surface
        {
            get { return surface; }
            set { surface = value; }
        }

        public Point Position
        {
            get { return rectangle.Location; }
            set { rectangle.Location = value; }
        }

        public Size Size
        {
            get { return rectangle.Size; }
            set { rectangle.Size = value; }
        }

        public int Width { get { return rectangle.Width; } }
        public int Height { get { return rectangle.Height; } }

        public bool AlphaBlending
        {
            get { return surface.AlphaBlending; }
            set { surface.AlphaBlending = value; }
        }

        public byte Alpha
        {
            get { return surface.Alpha; }
            set { surface.Alpha = value; }
        }
    }

    /// <summary>A line of text drawn on a transparent surface as tall and wide as the text.</summary>
    public class TextSprite : Sprite
    {
        public TextSprite(string text, SdlDotNet.Font font, Color color)
        {
            Size size;
            using (Bitmap measure = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(measure))
                size = Size.Ceiling(g.MeasureString(text, font.font));
            Size = new Size(System.Math.Max(size.Width, 1), System.Math.Max(size.Height, 1));
            Surface = new Surface(Size);
            using (Graphics g = Graphics.FromImage(Surface.Bitmap))
            using (SolidBrush brush = new SolidBrush(color))
                g.DrawString(text, font.font, brush, 0, 0);
        }
    }

    public class SpriteCollection : IEnumerable
    {
        private ArrayList sprites = new ArrayList();

        public SpriteCollection() { }

        public SpriteCollection(SpriteCollection sprites)
        {
            Add(sprites);
        }

        public void Add(Sprite sprite)
        {
            sprites.Add(sprite);
        }

        public void Add(SpriteCollection collection)
        {
            sprites.AddRange(collection.sprites);
        }

        public void Remove(Sprite sprite)
        {
            sprites.Remove(sprite);
        }

        public void Clear()
        {
            sprites.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return sprites.GetEnumerator();
        }
    }
}

namespace SdlDotNet.Windows
{
    /// <summary>A control that shows the last surface blitted to it.</summary>
    public class SurfaceControl : System.Windows.Forms.PictureBox
    {
        public void Blit(Surface surface)
        {
            Image old = Image;
            Image = new Bitmap(surface.Bitmap);
            if (old != null)
                old.Dispose();
        }
    }
}
