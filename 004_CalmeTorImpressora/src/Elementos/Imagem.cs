/*
 * Builds and holds a GDI+ bitmap for a label. The bitmap can be text drawn black on white, two
 * texts side by side, two images stacked, or a rotated copy. Each builder replaces Bitmap and sets
 * the inherited Largura and Altura from the measured or combined size. Only the parameterless
 * constructor sets ArquivoNome. SalvarImagem writes a BMP under the application base directory
 * with that name, and the finalizer deletes it, so the saved file lasts about as long as the
 * object.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.IO;


using System;
using System.Collections.Generic;
using CalmeTor.Impressora.Elementos;



namespace CalmeTor.Impressora.Elementos
{
    public class Imagem : Elemento
    {
        private int _largura;
        private int _altura;
        private string _arquivoNome;
        private Bitmap _bitmap;

        public string ArquivoNome { get { return _arquivoNome; } set { _arquivoNome = value; } }
        /// <summary>
        /// Same path that SalvarImagem writes and the finalizer deletes.
        /// </summary>
        public string CaminhoCompleto { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _arquivoNome); } }
        public Bitmap Bitmap { get { return _bitmap; } set { _bitmap = value; } }

        /// <summary>
        /// Only this constructor sets ArquivoNome; the text constructors leave it null, so the
        /// finalizer skips deleting a file and SalvarImagem cannot build a path for them. Each image
        /// gets a file of its own, so one image's finalizer never deletes another's saved file.
        /// </summary>
        public Imagem()
        {
            ArquivoNome = "imagemTMP" + Guid.NewGuid().ToString("N") + ".bmp";
        }

        public Imagem(string texto, Font fonte, int width = 1, int height = 1)
        {
            CriarTexto(texto, fonte, width, height);
        }

        public Imagem(string texto, Font fonte, string segundoTexto, Font segundaFonte, int width = 1, int height = 1)
        {
            CriarTextoDois(texto, fonte, segundoTexto, segundaFonte, width, height);
        }

        /// <summary>
        /// Runs on the garbage collector's schedule, so the saved file can vanish at any point
        /// after the last reference is dropped. It does not dispose Bitmap.
        /// </summary>
        ~Imagem()
        {
            if (!String.IsNullOrEmpty(ArquivoNome))
            {
                var caminhoArquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ArquivoNome);
                if (File.Exists(caminhoArquivo))
                {
                    File.Delete(caminhoArquivo);
                }
            }
        }

        /// <summary>
        /// Measures the text on a width-by-height scratch bitmap, then copies it scaled to the
        /// measured size, clears it white and draws the text at the origin. width and height only
        /// size that scratch surface.
        /// </summary>
        public void CriarTexto(string texto, Font fonte, int width = 1, int height = 1)
        {
            Bitmap imagem = new Bitmap(width, height);
            Graphics drawing = Graphics.FromImage(imagem);

            //measure the string to see how big the image needs to be
            SizeF stringSize = drawing.MeasureString(texto, fonte);
            // Casting truncates, e.g. a measured 57.8 x 18.9 gives a 57 x 18 bitmap. A measure
            // under one pixel gives zero, and the Bitmap constructor throws ArgumentException for
            // that.
            var newWidth = (int)stringSize.Width;
            var newHeight = (int)drawing.MeasureString(texto, fonte).Height;

            Largura = newWidth;
            Altura = newHeight;

            var rascunho = imagem;
            imagem = new Bitmap(imagem, new Size(newWidth, newHeight));
            drawing.Dispose();
            rascunho.Dispose();
            drawing = Graphics.FromImage(imagem);

            //paint the background

            drawing.Clear(Color.White);

            //create a brush for the text
            Brush textBrush = new SolidBrush(Color.Black);

            drawing.SmoothingMode = SmoothingMode.AntiAlias;
            drawing.TextRenderingHint = TextRenderingHint.AntiAlias;


            drawing.DrawString(texto, fonte, textBrush, 0, 0);

            drawing.Flush();
            textBrush.Dispose();
            drawing.Dispose();
            Bitmap = imagem;
        }

        /// <summary>
        /// Draws the second text one pixel right of the first text's truncated width. The result is
        /// as wide as both plus that pixel and as tall as the taller text. E.g. widths 40 and 30
        /// with heights 18 and 22 give 71 x 22, with the second text at x 41.
        /// </summary>
        public void CriarTextoDois(string texto, Font fonte, string segundoTexto, Font segundaFonte, int width = 1, int height = 1)
        {
            Bitmap imagem = new Bitmap(width, height);
            Graphics drawing = Graphics.FromImage(imagem);

            //measure the string to see how big the image needs to be
            var tamanho1 = drawing.MeasureString(texto, fonte);
            int width1 = (int)tamanho1.Width;

            SizeF stringSize = drawing.MeasureString(texto, fonte);
            var height1 = (int)stringSize.Height;

            var tamanho2 = drawing.MeasureString(segundoTexto, segundaFonte);
            int width2 = (int)tamanho2.Width;

            var height2 = (int)drawing.MeasureString(segundoTexto, segundaFonte).Height;

            Largura = width1 + width2 + (1);
            Altura = (height1 > height2) ? height1 : height2;
            var rascunho = imagem;
            imagem = new Bitmap(imagem, new Size(Largura, Altura));
            drawing.Dispose();
            rascunho.Dispose();
            drawing = Graphics.FromImage(imagem);

            //paint the background
            drawing.Clear(Color.White);

            //create a brush for the text
            Brush textBrush = new SolidBrush(Color.Black);

            drawing.SmoothingMode = SmoothingMode.AntiAlias;
            drawing.TextRenderingHint = TextRenderingHint.AntiAlias;


            drawing.DrawString(texto, fonte, textBrush, 0, 0);
            drawing.DrawString(segundoTexto, segundaFonte, textBrush, width1 + 1, 0);
            drawing.Flush();
            textBrush.Dispose();
            drawing.Dispose();
            Bitmap = imagem;
        }

        /// <summary>
        /// Stacks this bitmap above imagem's on white, as wide as the wider source. margem is added
        /// once to the height and after each row, so the second source starts margem below the
        /// first and ends flush with the bottom. E.g. heights 20 and 30 with margem 5 give 55 tall,
        /// second at y 25.
        /// </summary>
        public void AdicionaVerticalmente(Imagem imagem, int margem = 0)
        {
            List<Bitmap> imagens = new List<Bitmap>();
            Bitmap[] origens = { Bitmap, imagem.Bitmap };

            Bitmap combinada = null;
            try
            {
                int width = 0;
                int height = 0;
                foreach (Bitmap bitmap in origens)
                {
                    if (bitmap.Width > width)
                    {
                        width = bitmap.Width;
                    }
                    height += bitmap.Height;

                    imagens.Add(bitmap);
                }
                Largura = width;
                Altura = height + margem;

                combinada = new Bitmap(width, Altura);
                using (Graphics g = Graphics.FromImage(combinada))
                {
                    g.Clear(System.Drawing.Color.White);
                    int localHeight = 0;

                    foreach (Bitmap bitmap in imagens)
                    {
                        g.DrawImage(bitmap, new Rectangle(0, localHeight, bitmap.Width, bitmap.Height));
                        localHeight += bitmap.Height + margem;
                    }
                }
                Bitmap = combinada;
            }
            catch (Exception)
            {
                // Only the partly built result is released here; the rethrow keeps the original
                // exception.
                if (combinada != null)
                {
                    combinada.Dispose();
                }

                throw;
            }

            finally
            {
                // Both sources are disposed whether or not combining succeeds, including
                // imagem.Bitmap. The other Imagem is left holding a disposed bitmap, and this one
                // holds only combinada.
                foreach (var bmp in imagens)
                {
                    bmp.Dispose();
                }
            }
        }

        /*rotaciona a imagem pelo angulo informado */
        public void rotacionarImagem(float angle)
        {

            // Width and height swap only for exactly 90 or 270 degrees. Any other angle keeps the
            // source size, e.g. 180 flips the image about its centre on a same-size canvas.
            Bitmap returnBitmap = angle.Equals(90) || angle.Equals(270) ?
                new Bitmap(Bitmap.Height, Bitmap.Width) :
                new Bitmap(Bitmap.Width, Bitmap.Height);

            Graphics g = Graphics.FromImage(returnBitmap);
            g.Clear(Color.White);

            if (angle.Equals(90) || angle.Equals(270))
            {
                // Moves the origin to the canvas centre, rotates, then shifts back by half the
                // source size so both centres meet. E.g. a 100 x 40 source at 90 degrees lands
                // centred on a 40 x 100 canvas.
                g.TranslateTransform((float)returnBitmap.Width / 2, (float)returnBitmap.Height / 2);
                g.RotateTransform(angle);
                g.TranslateTransform(-(float)Bitmap.Width / 2, -(float)Bitmap.Height / 2);
            }
            else
            {
                g.TranslateTransform((float)Bitmap.Width / 2, (float)Bitmap.Height / 2);
                g.RotateTransform(angle);
                g.TranslateTransform(-(float)Bitmap.Width / 2, -(float)Bitmap.Height / 2);
            }


            // The old bitmap is disposed once it is drawn into the new one.
            g.DrawImage(Bitmap, new Point(0, 0));
            g.Dispose();
            Bitmap.Dispose();
            Bitmap = returnBitmap;
        }
    

        /// <summary>
        /// A failed save returns false instead of throwing. With ArquivoNome null, Path.Combine
        /// throws ArgumentNullException before the try, so the text-built images raise instead of
        /// returning false.
        /// </summary>
        public bool SalvarImagem() {
            var caminhoArquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,ArquivoNome);
            try{  
                Bitmap.Save(caminhoArquivo, ImageFormat.Bmp); 
                  
                return true;
            }catch (Exception) {
              return false;
            }            
 
        }
    }

}
