using System.Windows.Forms;

namespace CalmeTor.WPF.Utils
{
    public class Funcoes
    {
        /// <summary>
        /// White gives opaque white; every other value gives red at alpha 43 of 255, roughly 17%
        /// opacity.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush AlteraCorTextBox(Data.Enumeradores.BackGround cor)
        {
            if (cor == Data.Enumeradores.BackGround.White)
            {
                return new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Color.FromArgb(255, 255, 255, 255));
            }
            else
            {
                return new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Color.FromArgb(43, 255, 0, 0));
            }
        }
    }
}
